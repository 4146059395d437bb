/*
 * On click, moves myTarget to this object's world position and sets myOrigin's local position to
 * the negative of myTarget's local position.
 */
using UnityEngine;

public class OnClickSetTargetPos : MonoBehaviour {
	public Transform myTarget;
	public Transform myOrigin;
	private Vector3 pos;
	public void OnClick(){
		if (myTarget != null && myOrigin != null) {
			pos = this.transform.position;
			myTarget.position = pos;
			myOrigin.localPosition = new Vector3 (-myTarget.localPosition.x, -myTarget.localPosition.y, -myTarget.localPosition.z);
		}
	}
}
