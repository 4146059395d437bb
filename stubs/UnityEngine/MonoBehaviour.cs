// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines and delayed calls of a script; the
// life-cycle messages themselves are sent by LifeCycle and the frame loop in StubEngine.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool dormant;      // a placeholder game script: no life-cycle messages
		internal bool awoken;
		internal bool enableSent;   // OnEnable was sent and OnDisable is still owed
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Coroutines.StartByName(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Coroutines.StartByName(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, null); }

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
	}
}
