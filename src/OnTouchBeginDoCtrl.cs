using UnityEngine;

public class OnTouchBeginDoCtrl : MonoBehaviour {
	UIButton mButton;
	// Use this for initialization
	void Start () {
		mButton = transform.GetComponent<UIButton>();
		// A disabled button no longer runs the list itself on release, so it runs once, on press.
		mButton.enabled = false;
	}
	
	void OnPress(bool pressed){
		if (pressed) {
			// Runs the button's onClick list on press down instead of waiting for release.
			EventDelegate.Execute(mButton.onClick);
		}
	}
}
