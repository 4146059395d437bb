// Stand-in for Unity's Debug (UnityEngine): logs go to StubEngine.Output, Log and LogWarning only
// when StubEngine.LogEnabled, errors always.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			if (StubEngine.LogEnabled) StubEngine.Output(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			if (StubEngine.LogEnabled) StubEngine.Output("Warning: " + message);
		}

		public static void LogError(object message) { StubEngine.Output("Error: " + message); }

		// Pauses the editor; a player build has no editor and goes on.
		public static void Break() { }
	}
}
