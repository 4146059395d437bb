/*
 * Handles the Escape key. Unless a previous request is still pending, it either sends
 * `backPackage` or opens a dialog through the Android UnityPlayer's `currentActivity` via
 * `showDialog`. `setTrue` and `setFalse` pause and resume the game through `Time.timeScale` and
 * show or hide the `esc` panel. `quit` exits the application.
 */
using UnityEngine;

public class InputESC : MonoBehaviour {
	public GameObject esc;
	public static bool isInputKeyEsc = false;
	private static bool isShow;
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			// Static; set when `backPackage` is sent and cleared by `toShowEsc`, so repeated
			// Escape presses are ignored until `toShowEsc` runs.
			if (isShow) {
				return;
			}
			if (!SendPackage.sp.judgeIsReceivePackage(PackageType.PACKAGE3) 
			    && DontDestroyObj.ddo.Operator != 2
			    && DontDestroyObj.ddo.Operator != 3) {
				isShow = true;
				SendPackage.sp.backPackage();
			} else {
				toShowEsc();
			}
		}
	}
	public static void toShowEsc()
	{
		isShow = false;
		//使用jar
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("showDialog",string.Empty);
			}
		}
	}
	public void setTrue()
	{
		// A timeScale of 0 halts time-scaled updates until `setFalse` restores 1.
		Time.timeScale = 0;
		esc.SetActive(true);
		if (Application.loadedLevelName == "xiao3") {
			esc.transform.position = new Vector3 (110, 0, 0);
		} else {
			esc.transform.position = new Vector3 (0, 0, 0);
			// Counts up only when `UICtrl` exists; `setFalse` calls `resetTheCtrlOfCamera` instead
			// of changing this counter.
			if(GlobeData_UI.GetInstance.UICtrl!=null)
			GlobeData_UI.GetInstance.CameraStopNums ++;
		}
		// Flipped rather than assigned, so it reflects the panel state only while `setTrue` and
		// `setFalse` calls alternate.
		isInputKeyEsc = !isInputKeyEsc;
	}

	public void setFalse()
	{
		Time.timeScale = 1;
		esc.SetActive(false);
		if (Application.loadedLevelName == "xiao3") {
			CalScore.GetInstance.isStart = true;
		} else {
			if(GlobeData_UI.GetInstance.UICtrl!=null)
			GlobeData_UI.GetInstance.UICtrl.resetTheCtrlOfCamera();
		}
		isInputKeyEsc = !isInputKeyEsc;
	}
	public void quit()
	{
		Application.Quit();
	}
}
