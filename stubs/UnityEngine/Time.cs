// Stand-in for Unity's Time (UnityEngine): frame time given by the host, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		// Unscaled seconds of the host's frames since the start.
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount { get; private set; }

		internal static void Advance(float unscaled)
		{
			frameCount++;
			realtimeSinceStartup += unscaled;
			deltaTime = unscaled * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
