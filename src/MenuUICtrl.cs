/*
 * Drives the main menu. Start loads the shared data, sets the music and sound toggles from their
 * stored states, decides once per run whether the first-purchase offer and the daily reward are
 * due, and lays out buttons by payment type. The static flags survive scene reloads, so coming
 * back to the menu does not repeat those one-time checks. The toggle handlers flip a 0/1 state and
 * store it through GlobeData_UI.
 */
using UnityEngine;
using System.Collections;

public class MenuUICtrl : MonoBehaviour
{
	public UIToggle myMusic;
	public UIToggle mySound;
	public GameObject aboutGmaeInfor;

	public GameObject playAnimation;
	public GameObject playMore;
	public GameObject playAbout;
	//音乐音效显示所需物体
	public TweenPosition playMusic;
	public TweenPosition playsound;


	public static string hadSignToday = "HadSignToday";
	public static bool isFirst=false;
	public static bool isShowEvery=false;
	public static bool isShowEveryDay=false;


	GlobeData_UI mGoDa=GlobeData_UI.GetInstance;
	CalScore calScore=CalScore.GetInstance;
	// Use this for initialization
	void Start ()
	{ 
		mGoDa.beginOnStartGame ();
		changeTheSoundAndMusic ();
		Time.timeScale = 1;
		canGetFirstCash ();
		canCallEveryDay ();
		GlobelUICtrl.isFirstTimePlay = false;
		StartCoroutine (setTheButtonState());
	}

	//设置是否显示首次购买
	void canGetFirstCash(){
		if (!isFirst) {
			if(mGoDa.IsFirstCash){
				mGoDa.IsOpenFirstCash=true;
			}else{
				mGoDa.IsOpenFirstCash=false;
			}
			isFirst=true;
		}
	}
	
	/// <summary>
	/// 设置是否有每天登录奖励
	/// </summary>
	void canCallEveryDay(){
		if (!isShowEvery) {
			if(!mGoDa.isToday()){
				isShowEveryDay=true;
			}else{
				isShowEveryDay=false;
			}

			isShowEvery=true;
		}
	}

	public void goNextLevel ()
	{
		// The first play records Key_animationStart and goes to AnimationScene. Later plays load
		// the scene after this one in build order.
		if(!mGoDa.hasKey("Key_animationStart")){
			mGoDa.setString("Key_animationStart","0");
			StartLoading.sl.load("AnimationScene");
		}else{
			StartLoading.sl.load (Application.loadedLevel + 1);
		}

	}

	void changeTheSoundAndMusic ()
	{
		if (mGoDa.MusicState == 1) {
			// A stored state of 1 starts the toggle unchecked, and any other value starts it
			// checked.
			myMusic.startsActive = false;
		} else {
			myMusic.startsActive = true;
		}

		if (mGoDa.SoundState == 1) {
			mySound.startsActive = false;
		} else {
			mySound.startsActive = true;
		}
	}

	public void changTheMusic ()
	{
		mGoDa.MusicState = (mGoDa.MusicState == 0) ? 1 : 0;
		DontDestroyObj.ddo.changeBgVolume (mGoDa.MusicState);
		mGoDa.setTheMusicAndSoundState ();
	}

	public void changTheSound ()
	{
		mGoDa.SoundState = (mGoDa.SoundState == 0) ? 1 : 0;
		mGoDa.setTheMusicAndSoundState ();
	}

	IEnumerator setTheButtonState(){
		// While payMethods_ID is below -1, the check is retried each frame by starting a fresh
		// coroutine. Both layouts then place the music and sound tween endpoints as mirror images
		// about x = 0.
		if (GlobeData_UI.payMethods_ID < -1) {
			yield return new WaitForEndOfFrame();
			StartCoroutine (setTheButtonState());
		}else if(mGoDa.PayType==PAYTYPE.PAY_DIANXIN){
			playMore.SetActive(true);
			playAbout.SetActive(true);
			playAnimation.SetActive(false);
			playMusic.from=new Vector3(-125,25,0);
			playMusic.to=new Vector3(125,25,0);
			playsound.from=new Vector3(-105,-70,0);
			playsound.to=new Vector3(105,70,0);
		}else{
			playAnimation.SetActive(true);
			playMore.SetActive(false);
			playAbout.SetActive(false);
			playMusic.from=new Vector3(-120,35,0);
			playMusic.to=new Vector3(120,35,0);
			playsound.from=new Vector3(-95,-95,0);
			playsound.to=new Vector3(95,95,0);

		}
	}

	public void callMoreGame(){
	}

	public void callOutPlayAbout(){
		aboutGmaeInfor.SetActive (true);
	}

	public void closePlayAbout(){
		aboutGmaeInfor.SetActive (false);

	}


}
