/*
 * Turns an object toward target Euler angles over a given time, driven by Update while enabled,
 * and switches itself off when finished. A zero time sets the angles at once.
 */
using UnityEngine;

public class SelfRotation : MonoBehaviour 
{
	bool isRotate = false;
	Transform myTransform;

	ParameterLerp lerp_Euler = new ParameterLerp();
	
	void Update()
	{
		if(isRotate)
		{
			if(lerp_Euler.useTime < lerp_Euler.totalTime)
			{
				lerp_Euler.useTime += Time.deltaTime;
				lerp_Euler.useTime = Mathf.Clamp(lerp_Euler.useTime,0,lerp_Euler.totalTime);
				// The fraction of elapsed time is clamped so the last frame lands exactly on the
				// target. The Euler vectors are blended with Vector3.Slerp.
				lerp_Euler.lerpTime = lerp_Euler.useTime / lerp_Euler.totalTime;
				myTransform.eulerAngles = Vector3.Slerp(lerp_Euler.old_vec3,lerp_Euler.new_vec3,lerp_Euler.lerpTime);
			}
			else
			{
				isRotate = false;
				this.enabled = false;
			}
		}
	}

	public void rotateTo(Vector3 euler_angle,float t)
	{
		if(myTransform == null)
		{
			myTransform = transform;
		}
		if(t == 0)
		{
			myTransform.eulerAngles = euler_angle;
			this.enabled = false;
			return;
		}
		this.enabled = true;
		lerp_Euler.useTime = 0;
		lerp_Euler.totalTime = t;
		lerp_Euler.old_vec3 = myTransform.eulerAngles;
		lerp_Euler.new_vec3 = euler_angle;
		isRotate = true;
	}
}
