// Stand-in for Unity's coroutine scheduler (UnityEngine): yield instructions and the running
// coroutines of scripts, resumed by the frame loop (yield null, WaitForSeconds in scaled time,
// WaitForEndOfFrame, WaitForFixedUpdate, a nested IEnumerator, another Coroutine, an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Coroutines.Phase phase;
		internal int resumeFrame;
		internal float resumeTime;
		internal object awaited;
		internal bool finished;
	}

	internal static class Coroutines
	{
		internal enum Phase { Fixed, Normal, EndOfFrame }

		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			// A null routine gives null here, while Unity's StartCoroutine throws a
			// NullReferenceException for a null routine.
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = methodName };
			c.stack.Push(routine);
			running.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartByName(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo m = LifeCycle.FindMethod(owner.GetType(), methodName, hasValue ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)LifeCycle.Call(owner, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Start(owner, routine, methodName);
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)) c.finished = true;
		}

		internal static void StopAllOf(GameObject go)
		{
			foreach (Coroutine c in running)
				if (ReferenceEquals(c.owner.owner, go)) c.finished = true;
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Step(Coroutine c)
		{
			while (!c.finished)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					StubEngine.ReportException(e);
					c.finished = true;
					return;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.finished = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { c.stack.Push(nested); continue; }
				Wait(c, y);
				return;
			}
		}

		static void Wait(Coroutine c, object y)
		{
			c.awaited = null;
			c.resumeTime = 0;
			c.phase = Phase.Normal;
			c.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForFixedUpdate) c.phase = Phase.Fixed;
			else if (y is WaitForEndOfFrame)
			{
				c.phase = Phase.EndOfFrame;
				if (StubEngine.currentPhase != Phase.EndOfFrame) c.resumeFrame = Time.frameCount;
			}
			else if (y is Coroutine || y is AsyncOperation) c.awaited = y;
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			if (c.phase != phase || c.resumeFrame > Time.frameCount) return false;
			if (c.awaited is Coroutine) return ((Coroutine)c.awaited).finished;
			if (c.awaited is AsyncOperation) return ((AsyncOperation)c.awaited).isDone;
			return Time.time + StubEngine.TimeEpsilon >= c.resumeTime;
		}

		internal static void Resume(Phase phase)
		{
			StubEngine.currentPhase = phase;
			foreach (Coroutine c in running.ToArray())
			{
				if (c.finished) continue;
				if (Object.IsNull(c.owner)) { c.finished = true; continue; }
				if (Ready(c, phase)) Step(c);
			}
			running.RemoveAll(c => c.finished);
			StubEngine.currentPhase = Phase.Normal;
		}
	}

	// Invoke: a method called by name after a delay in scaled time.
	internal static class Invokes
	{
		sealed class Pending
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public bool cancelled;
		}

		static readonly List<Pending> pending = new List<Pending>();

		internal static void Clear() { pending.Clear(); }

		internal static void Add(MonoBehaviour owner, string methodName, float delay)
		{
			pending.Add(new Pending { owner = owner, methodName = methodName, time = Time.time + delay });
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			foreach (Pending p in pending)
				if (ReferenceEquals(p.owner, owner) && (methodName == null || p.methodName == methodName)) p.cancelled = true;
		}

		internal static void Run()
		{
			foreach (Pending p in pending.ToArray())
			{
				if (p.cancelled || Time.time + StubEngine.TimeEpsilon < p.time) continue;
				p.cancelled = true;
				if (Object.IsNull(p.owner)) continue;
				MethodInfo m = LifeCycle.FindMethod(p.owner.GetType(), p.methodName, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.methodName + " couldn't be called.");
				else LifeCycle.Call(p.owner, m, null);
			}
			pending.RemoveAll(p => p.cancelled);
		}
	}
}
