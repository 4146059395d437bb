/*
 * Drives one day cell of a monthly sign-in grid and the claim popup it opens.
 * setInformationOfReward takes the cell number from the GameObject name, registers the cell in a
 * shared dictionary, picks claimed or unclaimed art from the stored TimesOfTheMonth count, and
 * lays the cell out in a five-column zigzag. canConnectMySever checks the network and the 30-day
 * window before passing itself to connectSign. getTheReward takes a SignInfo, grants the cell's
 * rewards, advances TimesOfTheMonth and fills the popup. Grid state lives in GlobeData_UI and
 * PlayerPrefs, not in the cell.
 */
using UnityEngine;
using System.Collections;
using System;

public class RewardInEveryDayCtrl : MonoBehaviour
{
		/// <summary>
		/// PlayerPrefs key for the first sign time, stored as a string in the server's time format
		/// and converted with getTicksJavaToCsharp before use.
		/// </summary>
		public static string key_firstSginTime = "firstSginTime";
		public UIAtlas starkShow;
		public UIAtlas everyDayAtlas;
		public UISprite mySprite;
		public UIButton myButton;
		public UILabel myLabel;
		public UISprite myArrow, rewardSprite, rewardGetSprite_2, mySureSprite;
		public UILabel rewardDescription, rewardGetDescription_2;
		public UITexture myLine, myCat;
		public UILabel failLabe;
		private int myID;
		private string reward;
		public GameObject getMyRewardObjs;
		private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
		private CalScore cSore = CalScore.GetInstance;
		public UISprite tips_Reward_1, tips_Reward_2;
		public UILabel tips_Reward_Label_1, tips_Reward_Label_2;
		public GameObject tips_Reward_Objs;
		private UIAtlas myAtlas;

		void Start ()
		{
				failLabe.alpha = 0;
		}

		/// <summary>
		/// With isMiss true, any pending hide is cancelled and a new one is scheduled two seconds
		/// later, so each message stays up the full two seconds. With false, the text stays until
		/// falseFailLabel runs, as getTheReward does.
		/// </summary>
		public void showFailLabe (string tip, bool isMiss)
		{
				if (isMiss) {
						CancelInvoke ("falseFailLabel");        
				}
				failLabe.alpha = 1;
				failLabe.text = tip;
				if (isMiss) {
						Invoke ("falseFailLabel", 2);
				}
		}

		void falseFailLabel ()
		{
				failLabe.alpha = 0;
		}

		public void canConnectMySever ()
		{
				if (Application.internetReachability == NetworkReachability.NotReachable) {
						showFailLabe ("请检查网络......", true);
				} else {
						if (PlayerPrefs.HasKey (key_firstSginTime)) {
								// If more than 30 days have passed since the stored first sign
								// time, judgeIsRefreshSginUI resets the month itself and no server
								// request is made.
								if (judgeIsRefreshSginUI (DateTime.Now.Ticks)) {
										return;
								}
						}


						showFailLabe ("请等待......", false);

						mGoDa.GloUICtrl.GetComponent<ConnectServer> ().connectSign (this);
				}
		}

		/// <summary>
		/// theTime is in .NET ticks and only the stored value is converted. Example: a stored time
		/// 31.5 days earlier gives TotalDays 31.5, which resets the month and returns true. Exactly
		/// 30.0 days returns false. A non-numeric stored string makes long.Parse throw.
		/// </summary>
		private bool judgeIsRefreshSginUI (long theTime)
		{
				 
				string ss = PlayerPrefs.GetString (key_firstSginTime, "0");		
				long tt = long.Parse (ss);
				DateTime nt =new DateTime (theTime);
				DateTime ntt =new DateTime(AboutTimeParameter.getTicksJavaToCsharp(tt));
				TimeSpan ts = nt - ntt;

				double tTime = ts.TotalDays;

				Debug.Log ("距离第一次签到已经有 ： " + (int)tTime+"天了！");
				if (tTime > 30.0) {
						Debug.Log ("距离第一次签到超过30天了！" + tTime);	
						showFailLabe ("刷新签到界面，请稍等......", true);
						PlayerPrefs.DeleteKey (key_firstSginTime);
						mGoDa.deleteKey ("TimesOfTheMonth");			
						mGoDa.UICtrl.setTheEveryDayUIButtonList ();
						return true;
				}
				return false;
		}

		public void getTheReward (SignInfo signInfo)
		{
		
				// On the first sign-in on this device, the server's LastSignTimes starts the
				// 30-day window. A server count other than 1 is copied into TimesOfTheMonth, and
				// the grid is rebuilt before the reward is granted.
				if (!PlayerPrefs.HasKey (key_firstSginTime)) {
						PlayerPrefs.SetString (key_firstSginTime, signInfo.LastSignTimes+"");
						int ss= signInfo.TotalTimes30;
						if(ss!=1){
							Debug.Log ("还原数据！");
							mGoDa.setInt ("TimesOfTheMonth", ss);
							mGoDa.UICtrl.setTheEveryDayUIButtonList();
						}
				} else {
						// If the window has expired, the start time is reset to this sign time.
						// Half a second later, cell 0 repeats getTheReward with the same SignInfo.
						// There the stored and server times match, so 0 days have passed and cell
						// 0's reward is granted instead of this cell's.
						if (judgeIsRefreshSginUI (AboutTimeParameter.getTicksJavaToCsharp(signInfo.LastSignTimes))) {
							// 刷新
							PlayerPrefs.SetString (key_firstSginTime, signInfo.LastSignTimes+"");
							StartCoroutine(refreshRewardEveryDay(.5f,signInfo));
							return;
						}else if(signInfo.TotalTimes30==30){
							Debug.Log("刷新界面！");
						}
				}
				falseFailLabel ();
				// Each keyword is checked independently, so a description naming several items
				// grants each of them. Items and energy use rewardNums; money uses rewardNums2.
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("shuaxin")){
				mGoDa.changeIntData (KeyType.TOOLS_SHUAXIN, mGoDa.RewardOfEveryDay [myID].rewardNums);
				UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("chuizi")){
				mGoDa.changeIntData (KeyType.TOOLS_CHUIZI, mGoDa.RewardOfEveryDay [myID].rewardNums);
				UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI), mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("hengshu")){
				mGoDa.changeIntData (KeyType.TOOLS_HENGSHU, mGoDa.RewardOfEveryDay [myID].rewardNums);
				UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU), mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("jiaohuan")){
				mGoDa.changeIntData (KeyType.TOOLS_JIAOHUAN, mGoDa.RewardOfEveryDay [myID].rewardNums);
				UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("money")){
				// This is logged before the balance changes, so the reported balance is the one
				// before this grant.
				UmengStatistics.sendCoin("签到奖励获得喵币：" + mGoDa.RewardOfEveryDay [myID].rewardNums2,mGoDa.RewardOfEveryDay [myID].rewardNums2,mGoDa.pullIntData (KeyType.MONEY));
				mGoDa.changeIntData (KeyType.MONEY, mGoDa.RewardOfEveryDay [myID].rewardNums2);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("energy")){
				mGoDa.changeIntData (KeyType.ENERGY, mGoDa.RewardOfEveryDay [myID].rewardNums);
				DontDestroyObj.ddo.toCheckInternetTime();
				UmengStatistics.getTools(UmengStatistics.tools_TiLi_5, mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				if(mGoDa.RewardOfEveryDay [myID].rewardDescrition.Contains("wuxiao")){
				mGoDa.changeIntData (KeyType.TOOLS_JEWEL, mGoDa.RewardOfEveryDay [myID].rewardNums);
				UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL), mGoDa.RewardOfEveryDay [myID].rewardNums);
				}
				// Claiming cell n records n + 1 claimed days, which makes cell n + 1 the current
				// one in setInformationOfReward.
				mGoDa.setInt ("TimesOfTheMonth", myID + 1);
				mGoDa.setString (MenuUICtrl.hadSignToday, DateTime.Now.ToString ("yyyy-MM-dd"));		
				// The second slot always shows entry 0's sprite with this cell's rewardNums2. When
				// rewardNums > 0, both icons sit side by side at size 65; otherwise that icon is
				// centred at size 80.
				rewardGetSprite_2.spriteName = mGoDa.RewardOfEveryDay [0].rewardNameOfSprite;
				changeAtlas(rewardGetSprite_2);
				rewardGetDescription_2.text = "x" + mGoDa.RewardOfEveryDay [myID].rewardNums2;
				if (mGoDa.RewardOfEveryDay [myID].rewardNums > 0) {
						rewardSprite.gameObject.SetActive(true);
						rewardGetSprite_2.transform.localPosition = new Vector3 (35, 0, 0);
						mGoDa.changeTheSpriteSize (rewardGetSprite_2, 1, 65);
						rewardSprite.spriteName = mGoDa.RewardOfEveryDay [myID].rewardNameOfSprite;
						changeAtlas(rewardSprite);
						mGoDa.changeTheSpriteSize (rewardSprite, 1, 65);
						rewardDescription.text = "x" + mGoDa.RewardOfEveryDay [myID].rewardNums;			
				} else {
						rewardGetSprite_2.transform.localPosition = new Vector3 (0, 0, 0);
						mGoDa.changeTheSpriteSize (rewardGetSprite_2, 1, 80);
						rewardSprite.gameObject.SetActive(false);
				}
				getMyRewardObjs.SetActive (true);
				mGoDa.UICtrl.showTheUIData ();	
				mGoDa.UICtrl.nameOfGetEveryReard.text = CSVDataInfo.GetInstance.TextInfosLanguage [80];
				mGoDa.UICtrl.setTheEveryDayUIButtonList ();
				if (mGoDa.RewardOfEveryDay [myID].rewardNums > 0) {
						myButton.normalSprite = mGoDa.RewardOfEveryDay [myID].rewardNameOfSprite2;
				} else {
						myButton.normalSprite = mGoDa.RewardOfEveryDay [0].rewardNameOfSprite;
				}
				changeAtlas(mySprite);
				changSize(mySprite);			
		}

		/// <summary>
		/// This grants through the cell registered as 0, so that cell must already have run
		/// setInformationOfReward.
		/// </summary>
		IEnumerator refreshRewardEveryDay (float time,SignInfo signInfo)
		{

				yield return new WaitForSeconds (time);
				mGoDa.myRewardInEveryDayCtrl [0].getTheReward (signInfo);
		}

		public void closeTheObjs ()
		{
				getMyRewardObjs.SetActive (false);
				mGoDa.UICtrl.closeTheEveryDayNow ();
		}

		public void setInformationOfReward ()
		{
				// The GameObject name must be a plain integer or int.Parse throws. For duplicate
				// ids, the first registered cell is kept.
				myID = int.Parse (name);
				if (!mGoDa.myRewardInEveryDayCtrl.ContainsKey (myID)) {
						mGoDa.myRewardInEveryDayCtrl.Add (myID, this);
				}
				mGoDa.TimesOfTheMonth = mGoDa.getInt ("TimesOfTheMonth", 0);

				if (myID == mGoDa.RewardOfEveryDay.Count - 1) {
						myArrow.gameObject.SetActive (false);
				}
				// The cell whose id equals the claimed count is the next to claim: it keeps the
				// line and receives the cat. With 3 days claimed, that is cell 3.
				if (myID != mGoDa.TimesOfTheMonth) {
						myLine.gameObject.SetActive (false);
				} else {
						myCat.transform.parent = this.transform;
						myCat.transform.localPosition = new Vector3 (0, 0, 0);
				}
				if (myID < mGoDa.TimesOfTheMonth) {
						if( mGoDa.RewardOfEveryDay [myID].rewardNums > 0){
								myButton.normalSprite = mGoDa.RewardOfEveryDay [myID].rewardNameOfSprite2;
						}else{
								myButton.normalSprite = mGoDa.RewardOfEveryDay [0].rewardNameOfSprite;
						}
				} else {
						myButton.normalSprite = mGoDa.RewardOfEveryDay [myID].rewardNameOfSprite2;
				}
				changeAtlas(mySprite);
				changSize(mySprite);
				myButton.enabled = true;
				setMyPos ();
		}

		/// <summary>
		/// Five cells per row, 93 units apart, with each row 82 units lower; rows 1, 3 and 5 run
		/// right to left. Example: id 7 gives a = 2 and b = -1, so x = (4-2)*93 = 186, y = -82, and
		/// the arrow sits at -45. Column 4 hides its arrow.
		/// </summary>
		private void setMyPos ()
		{
				int a, b;
				a = myID % 5;
				b = -myID / 5;
				// Pow(-1, b) is 1 on even rows and -1 on odd rows, so the y component is 0 or
				// -360.
				myArrow.transform.localRotation = new Quaternion (0, -180 + 180 * Mathf.Pow (-1, b), 0, 1);
				if (b == -1 || b == -3 || b == -5) {
						transform.localPosition = new Vector3 ((4 - a) * 93, b * 82, 0);
						if (a == 4) {
								myArrow.gameObject.SetActive (false);
						} else {
								myArrow.transform.localPosition = new Vector3 (-45, 0, 0);
						}
				} else {
						transform.localPosition = new Vector3 (a * 93, b * 82, 0);
						if (a == 4) {
								myArrow.gameObject.SetActive (false);
						} else {
								myArrow.transform.localPosition = new Vector3 (45, 0, 0);
						}
				}
		}

		public void showTheRewardsGoods ()
		{
				tips_Reward_Objs.SetActive (true);
				if (mGoDa.RewardOfEveryDay [myID].rewardNums > 0) {
						tips_Reward_2.transform.localPosition = new Vector3 (32, 32, 0);
						tips_Reward_1.gameObject.SetActive (true);
						tips_Reward_1.spriteName = mGoDa.RewardOfEveryDay [myID].rewardNameOfSprite;
						changeAtlas(tips_Reward_1);
						mGoDa.changeTheSpriteSize (tips_Reward_1, 1, 65);
						tips_Reward_Label_1.text = "x" + mGoDa.RewardOfEveryDay [myID].rewardNums;
				} else {
						tips_Reward_1.gameObject.SetActive (false);
						tips_Reward_2.transform.localPosition = new Vector3 (0, 32, 0);
				}
				tips_Reward_2.spriteName = mGoDa.RewardOfEveryDay [0].rewardNameOfSprite;
				changeAtlas(tips_Reward_2);
				mGoDa.changeTheSpriteSize (tips_Reward_2, 1, 60);
				tips_Reward_Label_2.text = "x" + mGoDa.RewardOfEveryDay [myID].rewardNums2;
		}

		public void closeTheRewardsGoods ()
		{
				tips_Reward_Objs.SetActive (false);
		}

		/// <summary>
		/// The choice reads spriteName, so call this after setting the sprite: "shuzi_" names use
		/// everyDayAtlas, and all others use starkShow.
		/// </summary>
		public void changeAtlas (UISprite mySpr)
		{
				if (mySpr.spriteName.Contains ("shuzi_")) {
						myAtlas = everyDayAtlas;
				} else {
						myAtlas = starkShow;
				}
				mySpr.atlas = myAtlas;
		}
		public void changSize(UISprite mySpr){
				 
			if (mySpr.spriteName.Contains ("shuzi_")) {
				mGoDa.changeTheSpriteSize(mySpr,1,34);			
			}else if( mySpr.spriteName.Contains ("jiangli_liwu")){
				mGoDa.changeTheSpriteSize(mySpr,0,70);
			}else{
				mGoDa.changeTheSpriteSize(mySpr,1,50);	
			}
		}
}
