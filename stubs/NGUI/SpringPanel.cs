// Stand-in for the NGUI library (SpringPanel): springs its object's local position to the target
// in real time, then switches itself off.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	Vector3 mTarget;
	float mStrength = 10f;
	float mLastTime;

	void OnEnable()
	{
		mLastTime = RealTime.time;
	}

	void Update()
	{
		float step = 1f - (float)System.Math.Exp(-mStrength * RealTime.Since(ref mLastTime));
		Vector3 next = Vector3.Lerp(transform.localPosition, mTarget, step);
		if ((next - mTarget).magnitude < 0.01f)
		{
			next = mTarget;
			enabled = false;
		}
		transform.localPosition = next;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null) spring = go.AddComponent<SpringPanel>();
		spring.mTarget = pos;
		spring.mStrength = strength;
		spring.mLastTime = RealTime.time;
		spring.enabled = true;
		return spring;
	}
}
