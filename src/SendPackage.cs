/*
 * Shows purchasable gift-pack popups and sends a purchase request for a code id to the Android
 * activity. When getReward is later called with that id, it grants items, stores a flag through
 * GlobeData_UI, reports the sale through UmengStatistics and closes the popup. Start publishes the
 * component in the static sp and, for Operator 2 or 3, rewrites several CodeID strings, so every
 * later comparison in getReward sees the rewritten ids. Showing a popup that pauses the map raises
 * gdu.CameraStopNums and the matching close lowers it, so each show must be paired with its close.
 * Popups are scaled by getScaleP before activation.
 */
using UnityEngine;

public class SendPackage : MonoBehaviour {

    
    public static SendPackage sp;
    public GameObject firstGameObj;
    public GameObject backGameObj;
    public GameObject receiveToolsObj;
    public GameObject tuhaoObj;
    public GameObject tuhaobutton;
    public GameObject energyObj;
    public static string buttonLabel = "购买";
    public static string oldLabel1 = "领取";
    public static string oldLabel2 = "我要";
    public static string oldLabel3 = "确定";
    public NewPlayerPackage newPP;
    public NewBuyTools nbt;
    public NewBuyTools nbtM;
    /// <summary>
    /// Shared data object fetched once at construction. All purchase flags, item counts and the
    /// CameraStopNums counter go through it.
    /// </summary>
    GlobeData_UI gdu = GlobeData_UI.GetInstance;
    string package_1 ="package_1";
    /// <summary>
    /// Only package_2[2] is read or written in this class; it is the flag for the tools pack.
    /// </summary>
    string[] package_2 = new string[]{"package_2_1","package_2_2","package_2_3"};
    string package_3 = "package_3";
    string package_4 = "package_4";
    static bool isShowed;
    float p_scale_start = 2f;//放大倍数，默认放大到2
    float time_change = 1;//到达时间默认1s
    /// <summary>
    /// Used only when showBuyContinue is called with isDelay true. The popup starts at
    /// p_scale_start times unit size and springs to its screen-fitted size over time_change
    /// seconds.
    /// </summary>
    iTween.EaseType et = iTween.EaseType.spring;

    /// <summary>
    /// Returns without a request on a null or empty id. Only on Android does it call the current
    /// activity's pay method; elsewhere it just logs the platform. It never calls getReward itself,
    /// so this path grants nothing by itself.
    /// </summary>
    public void askReward(string codeId) {
        Debug.Log("ask codeId = " + codeId);
        if (codeId==null||codeId.Equals("")) {
            Debug.LogWarning("codeId  is error !");
            return;
        }
        if(Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                        jo.Call("pay",codeId);
                }
            }
        }
        else
        {
            Debug.Log("Application.platform = " + Application.platform);
        }
    }
	
	/// <summary>
	/// Dispatches on the ids as rewritten by Start. codeId_012 records the pay through
	/// getPay_DIANXIN and also sets the package_4 flag, while unlisted ids go only to
	/// getPay_DIANXIN. The UI refresh at the end runs for every id whenever UICtrl exists.
	/// </summary>
	public void getReward (string codeId) {
		if(codeId.Equals(CodeID.codeId_012)){
			gdu.getPay_DIANXIN(codeId);
			buyToConntinueSuccessful ();
		}else if(codeId.Equals(CodeID.codeId_013)){
			backSuccessful();
		}else if(codeId.Equals(CodeID.codeId_014)){
			receiveAllToolsSuccessful();
		}else if(codeId.Equals(CodeID.codeId_015)){
			firstFlushDoubleSuccessful();
        }else if (codeId.Equals(CodeID.codeId_016)) {
			buyEnergySuccessful();
		}else if(codeId.Equals(CodeID.codeId_017)) {
			tuHaoSuccessful();
		}else{
            gdu.getPay_DIANXIN(codeId);
	    }		
		if (gdu.UICtrl != null) gdu.UICtrl.showTheUIData ();
	}
    /// <summary>
    /// 支付失败时调用
    /// </summary>
    /// <param name="codeId"></param>
    public void getRewardFail(string codeId)
    {
        // Only the codeId_012 failure is handled: the countdown restarts through startCutTime if a
        // CutDownTheTime instance exists. Any other failed id is ignored.
        if (codeId==CodeID.codeId_012)
        {
            if (CutDownTheTime.cutDownTime!=null)
            {
                CutDownTheTime.cutDownTime.startCutTime();
            }
        }
    }
	
	void Start () {
	    // Set before the switch, so SendPackage.sp points at this component as soon as Start runs.
	    sp=this;
        switch (DontDestroyObj.ddo.Operator) 
        {
            case 2:
	        case 3:
                if (tuhaobutton!=null)
                {
                    tuhaobutton.SetActive(false);
                }
                // Overwrites these static ids program-wide; codeId_013, 014, 016 and 017 keep
                // their values.
                CodeID.codeId_001 = "201";
                CodeID.codeId_002 = "202";
                CodeID.codeId_003 = "203";
                CodeID.codeId_004 = "204";
                CodeID.codeId_006 = "205";
                CodeID.codeId_008 = "206";
                CodeID.codeId_010 = "207";
                CodeID.codeId_011 = "208";
                CodeID.codeId_012 = "209";
                CodeID.codeId_015 = "210";
                break;
            default:
                // judgeIsReceivePackage returns true outside LevelSelectMap. The first pack
                // therefore appears only on that scene, and only while the package_1 flag is
                // unset.
                if (!judgeIsReceivePackage(PackageType.PACKAGE1)&&!isShowed)
                {
                    firstGameObj.transform.localScale = Vector3.one * getScaleP(640, 960, Screen.width, Screen.height);
                    firstGameObj.SetActive(true);
                    if (gdu.UICtrl != null)
                    {
                        // Raised here and lowered again in closeFirstFlush.
                        gdu.CameraStopNums++;
                    }
                    else
                    {
                        Debug.LogWarning("package_1 is error !");
                    }
                }
	            break;
	
	    }
	}

    /// <summary>
    /// Asks the Android activity for getTipType and returns its int; every other platform gets 0.
    /// </summary>
    public int showTextType() {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    int k = jo.Call<int>("getTipType");
                    return k;
                }
            }
        }
        Debug.Log("Application.platform = " + Application.platform);

        return 0;
    }

	public void askFirstFlush () {
		askReward (CodeID.codeId_015);
	}
    public void closeFirstFlush () {
		gdu.CameraStopNums--;
        if (firstGameObj!=null)
        {
            firstGameObj.SetActive(false);
        }
	}
	
	public void showTuHao () {
	    if (tuhaoObj!=null)
        {
            tuhaoObj.transform.localScale = Vector3.one * getScaleP(640, 960, Screen.width, Screen.height);
            tuhaoObj.SetActive(true);
        }
	}

	public void askTuHao () {
		askReward (CodeID.codeId_017);
	}

	public void closeTuHao () {
        if (tuhaoObj!=null)
        {
            tuhaoObj.SetActive(false);
        }
	}

	public void backPackage () {
        if (backGameObj!=null)
        {
            // An already visible pack returns early, which keeps CameraStopNums from being raised
            // twice for one popup.
            if (backGameObj.activeSelf)
            {
                Debug.LogWarning("  backPackage  show  ");
                return;
            }
            // The counter changes only on LevelSelectMap, and closeBackPackage lowers it under the
            // same scene check.
            if (Application.loadedLevelName=="LevelSelectMap")
            {
                gdu.CameraStopNums++;
            }
            showBuyContinue(backGameObj, false);
        }
	}
    public void closeBackPackage () {
        if (backGameObj!=null)
        {
			if(Application.loadedLevelName=="LevelSelectMap")
			{
			    gdu.CameraStopNums--;
			}
        	backGameObj.SetActive(false);
        }
        InputESC.toShowEsc();
	}
	public void askBackPackage () {
		askReward (CodeID.codeId_013);
	}

    public void toolsPackage(int level)
    {
        // Shown only past level 5 and while the package_2_3 flag is unset. For example, level 6
        // with no flag fills the pack through newPP and shows it, while level 5, or any level once
        // the pack is owned, goes straight to showNext.
        if (level > 5 && !gdu.hasKey(package_2[2]))
        {
            if (newPP != null)
            {
                newPP.getTools(level);
            }
            showBuyContinue(receiveToolsObj, false);
        }
        else
        {
            showNext();
        }
    }
    public void closeToolsPackage()
    {
        if (receiveToolsObj!=null)
        {
            receiveToolsObj.SetActive(false);
        }
        // Closing always continues to the next ready screen, so a bought pack and a dismissed one
        // both lead on.
        showNext();
    }
    /// <summary>
    /// On the map it opens the ready dialog through UICtrl; in any other scene it goes through
    /// CalScore's gameUICtrl.
    /// </summary>
    void showNext() {
        if (Application.loadedLevelName=="LevelSelectMap")
        {
            gdu.UICtrl.showGameReadayFor();
        }
        else
        {
            CalScore.GetInstance.gameUICtrl.showNextLevelReady();
        }
    }
	public void askToolsPackage () {
		askReward (CodeID.codeId_014);
	}
	
    /// <summary>
    /// Without delay the popup appears at its fitted size at once. With delay it appears at
    /// p_scale_start and iTween scales it to that size.
    /// </summary>
    public void showBuyContinue(GameObject gobj, bool isDelay)
    {
        if (gobj!=null)
        {
            if (!isDelay)
            {
                gobj.transform.localScale = Vector3.one * getScaleP(640, 960, Screen.width, Screen.height);
                gobj.SetActive(true);
            }
            else
            {
                gobj.transform.localScale = Vector3.one * p_scale_start;
                gobj.SetActive(true);
                iTween.ScaleTo(gobj, iTween.Hash("scale", Vector3.one * getScaleP(640, 960, Screen.width, Screen.height),
                    "time", time_change, "easetype", et));
            }
        }
    }
	
	public void showEnergyPackage () {
		if (energyObj!=null)
		{
            showBuyContinue(energyObj,false);
		}
	}

	public void closeEnergyPackage () {
        if (energyObj!=null)
        {
            energyObj.SetActive(false);
        }
	}

	public void askEnergyPackage () {
		askReward (CodeID.codeId_016);
	}

	/// <summary>
	/// 判断是否已经领取 礼包
	/// </summary>
	public bool judgeIsReceivePackage(PackageType pt) {
		// Only PACKAGE1 and PACKAGE3 are checked; any other type reports not received.
		switch (pt) {
		case PackageType.PACKAGE1:
			if(Application.loadedLevelName!="LevelSelectMap" ||gdu.hasKey(package_1)){
				return true;
			}
			break;
		case PackageType.PACKAGE3:
			if(gdu.hasKey(package_3)){
				return true;
			}
			break;
		}
		return false;
	}

	//首冲双倍
	private void firstFlushDoubleSuccessful () {
		closeFirstFlush ();
		// Flags are stored as 1 under the package keys; judgeIsReceivePackage and toolsPackage
		// only test whether the key exists.
		gdu.setInt (package_1,1);
		// Grants 8, 8, 4 and 200 of the four keys in order, because addTools pairs the two arrays
		// by index.
		addTools(new KeyType[]{KeyType.TOOLS_SHUAXIN,KeyType.TOOLS_CHUIZI,KeyType.TOOLS_HENGSHU,KeyType.MONEY},
		         new int[]{8,8,4,200});
		UmengStatistics.buyToolsNew("首冲礼包", 1, 29);
        if (gdu.UICtrl != null)
        {
            gdu.UICtrl.closeFirstCashTable();
        }
        else
        {
            Debug.LogWarning("package_1 is error !");
        }
	}
	//新手礼包
	private void receiveAllToolsSuccessful () {
		gdu.setInt (package_2[2],1);
		addTools (new KeyType[]{KeyType.TOOLS_HENGSHU,KeyType.TOOLS_CHUIZI,KeyType.TOOLS_SHUAXIN},
		          new int[]{4,4,2});
		UmengStatistics.buyToolsNew("新手礼包", 1, 29);
		closeToolsPackage ();
	}
	//幸运礼包
	private void backSuccessful () {
		gdu.setInt (package_3,1);
		addTools(new KeyType[]{KeyType.TOOLS_SHUAXIN,KeyType.TOOLS_CHUIZI},
		         new int[]{7,6});
		UmengStatistics.buyToolsNew("幸运礼包", 1, 29);
		closeBackPackage ();
	}
	//复活礼包
	private void buyToConntinueSuccessful () {
		// Sets the package_4 flag and reports 4 as the money; no items are granted and no popup is
		// closed here.
		gdu.setInt (package_4,1);
		UmengStatistics.buyToolsNew("复活礼包", 1, 4);
	}
	//冲关礼包
    private void buyEnergySuccessful() {
        addTools(new KeyType[]{ KeyType.ENERGY, KeyType.TOOLS_CHUIZI, KeyType.TOOLS_SHUAXIN, KeyType.MONEY},
                 new int[]{5, 4, 5, 200});
        DontDestroyObj.ddo.toCheckInternetTime();
        UmengStatistics.buyToolsNew("冲关礼包", 1, 29);
        closeEnergyPackage();
    }
	//土豪礼包
	private void tuHaoSuccessful () {
		addTools(new KeyType[]{KeyType.TOOLS_SHUAXIN,
							   KeyType.TOOLS_CHUIZI,KeyType.TOOLS_HENGSHU,KeyType.MONEY},
		         new int[]{4,4,2,200});
		UmengStatistics.buyToolsNew("土豪礼包",1,29);
		closeTuHao ();
	}
	/// <summary>
	/// Pairs kt[i] with num[i]. When the lengths differ it warns and walks only the shorter length,
	/// so 4 keys with 3 counts grants the first three. The tool UI refreshes once after all
	/// changes.
	/// </summary>
	private void addTools(KeyType[] kt, int[] num) {
		int kl = kt.Length;
		if (kl != num.Length) {
			Debug.LogWarning("the param -------------  error !");
			if(kl>num.Length){
				kl=num.Length;
			}
		}
		for (int i = 0; i < kl; i++) {
			gdu.changeIntData(kt[i],num[i]);
		}
		refreshUI ();
	}
	
	private void refreshUI ()
	{
        // The refresh is skipped when no gameUICtrl is set.
        if (CalScore.GetInstance.gameUICtrl!=null)
        {
            CalScore.GetInstance.gameUICtrl.isToolsCanUse();
        }
	}
	
	/// <summary>
	/// Divides the screen's width/height ratio by the reference ratio and scales the result by
	/// 0.85. With the 640x960 reference (0.667) and a 720x1280 screen (0.5625), 0.5625 / 0.667 ≈
	/// 0.844, times 0.85 ≈ 0.717. A 640x960 screen gives exactly 0.85.
	/// </summary>
	private float getScaleP(float s_w,float s_h,float n_w,float n_h ) {
		float s_hw = s_w / s_h;
		float n_hw = n_w / n_h;
        return n_hw / s_hw * 0.85f;
	}
}
