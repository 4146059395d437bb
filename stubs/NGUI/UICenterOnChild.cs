// Stand-in for the NGUI library (UICenterOnChild): springs the scroll view above it so that the
// given child sits at the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (scrollView == null || target == null) return;
		Transform panel = scrollView.transform;
		Vector3 offset = panel.InverseTransformPoint(target.position);
		if (!scrollView.canMoveHorizontally) offset.x = 0f;
		if (!scrollView.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, panel.localPosition - offset, 8f);
	}
}
