/*
 * Blocks repeat clicks: a click turns off the button's collider, and a coroutine turns it back on
 * after 25 frames and resets the button to Normal.
 */
using UnityEngine;
using System.Collections;

public class OnClickDelayClick : MonoBehaviour {

		private UIButton myBox;
		private int delayTime=25;
		public void OnClick ()
		{
				myBox = GetComponent<UIButton> ();
				myBox.collider.enabled = false;
				StartCoroutine ("backButtonState");
		}

		IEnumerator backButtonState ()
		{
				int i = 0;
				while (i < delayTime) {
						yield return new WaitForEndOfFrame();
						i++;
				}
				myBox.collider.enabled = true;
				myBox.SetState (UIButtonColor.State.Normal, true);
		}
}
