/*
 * Centres this item in its scroll view when it starts: it uses the nearest parent UICenterOnChild
 * if one exists, otherwise it springs a clipped parent panel so the item moves into view.
 */
using UnityEngine;

[AddComponentMenu("myUICtrl/CenterTheItemsInScollView")]
public class CenterTheItemsInScollView : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UICenterOnChild centerOnChild = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

		if (centerOnChild != null)
		{
			// A disabled UICenterOnChild makes this a no-op, and the panel branch is not tried
			// either.
			if (centerOnChild.enabled) centerOnChild.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView drag = panel.GetComponent<UIScrollView>();
			// The negated position of this item in the panel's space becomes the spring target.
			Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(transform.position);

			// Locked axes keep the panel's current local position, so the spring leaves them
			// unchanged.
			if (!drag.canMoveHorizontally) constraint.x = panel.cachedTransform.localPosition.x;
			if (!drag.canMoveVertically) constraint.y = panel.cachedTransform.localPosition.y;

			// 6 is the spring strength.
			SpringPanel.Begin(panel.cachedGameObject, constraint, 6f);
		}
	}
}
