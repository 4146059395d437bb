/*
 * While the button is held, adds to or subtracts from the game UI's needed tool count, as isAdd
 * chooses, every 0.05 s of RealTime. The timer is reset on each press, so the first step comes
 * 0.05 s after pressing.
 */
using UnityEngine;
using System.Collections;

public class OnPressDoSomeThingAlways : MonoBehaviour {
	public bool isAdd;
	CalScore mCal=CalScore.GetInstance;
	float i=0;
		bool isPressed=false;
		void Update () {
				if (isPressed) {
					i+=RealTime.deltaTime;
					if (i >= 0.05f) {
						StartCoroutine ("pressDown_Ai");
						i=0;
					}
				}
		}
		void OnPress(bool pressed){
				i=0;
				if (pressed) {
					isPressed=pressed;
				}else{
					isPressed=false;
				}
	  }
       	IEnumerator pressDown_Ai(){
				if(isAdd){
				mCal.gameUICtrl.addNumsOfToolsNeed();
				}else{
				mCal.gameUICtrl.cutDownNumsOfToolsNeed();
			}
           yield return null;
	}
}
