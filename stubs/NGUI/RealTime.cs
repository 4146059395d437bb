// Stand-in for the NGUI library (RealTime): time that ignores Time.timeScale.
using UnityEngine;

public static class RealTime
{
	static float mLastTime;
	static float mDelta;

	public static float time { get { return Time.realtimeSinceStartup; } }

	// The unscaled seconds since the real time last moved on (a frame's length when read every frame).
	public static float deltaTime
	{
		get
		{
			float now = Time.realtimeSinceStartup;
			if (now != mLastTime)
			{
				mDelta = Mathf.Max(0f, now - mLastTime);
				mLastTime = now;
			}
			return mDelta;
		}
	}

	// Unscaled seconds from `last` (a component's previous step) to now; `last` moves to now.
	internal static float Since(ref float last)
	{
		float now = Time.realtimeSinceStartup;
		float delta = Mathf.Max(0f, now - last);
		last = now;
		return delta;
	}
}
