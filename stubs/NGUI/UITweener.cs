// Stand-in for the NGUI library (UITweener): the base of the tweens; while enabled it moves its
// value from `from` to `to` over `duration` seconds of real time, then switches itself off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { EaseOut }

	public float duration = 1f;
	float mFactor;
	float mLastTime;

	protected abstract void Sample(float factor);

	public void ResetToBeginning()
	{
		mFactor = 0f;
		Sample(0f);
	}

	void OnEnable()
	{
		mLastTime = RealTime.time;
	}

	void Update()
	{
		float delta = RealTime.Since(ref mLastTime);
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
		Sample(mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	// The tween of type T on the object (added if missing), ready to run from its start.
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.mFactor = 0f;
		tween.mLastTime = RealTime.time;
		return tween;
	}

	// Runs the prepared tween; one of no duration ends at once.
	protected void Run()
	{
		if (duration > 0f)
		{
			enabled = true;
			return;
		}
		Sample(1f);
		enabled = false;
	}
}
