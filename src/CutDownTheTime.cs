/*
 * Shows a countdown from 5 on this object's UILabel. startCutTime waits 2 seconds, then runs a
 * coroutine that lowers the number once per real-time second and calls loseTheGame at zero.
 * stopCutTime cancels both the pending start and the running coroutine.
 */
using UnityEngine;
using System.Collections;

public class CutDownTheTime : MonoBehaviour {
	
	UILabel mTime;
	public static CutDownTheTime cutDownTime;

    private float timeOfRealTimeStart;
    private float timeOfRealTimeNow;
	
	private int timeNow = 5;



	void Start () {
	}

	void OnEnable () {
		// Each enable makes this instance the static one.
		cutDownTime = this;

		mTime = GetComponent<UILabel> ();

		timeNow = 5;

		mTime.text = timeNow.ToString ();
	}


	/// <summary>
	/// 开始倒计时
	/// </summary>
	/// <returns>The cut down time.</returns>
	IEnumerator startCutDownTime(){

        timeOfRealTimeStart = RealTime.time;
		while (timeNow > 0) {

            // Real time elapsed since the last tick, so a paused timeScale doesn't halt the
            // countdown.
            timeOfRealTimeNow = RealTime.time - timeOfRealTimeStart;
            if ( timeOfRealTimeNow >= 1) 
            {
                timeOfRealTimeStart = Time.realtimeSinceStartup;
                timeOfRealTimeNow = 0;
                // From 5 this runs five times, and the loop exits once the count reaches 0.
                timeNow--;
             }
			mTime.text = timeNow.ToString();

			yield return null;
		}
		stopSomeThing ();
	}

	//cut down end !
	void stopSomeThing ()
	{
		CalScore.GetInstance.gameUICtrl.loseTheGame ();
	}

	/// <summary>
	/// 开始倒计时 from script
	/// </summary>
	public void startCutTime(){
		Invoke ("waitForStart", 2f);
	}
	/// <summary>
	/// 停止倒计时 from script
	/// </summary>
	public void stopCutTime(){
		CancelInvoke ("waitForStart");
		// Stopping by name works because waitForStart starts the coroutine with the same string.
		StopCoroutine ("startCutDownTime");
	}

	void waitForStart(){
		StartCoroutine ("startCutDownTime");
	}
}
