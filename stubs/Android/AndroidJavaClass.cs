// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass): a Java class reached from C#;
// com.unity3d.player.UnityPlayer's static currentActivity is the game's activity (DeviceStandIn).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity" || typeof(T) != typeof(AndroidJavaObject))
				throw new System.Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
			return (T)(object)new AndroidJavaObject(DeviceStandIn.ActivityClass);
		}
	}
}
