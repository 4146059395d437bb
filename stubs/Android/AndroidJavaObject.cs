// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject): a reference to a Java
// object; the game's activity is the one whose methods answer, through DeviceStandIn by name.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		bool released;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Reach(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Reach(methodName, args);
		}

		object Reach(string methodName, object[] args)
		{
			if (released) throw new ObjectDisposedException(className);
			if (className != DeviceStandIn.ActivityClass) throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			return DeviceStandIn.Call(methodName, args);
		}

		// Lets go of the Java reference: the object answers no more calls.
		public void Dispose()
		{
			released = true;
		}
	}
}
