/*
 * Shakes the object locally for 0.2 seconds by 2% of its local position, so objects farther from
 * the parent's origin shake more.
 */
using UnityEngine;

public class PlayEffectAnimationWhenWin : MonoBehaviour {

	Transform[] mChildren;
	int count;
	TweenScale[] mTweenScale;
	TweenPosition[] mTweenPos;
	GlobeData_UI mGoDa=GlobeData_UI.GetInstance;

	public void playTheShake ()
	{
		iTween.ShakePosition (transform.gameObject, iTween.Hash ("amount", transform.localPosition * 0.02f, "time", 0.2f, "islocal", true));
	}
}
