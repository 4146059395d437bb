/*
 * Runs the pre-game shop panel with three slots: slot 0 adds steps or time depending on the level,
 * slot 1 is the HengShu tool and slot 2 the WuXiao tool. Choosing or unchoosing a slot changes
 * only a preview balance, moneyHadNow, and the per-slot isChooseNow flags. Nothing is stored until
 * setTheMoneyWhenGoToGame writes the balance and one key per chosen tool. When the preview cannot
 * cover a price, the cash purchase panel opens instead, and hadPurchseMoneyOnCash adds the bought
 * money into the preview. The slot handlers depend on the child lookups that finish after enable.
 */
using UnityEngine;
using System.Collections;

public class PurchseBeforeGame : MonoBehaviour {
	GlobeData_UI mGoDa=GlobeData_UI.GetInstance;
	CalScore CalSc=CalScore.GetInstance;
	CSVDataInfo chinese=CSVDataInfo.GetInstance;

	Transform stepObjs;
	Transform timeObjs;
	Transform tools_HengShu;
	Transform tools_Wuxiao;

	Transform sureRoot;
	Transform lockRoot;
	Transform effectroot;
	Transform back;
	/// <summary>
	/// Each three-element array is indexed by slot: 0 for step or time, 1 for HengShu, 2 for
	/// WuXiao.
	/// </summary>
	Transform[] sureObjs=new Transform[3];
	Transform[] locks=new Transform[3];
	Transform[] effectLock=new Transform[3];
	UIButton[] buttonsAll=new UIButton[3];
	UITexture[] backGround=new UITexture[3];
	UISprite[] moneySprite=new UISprite[3];
	UILabel[] mylabel=new UILabel[3];
	bool[] isChooseNow=new bool[3];
	string stepPath="ObjectsAll/Step";
	string timePath="ObjectsAll/Time";
	string tools_H_Path="ObjectsAll/HengShuXiao";
	string tools_W_Path="ObjectsAll/WuXiao";
	string surePath="ObjectsAll/SureTips";
	string lockRootPath="ObjectsAll/Lock/Locks";
	string effectRootPath="ObjectsAll/Lock/Locks_effect";
	string path_back = "ObjectsAll/BackGrounds";
	UILabel stepAndTimeLabel;
	string stepAndTimeNumbers=string.Empty;
	Transform stepOrTime;
	
	//正常逻辑
	int moneyHadNow;
	int myLevel;
	/// <summary>
	/// Slot 0 charges and refunds timePrice in both modes, while in step mode its affordability
	/// check and label use stepPrice. With both at 210, all three agree.
	/// </summary>
	int stepPrice = 210;
	int timePrice = 210;
	int tools_Heng_Price=220;
	int tools_WuX_Price = 420;
	//锁定道具等级
	int lockOnLevel_Step = 10;
	int lockObLevel_Time = 10;
	int lockOnLevel_Hengshu = 15;
	int lockOnLevel_WuXiao = 25;
	
	int timeNubersAdd = 15;
	int stepNumbersAdd= 5;
	
	//记录是否购买成功
	public static string[] key_hadChooseTheTools={"hadChooseTheTools_0","hadChooseTheTools_1","hadChooseTheTools_2"};
	string[] key_unlock={"unlock_0_had","unlock_1_had","unlock_2_had"};
	
	int numberOfHadChoose = -1;	//当前等级已经购买的道具的个数；
	int sizeOffontSmall=17;
	int sizeOffontBig = 22;
	public static bool isPurchseBeforeGame=false;
	public static PurchseBeforeGame purchseBeforePlayGame;
	/// <summary>
	/// Only the first enabled instance becomes the static reference. Each enable resets the preview
	/// to the stored money through the default case of getAllMoneyInCash.
	/// </summary>
	void OnEnable ()
	{
		if(purchseBeforePlayGame==null){
			purchseBeforePlayGame=this;
		}
		StartCoroutine (getMyObjs ()); 
		myLevel = CalSc.MaxLevel;
		moneyHadNow = getAllMoneyInCash (-1);
		isPurchseBeforeGame=false;
	}

	IEnumerator getMyObjs ()
	{
		stepObjs = transform.FindChild (stepPath);
		timeObjs = transform.FindChild (timePath);
		tools_HengShu = transform.FindChild (tools_H_Path);
		tools_Wuxiao = transform.FindChild (tools_W_Path);
		lockRoot = transform.FindChild (lockRootPath);
		effectroot = transform.FindChild (effectRootPath);
		sureRoot = transform.FindChild (surePath);
		back = transform.FindChild (path_back);
		
		// getTheTaskOfThisLevel runs only after both waits, once sureObjs and locks are filled,
		// because it resets and unlocks all three slots through them.
		yield return new WaitForEndOfFrame ();
		sureObjs [0] = sureRoot.FindChild ("Sprite_0");
		sureObjs [1] = sureRoot.FindChild ("Sprite_1");
		sureObjs [2] = sureRoot.FindChild ("Sprite_2");		
		
		locks [0] = lockRoot.FindChild ("Lock_0");
		locks [1] = lockRoot.FindChild ("Lock_1");
		locks [2] = lockRoot.FindChild ("Lock_2");
		
		effectLock [0] = effectroot.FindChild ("eff_suo_DaoJu_0");
		effectLock [1] = effectroot.FindChild ("eff_suo_DaoJu_1");
		effectLock [2] = effectroot.FindChild ("eff_suo_DaoJu_2");
		
		backGround [0] = back.FindChild ("Texture_0").GetComponent<UITexture> ();
		backGround [1] = back.FindChild ("Texture_1").GetComponent<UITexture> ();
		backGround [2] = back.FindChild ("Texture_2").GetComponent<UITexture> ();
		
		yield return new WaitForEndOfFrame ();
		
		getTheTaskOfThisLevel ();
		
	}
	
	//是步数还是时间
	void getTheTaskOfThisLevel ()
	{
		// The level's mode decides whether Step or Time becomes slot 0. The amount label reads
		// "+15" plus localized text 125 in time mode, or "+5" plus text 124 in step mode.
		if (CalSc.isTime) {
				timeObjs.gameObject.SetActive (true);
				stepObjs.gameObject.SetActive (false);
				stepOrTime = timeObjs;
				stepAndTimeNumbers = timeNubersAdd + chinese.TextInfosLanguage [125]; 

		} else {
				timeObjs.gameObject.SetActive (false);
				stepObjs.gameObject.SetActive (true);
				stepOrTime = stepObjs;
				stepAndTimeNumbers = stepNumbersAdd + chinese.TextInfosLanguage [124];
			

		}
		
		// Order matters: getUIButtonNow fills the button, label and sprite arrays that the reset
		// and unlock calls then write to.
		getUIButtonNow ();
		setTheShowGetInitNow ();
		getTheToolsLockStateNow ();
	}
	
	//获取当前道具锁定状态
	void getTheToolsLockStateNow ()
	{
		// Every slot is set unlocked, so the lock levels appear only in the locked-label text.
		lockOrUnlockNow (0, false);
		lockOrUnlockNow (1, false);
		lockOrUnlockNow (2, false);
	}
	
	void unlockNowAndPlayUnlockAnimation (int index)
	{
	}
	
	IEnumerator playAnimationOfLock (int index)
	{
		// The unlock key is stored before the 0.3-second wait. After the wait the slot is unlocked
		// and its unlock effect is shown.
		mGoDa.setString (key_unlock [index], key_unlock [index]);
		yield return new WaitForSeconds (0.3f);
		lockOrUnlockNow (index, false);
		effectLock [index].gameObject.SetActive (true);
	}
	
	//解锁或者上锁
	void lockOrUnlockNow (int index, bool isTrue)
	{
		
		// isTrue means locked: the lock shows, the button is disabled, the label gives the unlock
		// level in the small font at x 0, and the coin sprite hides. Unlocked shows the price in
		// the large font at x 5.
		locks [index].gameObject.SetActive (isTrue);
		buttonsAll [index].enabled = !isTrue;
		mylabel [index].text = (isTrue == true ? getString_Locked (index) : getString_Price (index));
		mylabel [index].fontSize = (isTrue == true ? sizeOffontSmall : sizeOffontBig);
		mylabel [index].transform.localPosition = (isTrue == true ? new Vector3 (0, -72, 0) : new Vector3 (5, -72, 0)); 
		moneySprite [index].gameObject.SetActive (!isTrue);
	}
	
	void getUIButtonNow ()
	{
		buttonsAll [0] = stepOrTime.GetComponent<UIButton> ();
		buttonsAll [1] = tools_HengShu.GetComponent<UIButton> ();
		buttonsAll [2] = tools_Wuxiao.GetComponent<UIButton> ();
		
		// Each slot object needs children named Sprite and Label, and slot 0 also needs one named
		// Numbers.
		moneySprite [0] = stepOrTime.FindChild ("Sprite").GetComponent<UISprite> ();
		moneySprite [1] = tools_HengShu.FindChild ("Sprite").GetComponent<UISprite> ();
		moneySprite [2] = tools_Wuxiao.FindChild ("Sprite").GetComponent<UISprite> ();
		
		mylabel [0] = stepOrTime.FindChild ("Label").GetComponent<UILabel> ();
		mylabel [1] = tools_HengShu.FindChild ("Label").GetComponent<UILabel> ();
		mylabel [2] = tools_Wuxiao.FindChild ("Label").GetComponent<UILabel> ();
		
		stepAndTimeLabel = stepOrTime.FindChild ("Numbers").GetComponent<UILabel> ();
		stepAndTimeLabel.text ="+"+ stepAndTimeNumbers;
	}
	
	void setTheShowGetInitNow ()
	{
		for (int i=0; i<sureObjs.Length; i++) {
			initGetzShow (i, false);
		}
	}
	
	void initGetzShow (int index, bool isTrue)
	{
		sureObjs [index].gameObject.SetActive (isTrue);
		isChooseNow [index] = isTrue;
	}
	
	//显示以购买哪种道具
	void showGetToolsNow (int index, bool isTrue)
	{
		
		initGetzShow (index, isTrue);
		// A chosen slot shows localized text 122 in the small font in place of the price, and its
		// coin sprite hides.
		mylabel [index].text = (isTrue == true ? chinese.TextInfosLanguage [122] : getString_Price (index));
		mylabel [index].fontSize = (isTrue == true ? sizeOffontSmall : sizeOffontBig);
		mylabel [index].transform.localPosition = (isTrue == true ? new Vector3 (0, -72, 0) : new Vector3 (5, -72, 0)); 
		moneySprite [index].gameObject.SetActive (!isTrue);
		
		// Choosing deducts the price from the preview and unchoosing adds it back. From 500,
		// choosing WuXiao gives 80 and unchoosing gives 500.
		if (isTrue) {
			moneyHadNow = getAllMoneyInCash (index);
		} else {
			moneyHadNow = getAllMoney_CanclPurchInCash (index);
		}
		
		showDataInSence ();
		Debug.Log ("moneyHadNow" + moneyHadNow);
	}
	
	bool doseTheMoneyIsEnough (int moneyNeed)
	{
		// Compares against the stored money, not the preview balance.
		if (moneyNeed > mGoDa.pullIntData(KeyType.MONEY)) {
			return false;
		}
		return true;
	}
	
	int getAllMoneyInCash (int index)
	{
		// Any index outside 0 to 2, such as the -1 used by OnEnable, returns the stored money and
		// so discards pending choices.
		switch (index) {
		case 0:
			return moneyHadNow - timePrice;
		case 1:
			return moneyHadNow - tools_Heng_Price;
		case 2:
			return moneyHadNow - tools_WuX_Price;
		default:
			return mGoDa.pullIntData(KeyType.MONEY);
		}
	}
	
	int getAllMoney_CanclPurchInCash (int index)
	{
		switch (index) {
		case 0:
			return moneyHadNow + timePrice;
		case 1:
			return moneyHadNow + tools_Heng_Price;
		case 2:
			return moneyHadNow + tools_WuX_Price;
		default:
			return mGoDa.pullIntData(KeyType.MONEY);

		}
	}
	
	string getString_Locked (int index)
	{
		switch (index) {
		case 0:
			// Builds the locked text from the unlock level, for example 15 followed by localized
			// text 121 for slot 1.
			return lockOnLevel_Step + chinese.TextInfosLanguage [121];
		case 1:
			return lockOnLevel_Hengshu + chinese.TextInfosLanguage [121];
		case 2:
			return lockOnLevel_WuXiao + chinese.TextInfosLanguage [121];
		default:
			return "未解锁";
		}
	}
	
	string getString_Price (int index)
	{
		switch (index) {
		case 0:
			return stepPrice.ToString ();
		case 1:
			return tools_Heng_Price.ToString ();
		case 2:
			return tools_WuX_Price.ToString ();
		default:
			return timePrice.ToString ();
		}
	}
	
	void callCashPurchse ()
	{
		// In the xiao3 scene the game UI opens the money purchase panel. Elsewhere the menu UI
		// opens it, and isPurchseBeforeGame marks the purchase as started from this panel.
		if(Application.loadedLevelName=="xiao3"){
			if(CalSc.gameUICtrl!=null ){
			CalSc.gameUICtrl.callThePurchseMoneyObjs ();
			}
		}else{
			
			
			if (mGoDa.UICtrl != null) {
				mGoDa.UICtrl.callThePurchseMoneyObjs ();
				isPurchseBeforeGame = true;
			}
		}
	}

	public void getTheStepAddNow ()
	{
		// Clicking a chosen slot unchooses and refunds it. Otherwise it is chosen if the preview
		// covers the price. Example: from 500, choosing HengShu leaves 280, and WuXiao's 420 then
		// opens the purchase panel.
		if (isChooseNow [0])
				showGetToolsNow (0, false);
		else {
			if (moneyHadNow >= stepPrice) {
					showGetToolsNow (0, true);
			} else {
					callCashPurchse ();
			}
		}
			
	}
	
	public void getTheTimeAddNow ()
	{
		if (isChooseNow [0])
				showGetToolsNow (0, false);
		else {
			if (moneyHadNow >= timePrice) {
					showGetToolsNow (0, true);
			} else {
					callCashPurchse ();
			}
		}
	}
	
	public void getTheHengShuToolsNow ()
	{
		if (isChooseNow [1])
				showGetToolsNow (1, false);
		else {
			if (moneyHadNow >= tools_Heng_Price) {
					showGetToolsNow (1, true);
			} else {
					callCashPurchse ();
			}
		}
	}
	
	public void getTheWuXiaoToolsNow ()
	{
		if (isChooseNow [2])
				showGetToolsNow (2, false);
		else {
			if (moneyHadNow >= tools_WuX_Price) {
					showGetToolsNow (2, true);
			} else {
					callCashPurchse ();
			}
		}
	}
	
	//进入行关卡时购买的物品；
	public void setTheMoneyWhenGoToGame ()
	{
		// Every chosen price is already deducted in the preview, so one write charges for all
		// chosen slots together.
		mGoDa.setInData (KeyType.MONEY, moneyHadNow);
		setTheGoodsPurchse ();
		isPurchseBeforeGame = false;
	}
	
	void setTheGoodsPurchse ()
	{
		for (int i = 0; i < 3; i++) {
			setTheGoods(i);
		}
	}
	
	void setTheGoods (int index)
	{
		if (isChooseNow [index]) {
			// An unchosen slot has its key deleted, so a key left from an earlier game does not
			// carry over.
			mGoDa.setString (key_hadChooseTheTools [index], key_hadChooseTheTools [index]);
		} else {
			mGoDa.deleteKey (key_hadChooseTheTools [index]);
		}

	}
	
	
	void setInTheUmeng (int index)
	{
		switch (index) {
		case 0://步数或者时间
			sendToUmeng_BuyTime ();
			break;
		case 1://横扫
			sendToUmeng (KeyType.TOOLS_HENGSHU, tools_Heng_Price, 1);
			
			break;
		case 2://五消
			sendToUmeng (KeyType.TOOLS_JEWEL, tools_WuX_Price, 1);
			break;
		}
	}
	
	void sendToUmeng (KeyType key, int price, int nums)
	{
		// Each report sends the price and the stored money as read at the moment of the call.
		UmengStatistics.lostCoin ("关卡整备——购买道具" + mGoDa.setTheKeyOfTools (key) + "花费喵币：" + price, price, mGoDa.pullIntData(KeyType.MONEY));
		UmengStatistics.buyTools (mGoDa.setTheKeyOfTools (key), nums, price);
	}
	void sendToUmeng_BuyTime ()
	{
		if (CalSc.isTime) {
			UmengStatistics.lostCoin ("关卡整备购买——花费喵币：" + timePrice + "_购买时间", timePrice, mGoDa.pullIntData(KeyType.MONEY));
			UmengStatistics.buyTools ("时间", 1, timePrice);
		} else {
			UmengStatistics.lostCoin ("关卡整备购买——花费喵币：" + stepPrice + "_购买步数", stepPrice, mGoDa.pullIntData(KeyType.MONEY));
			UmengStatistics.buyTools ("步数", 1, stepPrice);
		}
	}

	public void hadPurchseMoneyOnCash (int moneyAdd)
	{
		//钱的刷新；
		moneyHadNow+=moneyAdd;
		showDataInSence ();
	}
	
	void showDataInSence ()
	{
		// In xiao3 the preview is not shown. Elsewhere it goes to the menu's money label when the
		// menu UI exists.
		if (Application.loadedLevelName == "xiao3") {
			
		} else if (mGoDa.UICtrl != null) {			
			mGoDa.UICtrl.myAllMoney.text = moneyHadNow.ToString ();
			
		}
	}
}
