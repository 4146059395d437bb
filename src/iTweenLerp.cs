using UnityEngine;

/// <summary>
/// Easing of the tile moves.
/// </summary>
public class iTweenLerp
{
	/// <summary>
	/// Spring easing: from start at t = 0 past end and back, a damped swing that lands on end at
	/// t = 1 (the factor is 1 - cos(2.5 pi t) e^(-6t), whose cosine is 0 at t = 1).
	/// </summary>
	public static float spring(float start, float end, float t)
	{
		t = Mathf.Clamp01(t);
		if (t >= 1f)
		{
			return end;
		}
		float factor = 1f - Mathf.Cos(2.5f * Mathf.PI * t) * Mathf.Exp(-6f * t);
		return start + (end - start) * factor;
	}
}
