/*
 * Shows and hides this panel, raising GlobeData_UI.CameraStopNums while it is open, so show and
 * close calls must pair.
 */
using UnityEngine;

public class ShowAbout : MonoBehaviour 
{
	public void showAbout()
	{
		GlobeData_UI.GetInstance.CameraStopNums ++;
		gameObject.SetActive(true);
	}

	public void closeAbout()
	{
		GlobeData_UI.GetInstance.CameraStopNums --;
		gameObject.SetActive(false);
	}
}
