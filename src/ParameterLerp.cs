using UnityEngine;

/// <summary>
/// State of a timed move: time used of totalTime, the fraction lerpTime, the current x, y, z and
/// the start and end values.
/// </summary>
public class ParameterLerp
{
	public float useTime;
	public float totalTime;
	public float lerpTime;
	public float x, y, z;
	public Vector3 old_vec3;
	public Vector3 new_vec3;
}
