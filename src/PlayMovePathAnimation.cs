using UnityEngine;
using System.Collections;

/// <summary>
/// The intro's figure: a tap (RayCheck) walks it along its path, then the map is loaded.
/// </summary>
public class PlayMovePathAnimation : MonoBehaviour
{
	public Transform[] pathPoints;
	public float moveTime = 3f;

	bool isMoving = false;

	public void OnClickThis()
	{
		// Taps while the figure walks are ignored.
		if(isMoving)
			return;
		isMoving = true;
		StartCoroutine(walkThePath());
	}

	IEnumerator walkThePath()
	{
		Vector3[] path = new Vector3[pathPoints.Length];
		for(int i=0;i<pathPoints.Length;i++)
		{
			path[i] = pathPoints[i].position;
		}
		iTween.MoveTo(gameObject,iTween.Hash("path",path,"easeType",iTween.EaseType.linear,"time",moveTime));
		yield return new WaitForSeconds(moveTime);
		StartLoading.sl.load("LevelSelectMap");
	}
}
