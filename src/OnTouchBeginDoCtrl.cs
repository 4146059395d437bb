using UnityEngine;

public class OnTouchBeginDoCtrl : MonoBehaviour {
	UIButton mButton;
	// Use this for initialization
	void Start () {
		mButton = transform.GetComponent<UIButton>();
	}
	
	void OnPress(bool pressed){
		if (pressed) {
			// Runs the button's onClick list on press down instead of waiting for release.
			EventDelegate.Execute(mButton.onClick);
		}
	}
}
