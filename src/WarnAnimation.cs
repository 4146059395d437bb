using UnityEngine;
using System.Collections;

/// <summary>
/// The warning that pops up when few moves or seconds are left: it grows and shrinks back, with
/// the reminder sound.
/// </summary>
public class WarnAnimation : MonoBehaviour
{
	void Awake()
	{
		transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Pops up to scale and back, times times within duration seconds.
	/// </summary>
	public void startAnimation(bool isSound, float scale, int times, float duration)
	{
		StopAllCoroutines();
		StartCoroutine(play(isSound, scale, times, duration));
	}

	IEnumerator play(bool isSound, float scale, int times, float duration)
	{
		if (isSound)
		{
			CalScore.GetInstance.calControl.soundControl.playRemindTime();
		}
		float half = duration / (times * 2);
		for (int k = 0; k < times; k++)
		{
			iTween.ScaleTo(gameObject, Vector3.one * scale, half);
			yield return new WaitForSeconds(half);
			iTween.ScaleTo(gameObject, Vector3.zero, half);
			yield return new WaitForSeconds(half);
		}
	}
}
