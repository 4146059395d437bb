/*
 * Closes the daily reward objects on target and plays the general sound as soon as the press
 * begins, not on release.
 */
using UnityEngine;

public class OnClickToCloseTheEveryDayRewardObjs : MonoBehaviour {
	public GameObject target;
	RewardInEveryDayCtrl myRewardCtrl;
	GlobeData_UI mGoDa=GlobeData_UI.GetInstance;
	void Start () {
			myRewardCtrl=target.GetComponent<RewardInEveryDayCtrl>();
	}
	void OnPress(bool pressed){
		if (pressed) {
			myRewardCtrl.closeTheObjs();
			mGoDa.playSound(mGoDa.general);
		}
	}
}
