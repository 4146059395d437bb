/*
 * Drives the world-map menu scene. It scales the UI to the screen and unlocks big-map sections and
 * boss levels from the saved max level. It opens and closes the shop, cash, energy, daily-reward,
 * stars-reward and pre-game panels, and applies purchases and rewards to the shared data. Most
 * saved values go through the GlobeData_UI singleton mGoDa, which also receives this component in
 * Awake. Panels open and close through the callOutObjs_Now coroutines; panels that hold the map
 * camera raise mGoDa.CameraStopNums, and their close paths lower it again through resetCtrl.
 * Awake's scaling, registration and button lockout come before Start's map setup, which builds on
 * them.
 */
using UnityEngine;
using System.Collections;

public class GlobelUICtrl : MonoBehaviour
{
    //===============for positions
    public static float deleta_X = 0f;
    public static float deleta_Y = 0f;
    public UIRoot myRoot;
    public UnityEngine.Camera mUiCamera;


    //==============for data Ctrl
    public UILabel myAllMoney, myMaxScore, myAllMoney_2, myAllStar, myAllEnegry, myAllEnegry_2, mylabelChild;
    public UILabel enegryDescription, enegryPrice_0, enegryPrice_1, enegryPrice_Enough, enegryZTime, enegryAdd;
    public UILabel starsRewardDescription,nameOfLinkFriends,nameOfRank,nameOfStarsRewars;
    public UILabel nameOfEveryReward, nameOfWeekTask;
    public UILabel nameStarsGet, nameStarsGetDes, numbersStarsRewardAdd, nameOfGetRewardButton, starsRewardTips;
    public UILabel nameEnegryForEver ,nameEnegryLimit ,nameOfNextLevel_0 , nameOfNextLevel_1, nameOfLabelEveryDayDescription, nameOfGetEveryReard;
    /// <summary>
    /// Looked up in Start; closeTheEveryDayNow is the only reader here and tests it for null first.
    /// </summary>
    private ConnectServer connectSer;

    /// <summary>
    /// Holds the prefab at first; setTheCover replaces it with the spawned copy, so later show and
    /// hide calls act on that copy.
    /// </summary>
    public Transform cover_OnAllUINotClick;
    public Transform itemsListShopGrid,itemsListBoxGrid, itemsListCashGrid,itemListWeekGrid, cashAnimation, whiteTipOfButton, itemsOfRank, WorldOfRank;
    public Transform levelBack_CatStepOfMap;
    public Transform[] animationClipsOfButton, buttonsObjs, bottomList;

    public GameObject newPlayerGiftObj, shopButtonObjs, shopAllObjs, cashObjs, shopObjs, boxObjs, enegryObjs,enoughEnegryObjs, enoughEnegryObjsInPurch, getStarsRewardObjs, weekTaskObjs,backGroundOfEveryDay, shopSlectSprite, boxSlectSprite, rankObjs;
    public GameObject firstCashTips, topLists, leftLists, rightLists, textureOfFirstCash, notEnoughMoneyObjs;

    public UISprite black_EveryDay, black_WeekTask, black_Cash, black_Enegry, black_StarsReward, black_FirstCash, black_GoToName, black_TipsNotEnoughMoney, goGameenegry;

    private UITable shopGrid, boxGrid, cashGrid;
    /// <summary>
    /// Child counts of the three item grids, read once in setDataOfPurchse.
    /// </summary>
    private int countShop, countBox, countCash;
    /// <summary>
    /// Entry counts of the matching data lists; the fill loops walk this many grid children, so
    /// each grid needs at least this many children or GetChild throws.
    /// </summary>
    private int countShopRealNeed, countBoxRealNeed, countCashRealNeeds;
    /// <summary>
    /// Set after a list is filled the first time; later openings only replay the item animations
    /// instead of binding data again.
    /// </summary>
    private bool isRepositionShop, isRepositionBox, isRepositionCash;
    private UITexture[] myCatSteps;
    public Texture catStepTexture;
    /// <summary>
    /// Static, so it survives scene loads; isCheckEnegryNow runs the thirty-day expiry check only
    /// while it is still false, and purchseEnegry_2 sets it.
    /// </summary>
    public static bool isEnegryForEver = false;
    /// <summary>
    /// Makes canShowOtherFirstCash run its loop once per component.
    /// </summary>
    private bool isFirstYet = false;
    private bool isfirstCashState = false;
    private bool isShowEvery = false;
    /// <summary>
    /// Toolbar spacing set in setButtonPos: first offset, step between buttons, and the shared
    /// height.
    /// </summary>
    private float posDel_0, posDel, height;

    //--------for small level circle order
    public UIButton smallLevel;
    public GameObject allLevel;
    public Transform levelButtonPar;
    public iTween.EaseType mItweeMethod = iTween.EaseType.spring;
    public UITweener.Method mTweenMethod = UITweener.Method.EaseOut;
    private UITable myTable;
    /// <summary>
    /// Tells showMyOwnCircleLevel whether the level buttons were already named;
    /// showTheNextBigLevelMap names them and sets it first.
    /// </summary>
    private bool isClick = false;
    /// <summary>
    /// Camera position and orthographic size captured before a panel or the level ring moves the
    /// camera, restored later by setPosOfCamera, cameraBackToOriginPos or backTheCameraState.
    /// </summary>
    private Vector3 lastCameraPos;
    private float lastCameraSize = 0f;
    /// <summary>
    /// Levels per big-map section; divides MaxLevel into curLevel and sets the slot count of the
    /// level ring.
    /// </summary>
    public int myMaxOwnLevelNum = 15;
    /// <summary>
    /// Radius handed to mGoDa.getMyAxisX and getMyAxisY; their results are multiplied by ten before
    /// the buttons move.
    /// </summary>
    public int myCircleRaduis = 9;

    public UIButton[] bigLevelMap;
    public GameObject[] levelLock;
    /// <summary>
    /// Added to a section's LevelPos to place the hero marker 90 units above it.
    /// </summary>
    private Vector3 offsetOfHero = new Vector3(0, 90, 0);
    [HideInInspector]
    public Vector3 heroPos;
    /// <summary>
    /// Index of the big-map section reached, computed in showTheNextBigLevelMap from MaxLevel.
    /// </summary>
    private int curLevel;
    public static bool isFirstTimePlay = false;
    /// <summary>
    /// Shared by the map unlock pass and isShowBossLevelButton; openBossButtonAnimation saves
    /// whatever key this holds when it runs, half a second after being started.
    /// </summary>
    private string keyBossNow;
    private string keyPassBossNow;
    public static string string_NoWeeKTaskNow = "NOForEver_SevenTask", string_daysOfNumbersUseEnoughEnegryFromPurchse = "daysOfNumbersUseEnoughEnegryFromPurchse";
    public static string string_FirsInShop = "FirstClickInShop",string_BossKey = "BossLevelIs",string_BossKey_Pass = "BossLevelIsPassNow";
    public static string string_HadThrowTheGame = "HadThrowTheGame";
    public static string GIFTGIVETONEWPLAYER = "theGiftWhichGiveToNewPlayer";
    /// <summary>
    /// Static and reassigned with the max level appended in showTheNextBigLevelMap, so the check
    /// after that loop reads the last assigned value, which can come from an earlier scene load.
    /// </summary>
    public static string bigMapKey = "flyTheLockAwayFromTheBigMap";

    //------for go to game ui and scene
    public Camera mCamera;
    public GameObject throwTheGame;
    public GameObject goStartGameTab;
    public UILabel myLevel;
    public UILabel scoreTaskLabel;
    /// <summary>
    /// Task count from mCaSC.setTasks; getTaskSprite lays out one, two or three task icons, or the
    /// score or find-target display for zero.
    /// </summary>
    private int taskCount = 0;
    //----------
    public GameObject bosObjs;
    /// <summary>
    /// isGOStartState is true while the pre-game panel is open; isGoUIState while the energy panel
    /// opened from startGame is up. Both decide whether the cash and energy panels take and release
    /// a camera hold.
    /// </summary>
    private bool isGOStartState = false, isGoUIState = false;
    public UIButton bossButton;
    public GameObject myBossLock, lockAnimation;
    /// <summary>
    /// Scratch strings for the first-visit key and the level button name in
    /// showNextLevelStartTable.
    /// </summary>
    string name, mykey;
    public UISprite[] myTaskSprite = new UISprite[3];
    public UILabel[] myTaskTipsLabel = new UILabel[3];
    /// <summary>
    /// Three task icons plus index 3, the find-target display used when there are no counted tasks.
    /// </summary>
    public GameObject[] myTaskObjs = new GameObject[4];
    public UISprite[] myStarsSprite = new UISprite[3];
    public UISprite[] myStarsBackSprite = new UISprite[3];
    //-----------for every day
    public GameObject everyDayObjs;
    public Transform myGrid;
    public UILabel failLabe;
    private int myDays;
    /// <summary>
    /// Lets callTheEveryDayReward name the grid children only on the first opening.
    /// </summary>
    private bool isClickEveryDay = false;
    public UIButton[] myButtonAllOfUI;
    public GameObject[] buttonObjsNeedHide;

    //-----------for purchse
    private Vector3 timeNowBuy;
    private Vector3 timeNow;
    public GameObject enegryFive, enegryEnough;
    public UITexture enegryTimeBAckTexture;
    public UISprite enegryTimeSprite;

    //-------------for stars reward
    public UISprite myStarsReward, myGetRewards;
    public UIButton getStarsRewardButton;
    public UILabel numsCanGetStarsReard;
    private bool isStarsRewardState = false;
    private bool canNow = false;
    /// <summary>
    /// Cached first child of numsCanGetStarsReard, used as the reward badge.
    /// </summary>
    private GameObject mT;

    //-------other
    public UILabel labelSuccse;
    public GameObject getObjs;
    /// <summary>
    /// Set by setTheGigt so closeTips takes the gift path instead of the energy and reward path.
    /// </summary>
    private bool isNewPlayer = false;

    //---------------for sound ctrl
    public UIToggle  myMusic ,mySound;
    public TweenPosition playMusic , playsound, playAbout ,playMore;
    public bool isHasAboutGame = false;

    //-------used data
    private CalScore mCaSC = CalScore.GetInstance;
    private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
    private CSVDataInfo cavDataInfo = CSVDataInfo.GetInstance;
    private CSVDataInfo chinese = CSVDataInfo.GetInstance;


    /// <summary>
    /// Runs before Start: locks every UI button until canClick reopens them, loads the CSV data,
    /// hides the ring's close button, scales the UI and lowers the camera hold counter once.
    /// </summary>
    void Awake()
    {
        GlobeData_UI.isStarOutAll = false;

        ctrlTheButton(false);

        // Other scripts reach this controller through these two mGoDa fields.
        mGoDa.GloUICtrl = this.gameObject;
        mGoDa.UICtrl = this;
        cavDataInfo.inIt();
        mGoDa.clearMyDictionary();

        setTheSmallLevelState(false);
        setMyRoot();
        // Lowers CameraStopNums by one if it is positive; otherwise it stays at zero.
        resetCtrl();
        // The toolbar layout waits for the end of the frame before placing buttons.
        StartCoroutine(setButtonPos());
    }
    void Start()
    {
        showTheUIData();
        // Normal time speed, so the scaled WaitForSeconds delays used by the coroutines below
        // actually elapse.
        Time.timeScale = 1;
        showTheNextBigLevelMap();
        setDataOfPurchse();
        StartCoroutine(waitCanClickTheMap());
        // The infinite-energy expiry check runs before isEnegryEnough draws the energy labels.
        isCheckEnegryNow();
        isEnegryEnough();
        showTheNameOfButton();
        changeTheSoundAndMusic();
        StartCoroutine(setTheButtonState());
        connectSer = GetComponent<ConnectServer>();
        // Invoke looks these methods up by name, so renaming playAnimation or canClick stops the
        // calls without a compile error; the buttons unlock one second in.
        Invoke("playAnimation", 1f);
        StartCoroutine(playButtonAnimation());
        Invoke("canClick", 1.0f);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
            mGoDa.deleteKey("MaxLevel");
        }

    }
    //------playButtonAnimation-------
    private void canClick()
    {
        ctrlTheButton(true);
    }
    private void playAnimation()
    { }
    /// <summary>
    /// Waits one second, then starts one endless pulse loop per button clip, two seconds apart:
    /// with four clips they start at 1, 3, 5 and 7 seconds.
    /// </summary>
    IEnumerator playButtonAnimation()
    {
        yield return new WaitForSeconds(1f);

        int count = animationClipsOfButton.Length;
        for (int i = 0; i < count; i++)
        {
            StartCoroutine(playMyAnimation(animationClipsOfButton[i]));
            yield return new WaitForSeconds(2f);
        }
    }
    /// <summary>
    /// Plays one scale pulse through mGoDa.addAnimation and restarts itself every ten seconds; the
    /// loop ends only when the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator playMyAnimation(Transform mtran)
    {
        mGoDa.addAnimation(mtran, new Vector3(1f, 1f, 1f), 10f, 20f);
        yield return new WaitForSeconds(10f);

        StartCoroutine(playMyAnimation(mtran));
    }
    /// ----------------for first Button  
    /// 
    public void canShowTheTextureOfFirstCashTips()
    {
        // The first-cash texture is visible exactly while mGoDa.IsFirstCash is true.
        if (mGoDa.IsFirstCash)
        { textureOfFirstCash.SetActive(true); }
        else { textureOfFirstCash.SetActive(false); }
    }
    /// <summary>
    /// Tells each registered cash item to show its first-cash tip, once per component; an empty
    /// list still sets isFirstYet, so items registered later are not told.
    /// </summary>
    public void canShowOtherFirstCash()
    {
        if (!isFirstYet)
        {
            if (mGoDa.mySetCashDataLists.Count > 0)
            {
                for (int i = 0; i < mGoDa.mySetCashDataLists.Count; i++)
                {
                    mGoDa.mySetCashDataLists[i].canShowTheFirstCashTips();
                }
            }
            else { }
            isFirstYet = true;
        }
    }
    /// <summary>
    /// After 0.2 s opens the first-cash panel spinning in from -700 on z, takes a camera hold, and
    /// sets isfirstCashState, which closeTips reads to release the new-player hold with a delay.
    /// </summary>
    public IEnumerator showFirstCashTable()
    {
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(callOutObjs_Now(firstCashTips, 1f,0.3f, new Vector3(0, 0, -700f), new Vector3(0, 0, 360f), black_FirstCash));
        mGoDa.CameraStopNums++;
        isfirstCashState = true;
    }
    /// ----------------for first Purch  
    public void closeFirstCashTable() {
        // Clears the state before the close animation, releases the hold from showFirstCashTable
        // after 0.2 s, and clears mGoDa.IsOpenFirstCash.
        isfirstCashState = false;
        StartCoroutine(callOutObjs_Now(firstCashTips, 0f,0.3f, Vector3.zero,  new Vector3(0, 0, 720f), black_FirstCash));
        resetTheCtrlOfCamera();
        mGoDa.IsOpenFirstCash = false;
    }

    /// ---------------Main UI MAP Ctrl
    IEnumerator setButtonPos()
    {
        // Lays the toolbar out right to left from x = -65 in 95-unit steps: button 1 at -65,
        // button 2 at -160, button 3 at -255. With isShowEvery set, button 0 goes to -350, left of
        // button 3; otherwise button 0 is left alone. The loop stops one short of the array end,
        // so the last entry keeps its position.
        posDel_0 = 65f;
        posDel = 95f;
        height = 32f;
        yield return new WaitForEndOfFrame();
        int count = buttonsObjs.Length;
        for(int i = 0; i < count-1; i++)
        {
            if (buttonsObjs[i] != null)
            {
                if (isShowEvery)
                {
                    if (i == 0)
                    {
                        buttonsObjs[i].localPosition = new Vector3(-posDel_0 - posDel * 3, height, 0f);
                    }
                    else
                    {
                        buttonsObjs[i].localPosition = new Vector3(-posDel_0 - posDel * (i - 1), height, 0f);
                    }
                }
                else if (i< count && i>0)
                {
                    buttonsObjs[i].localPosition = new Vector3(-posDel_0 - posDel * (i-1), height, 0f);
                }
            }
        }
        yield return null;
    }
    void showEveryDayInTheFontOfStart()
    {
        StartCoroutine(callEveryDayNow());
    }
    /// <summary>
    /// Opens the daily reward only with a network route and when both the guide's sign check and
    /// MenuUICtrl.isShowEveryDay allow it; the flag is cleared afterwards, so this automatic
    /// opening happens once.
    /// </summary>
    IEnumerator callEveryDayNow()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        { yield return null; }
        else if (GuidetNoviceMap.gNM.judgeIsOpenSign() && MenuUICtrl.isShowEveryDay)
        {
            // The other map buttons lose their colliders until the simulated click has had 0.28 s
            // to run.
            canClickTheOtherMapButton(false);
            yield return new WaitForEndOfFrame();
            buttonsObjs[0].GetComponent<OnClickSetTargetPos>().OnClick();//here is for callOutEverydayRewardButton
            yield return new WaitForSeconds(0.28f);
            MenuUICtrl.isShowEveryDay = false;
            canClickTheOtherMapButton(true);
        }
        else { yield return null; }
    }
    //---trigger the button event
    public void callSevenDayTaskButton()
    {
    }
    //---------------取消购物引导的符号
    IEnumerator flyToTheOrigin()
    {
        // Saves the camera state, jumps button 3 to the guide marker, then tweens it back over 0.7
        // s.
        lastCameraPos = mCamera.transform.localPosition;
        lastCameraSize = mCamera.orthographicSize;
        // Read before the jump; the tween's destination is this local position.
        Vector3 mStarButtonPos = buttonsObjs[3].localPosition;
        
        buttonsObjs[3].gameObject.SetActive(true);
        buttonsObjs[3].position = GuidetNoviceMap.gNM.guidetG.transform.position; 
        yield return new WaitForEndOfFrame();//must be wait here!!!!!
        yield return new WaitForEndOfFrame();//must be wait here!!!!!      
        iTween.MoveTo(buttonsObjs[3].gameObject, iTween.Hash("position", mStarButtonPos, "time",0.7f, "islocal",true));
    }
    /// ---------------------UI FORM CTRL HERE///////
    public void addAllData()
    {
        mGoDa.changeIntData(KeyType.MONEY, 1000);
        showTheUIData();
    }

    /// <summary>
    /// Opens (scale exactly 1) or closes (any other scale) a panel with mGoDa's spin animation.
    /// Opening activates the object first. Closing waits one frame, starts the animation and
    /// deactivates the object halfway through, so with time 0.3 the panel disappears about 0.15 s
    /// after the animation starts.
    /// </summary>
    IEnumerator callOutObjs_Now(GameObject obj, float scale, float time, Vector3 rotationFrom, Vector3 rotationTo, UISprite mSprite)
    {
        if (scale == 1f)
        {
            obj.SetActive(true);
        }
        else { yield return null; }
        StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj, scale, time, rotationFrom, rotationTo, mSprite));
        yield return new WaitForSeconds(time * 0.5f);
        if (scale == 1f)
        {
            yield return null;
        }
        else { obj.SetActive(false); }
    }
    /// <summary>
    /// Same open and close sequence without a rotation, through the shorter callMyTabelOnTheOrigin
    /// overload.
    /// </summary>
    IEnumerator callOutObjs_Now(GameObject obj, float scale, float time, UISprite mSprite)
    {
        if (scale == 1f)
        {
            obj.SetActive(true);
        }
        else { yield return null; }
        StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj, scale, time, mSprite));
        yield return new WaitForSeconds(time * 0.5f);
        if (scale == 1f)
        {
            yield return null;
        }
        else { obj.SetActive(false); }
    }
    /// <summary>
    /// Same sequence, through mGoDa's cash-panel animation.
    /// </summary>
    IEnumerator callOutObjs_Now_CashObjOnly(GameObject obj, float scale, float time, UISprite mSprite)
    {
        if (scale == 1f)
        {
            obj.SetActive(true);
        }
        else { yield return null; }
        StartCoroutine(mGoDa.callMyTabelOnTheOrigin_Cash(obj, scale, time, mSprite));
        yield return new WaitForSeconds(time * 0.5f);
        if (scale == 1f)
        {
            yield return null;
        }
        else { obj.SetActive(false); }
    }
    //--------------------for name about button
    public void showTheNameOfButton()
    {
        // Captions come from the localized text table; entries 21 and 66 must exist.
        nameOfNextLevel_0.text = chinese.TextInfosLanguage[21];
        nameOfNextLevel_1.text = chinese.TextInfosLanguage[66];

    }
    /// <summary>
    /// Redraws money, energy and star totals from mGoDa. The second energy label shows current over
    /// default, such as 3/5, and the energy timer display is refreshed last.
    /// </summary>
    public void showTheUIData()
    {
        myAllMoney.text = mGoDa.pullIntData(KeyType.MONEY).ToString();
        myAllMoney_2.text = mGoDa.pullIntData(KeyType.MONEY).ToString();

        myAllEnegry.text = mGoDa.pullIntData(KeyType.ENERGY).ToString();
        myAllEnegry_2.text = mGoDa.pullIntData(KeyType.ENERGY).ToString()+"/"+ mGoDa.getDefualtData(KeyType.ENERGY);

        myAllStar.text = mGoDa.getAllTheStars().ToString();
        isEnegryEnough();
    }
    //********************back to the main menu
    public void backToUpLevel()
    {
        // Loads the start menu scene through the StartLoading instance.
        StartLoading.sl.load("StartMenu");
    }
    //***************************PurchseForm  Begin
    void setDataOfPurchse()
    {
        //---count items num
        countShop = itemsListShopGrid.childCount;
        // Counts each grid's children and data entries and has mGoDa name the children; item data
        // is bound only when each list first opens.
        countBox = itemsListBoxGrid.childCount;
        countCash = itemsListCashGrid.childCount;
        //getTheItemNumnow
        countShopRealNeed = mGoDa.DataOfShop.Count;
        countBoxRealNeed = mGoDa.DataOfBox.Count;
        countCashRealNeeds = mGoDa.DataOfCash.Count;
        //set the grid to instantiate objects
        shopGrid = itemsListShopGrid.GetComponent<UITable>();
        boxGrid = itemsListBoxGrid.GetComponent<UITable>();
        cashGrid = itemsListCashGrid.GetComponent<UITable>();
        mGoDa.changeTheItemsName(countShop, itemsListShopGrid, countShopRealNeed);
        mGoDa.changeTheItemsName(countBox, itemsListBoxGrid, countBoxRealNeed);
        mGoDa.changeTheItemsName(countCash, itemsListCashGrid, countCashRealNeeds);
    }
    /// <summary>
    /// Asks each registered shop item to reset its number and price display.
    /// </summary>
    public void cancleTheGuideOfShopPurchse()
    {
        if (mGoDa.mySetShopDataLists.Count > 0)
        {
            for (int i = 0; i < mGoDa.mySetShopDataLists.Count; i++)
            {
                mGoDa.mySetShopDataLists[i].resetTheShopNumPriceShow();
            }
        }
    }
    ///--------------show DataForShopList
    public void setDataOfTheShopList()
    {
        // Opens the shop tab from the map: stops the guide, shows the shop page and takes a camera
        // hold that closeTheShopAllObjs releases. The first call binds the items; later calls only
        // replay their animations.
        GuidetNoviceMap.gNM.breakOut();
        shopSlectSprite.SetActive(true);
        boxSlectSprite.SetActive(false);
        shopAllObjs.SetActive(true);
        shopObjs.SetActive(true);
        boxObjs.SetActive(false);
        setTheWhitetipPos();
        mGoDa.CameraStopNums++;
        if (!isRepositionShop)
        {
            setDataOfTheShopLists();
            isRepositionShop = true;
        }
        else
        {           
            for(int i=0;i< mGoDa.myAnimationShop.Count; i++)
            {
                mGoDa.myAnimationShop[i].CreatNewAnimation();
            }
            return;
        }
    }
    /// <summary>
    /// Switches to the shop tab inside the already open panel: no camera hold, no data binding,
    /// only the highlight, pages and animations.
    /// </summary>
    public void setDataOfTheShopList_InShopLayer()
    {
        shopSlectSprite.SetActive(true);
        boxSlectSprite.SetActive(false);
        shopObjs.SetActive(true);
        boxObjs.SetActive(false);
        setTheWhitetipPos();
        for (int i = 0; i < mGoDa.myAnimationShop.Count; i++)
        {
            mGoDa.myAnimationShop[i].CreatNewAnimation();
        }
    }
    /// <summary>
    /// Opens the not-enough-money prompt with a 0.1 s animation.
    /// </summary>
    public void callThePurchseMoneyObjs()
    {
        StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs, 1f, 0.1f, black_TipsNotEnoughMoney));
    }
    /// <summary>
    /// Takes the player from that prompt straight to the cash panel.
    /// </summary>
    public void showTheCashObjsForGetMoney()
    {
        setDataOfTheCashList();
    }
    public void closeTheNotEnoughMoneyObjs()
    {
        StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs, 0f, 0.1f, black_TipsNotEnoughMoney));
    }
    ///--------------show DataForCashList
    public void setDataOfTheCashList()
    {
        // Opens the cash panel. A camera hold is taken only when neither the pre-game panel nor
        // the startGame energy panel is active. This matches closeTheCashObjs, which skips the
        // release in the pre-game case, and setPosOfCamera, which skips it in the energy case.
        GuidetNoviceMap.gNM.breakOut();
        StartCoroutine(callOutObjs_Now_CashObjOnly(cashObjs, 1f,0.3f, black_Cash));
        if (!isGoUIState)
        {
            if (!isGOStartState)
            {
                mGoDa.CameraStopNums++;
            }
            else { }
        }
        else { }

        if (!isRepositionCash)
        {
            setDataOfTheCashLists();
            isRepositionCash = true;
        }
        else
        {
            for (int i = 0; i < mGoDa.myAnimationCash.Count; i++)
            {
                mGoDa.myAnimationCash[i].CreatNewAnimation();
            }
            return;
        }
    }
    /// --------------------SetBox 
    public void setDataOfTheBoxList()
    {
        // Opens the box tab from the map with a camera hold, binding items on the first call and
        // replaying animations afterwards.
        shopSlectSprite.SetActive(false);
        boxSlectSprite.SetActive(true);
        shopAllObjs.SetActive(true);
        boxObjs.SetActive(true);
        shopObjs.SetActive(false);
        setTheWhitetipPos();
        mGoDa.CameraStopNums++;
        if (!isRepositionBox)
        {
            setDataOfTheBoxLists();
            isRepositionBox = true;
        }
        else
        {           
            for (int i = 0; i < mGoDa.myAnimationBox.Count; i++)
            {
                mGoDa.myAnimationBox[i].CreatNewAnimation();
            }
            return;
        }
    }
    /// <summary>
    /// Box tab switch inside the open shop: the same as setDataOfTheBoxList without the camera
    /// hold.
    /// </summary>
    public void setDataOfTheBoxList_2()
    {
        shopSlectSprite.SetActive(false);
        boxSlectSprite.SetActive(true);
        shopAllObjs.SetActive(true);
        boxObjs.SetActive(true);
        shopObjs.SetActive(false);
        setTheWhitetipPos();
        if (!isRepositionBox)
        {
            setDataOfTheBoxLists();
            isRepositionBox = true;
        }
        else
        {         
            for (int i = 0; i < mGoDa.myAnimationBox.Count; i++)
            {
                mGoDa.myAnimationBox[i].CreatNewAnimation();
            }
            return;
        }
    }
    /// <summary>
    /// Moves the tab highlight to x 100 under the shop button while the shop page is active,
    /// otherwise to x -100 under the box button.
    /// </summary>
    void setTheWhitetipPos()
    {
        whiteTipOfButton.localPosition = shopObjs.activeSelf ? new Vector3(100f, -120f, 0f) : new Vector3(-100f, -120f, 0f);
    }
    //setItemData
    void setDataOfTheShopLists()
    {
        // Binds the first countShopRealNeed grid children to the shop data, giving each item the
        // whole list.
        SetTheShopDataInItems[] myShopItems = new SetTheShopDataInItems[countShopRealNeed];
        for (int i = 0; i < countShopRealNeed; i++)
        {
            myShopItems[i] = itemsListShopGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
            myShopItems[i].setItemsData(mGoDa.DataOfShop);
        }
    }
    /// <summary>
    /// Same binding for the cash grid and the cash data.
    /// </summary>
    void setDataOfTheCashLists()
    {
        SetTheShopDataInItems[] myShopItems = new SetTheShopDataInItems[countCashRealNeeds];

        for (int i = 0; i < countCashRealNeeds; i++)
        {
            myShopItems[i] = itemsListCashGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
            myShopItems[i].setItemsData(mGoDa.DataOfCash);
        }
    }
    /// <summary>
    /// Same binding for the box grid and the box data.
    /// </summary>
    void setDataOfTheBoxLists()
    {
        SetTheShopDataInItems[] myShopItems = new SetTheShopDataInItems[countBoxRealNeed];

        for (int i = 0; i < countBoxRealNeed; i++)
        {
            myShopItems[i] = itemsListBoxGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
            myShopItems[i].setItemsData(mGoDa.DataOfBox);
        }
    }
    /// <summary>
    /// Closes the cash panel; outside the pre-game panel it also restores the camera and releases
    /// the hold taken on opening.
    /// </summary>
    public void closeTheCashObjs()
    {
        StartCoroutine(callOutObjs_Now_CashObjOnly(cashObjs, 0f,0.3f, black_Cash));
        if (!isGOStartState)
        {
            setPosOfCamera();
        }
        else { }
    }
    /// <summary>
    /// From the pre-game flow, closes the cash panel only once the money covers energy item 1's
    /// price; otherwise the panel stays open.
    /// </summary>
    public void closeMyCashObjs()
    {
        if (isGOStartState)
        {
            if (mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[1].price)
            {
                StartCoroutine(callOutObjs_Now_CashObjOnly(cashObjs, 0f, 0.3f, black_Cash));
            }
            else { return; }
        }
        else { return; }
    }
    /// <summary>
    /// Hides the shop and resets both pages and highlights to the shop-tab default for the next
    /// opening.
    /// </summary>
    public void closeTheShopAllObjs()
    {
        shopAllObjs.SetActive(false);
        boxObjs.SetActive(true);
        shopObjs.SetActive(true);
        shopSlectSprite.SetActive(true);
        boxSlectSprite.SetActive(false);
        // Releases the camera stop that setDataOfTheShopList or setDataOfTheBoxList counted.
        resetTheCtrlOfCamera();
    }
    /// <summary>
    /// Captures the camera so setPosOfCamera can return to it.
    /// </summary>
    public void getPosOfCamera()
    {
        lastCameraPos = mCamera.transform.localPosition;
        lastCameraSize = mCamera.orthographicSize;
    }
    /// <summary>
    /// Unless the energy panel came from startGame, restores the captured camera position and size
    /// and releases one hold after 0.2 s.
    /// </summary>
    public void setPosOfCamera()
    {
        if (!isGoUIState)
        {
            mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize, 100f);
            mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos, 2);
            resetTheCtrlOfCamera();
        }
        else { }
    }
    /////-----------------enegry Tool
    public void purchseMyEnegry()
    {
        // Opens the energy panel from the map: takes a camera hold, saves the camera for
        // setPosOfCamera, and fills the prices.
        GuidetNoviceMap.gNM.breakOut();
        StartCoroutine(callOutObjs_Now(enegryObjs, 1f, 0.3f,  new Vector3(0f, 0f, 300f), Vector3.zero, black_Enegry));
        mGoDa.CameraStopNums++;
        getPosOfCamera();
        showEnegryPriceInformation();
    }
    /// <summary>
    /// Opens the same panel from startGame without a hold; isGoUIState tells setPosOfCamera and
    /// setDataOfTheCashList not to count one.
    /// </summary>
    void purchseMyEnegry_OtherMethod()
    {
        isGoUIState = true;
        StartCoroutine(callOutObjs_Now(enegryObjs, 1f,0.3f, new Vector3(0f, 0f, 300f), Vector3.zero, black_Enegry));
        showEnegryPriceInformation();
    }
    /// <summary>
    /// setPosOfCamera runs while isGoUIState is still set, so the startGame path closes without
    /// releasing a hold it never took; the flag is cleared last.
    /// </summary>
    public void closeTheEnegryObjs()
    {
        StartCoroutine(callOutObjs_Now(enegryObjs, 0f,0.3f, Vector3.zero, new Vector3(0f, 0f, 300f), black_Enegry));
        setPosOfCamera();
        isGoUIState = false;
    }
    //-------------for camera state now
    public void resetTheCtrlOfCamera()
    {
        // Releases one camera hold after 0.2 s, through Invoke by method name.
        Invoke("resetCtrl", 0.2f);
    }
    /// <summary>
    /// Lowers CameraStopNums by one but never below zero, so a release with no matching hold is
    /// absorbed.
    /// </summary>
    void resetCtrl()
    {
        if (mGoDa.CameraStopNums > 0)
        {
            mGoDa.CameraStopNums--;
        }
        else { mGoDa.CameraStopNums = 0; }
    }

    ///-------------------------for map form
    void setTheCircleRaduis()
    {
        // Scales the level ring by screen width relative to 534 pixels; a 1068-pixel-wide screen
        // doubles it.
        levelButtonPar.localScale = levelButtonPar.localScale * (Screen.width / 534f);
    }

    /// <summary>
    /// Spawns the input-blocking cover as a child of this UI and shows it while the map state is
    /// built.
    /// </summary>
    void setTheCover()
    {
        cover_OnAllUINotClick = Instantiate(cover_OnAllUINotClick) as Transform;
        cover_OnAllUINotClick.parent = this.transform;
        cover_OnAllUINotClick.localPosition = Vector3.zero;
        cover_OnAllUINotClick.localScale = Vector3.one;
        showCoverOnAllForNoClick(true);
    }
    void showCoverOnAllForNoClick(bool isShow)
    {
        if (cover_OnAllUINotClick != null)
        {
            cover_OnAllUINotClick.gameObject.SetActive(isShow);
        }
        else { return; }
    }
    /// <summary>
    /// Builds the map's unlock state from the saved max level. curLevel is MaxLevel divided by
    /// myMaxOwnLevelNum in integer arithmetic, so with 15 per section MaxLevel 32 gives section 2.
    /// Sections below curLevel unlock with their path texture; section curLevel unlocks only after
    /// the previous boss pass key exists, and at exact multiples of 15 its lock flies away the
    /// first time. Then the camera follows the saved hero position, and first arrivals or the last
    /// level trigger extra animations.
    /// </summary>
    void showTheNextBigLevelMap()
    {
        setTheCover();
        // Each path child must be named with its index, 0 to count-1; int.Parse and the array slot
        // depend on that.
        int countNow = levelBack_CatStepOfMap.childCount;
        myCatSteps = new UITexture[countNow];
        for (int i = 0; i < countNow; i++)
        {
            int c = int.Parse(levelBack_CatStepOfMap.GetChild(i).name);
            myCatSteps[c] = levelBack_CatStepOfMap.GetChild(i).GetComponent<UITexture>();
        }

        mGoDa.changeTheItemsName(1, levelButtonPar, myMaxOwnLevelNum);//give the name of the level
        isClick = true;
        // Reloads MaxLevel from storage so everything below works from the saved progress.
        mCaSC.MaxLevel = mGoDa.getInt("MaxLevel", 0);
        if (!mGoDa.hasKey(GuidetNoviceMap.key_level_15) && mCaSC.MaxLevel == GuidetNoviceMap.levelShop)
        {
            shopButtonObjs.SetActive(true);
            GuidetNoviceMap.gNM.leadShop();
        }
        shopButtonObjs.SetActive(true);
        curLevel = Mathf.RoundToInt(mCaSC.MaxLevel / myMaxOwnLevelNum);
        // Pass key of the boss closing the previous section: section 2 checks the key ending in 1.
        keyPassBossNow = string_BossKey_Pass + (curLevel-1);

        // With no finished section only the first big-map button is enabled and unlocked.
        if (curLevel < 1)
        {
            bigLevelMap[0].collider.enabled = true; bigLevelMap[0].SetState(UIButtonColor.State.Normal, true);
            levelLock[0].SetActive(false);
        }
        else
        {
            for (int i = 0; i <= curLevel; i++)
            {   
                // Earlier sections: enable the button, hide its lock, and draw the path into it
                // from the one before.
                if (i < curLevel)
                {
                    bigLevelMap[i].collider.enabled = true; bigLevelMap[i].SetState(UIButtonColor.State.Normal, true);
                    levelLock[i].SetActive(false);
                    if (i > 0)
                    { myCatSteps[i - 1].mainTexture = catStepTexture; }
                }
                else if (mCaSC.MaxLevel <= CalControl.maxLevel)
                {
                    // Current section, reached only while MaxLevel has not passed
                    // CalControl.maxLevel; beyond that the method returns and the cover stays up.
                    // With the previous boss unbeaten, at an exact multiple of 15 and no boss key
                    // yet, the previous section's map button is clicked after 0.2 s to offer the
                    // boss.
                    if (!mGoDa.hasKey(keyPassBossNow))
                    {
                        //---------if  hase it then no nissing
                        keyBossNow = string_BossKey + (curLevel - 1);
                        if (!mGoDa.hasKey(keyBossNow) && mCaSC.MaxLevel % 15 == 0)
                        {
                            //---------------heer add the lock animation
                            StartCoroutine(waitForShowTheBossLevel());
                        }
                    }
                    else
                    {
                        // Previous boss beaten at an exact multiple of 15 below the last level,
                        // e.g. MaxLevel 30 with curLevel 2: the button is enabled and the lock
                        // animation runs once, keyed by the max level.
                        if (mCaSC.MaxLevel % 15 == 0)
                        {
                            if (mCaSC.MaxLevel < CalControl.maxLevel)
                            {
                                bigLevelMap[i].collider.enabled = true; bigLevelMap[i].SetState(UIButtonColor.State.Normal, true);
                                bigMapKey = "flyTheLockAwayFromTheBigMap" + mCaSC.MaxLevel;
                                if (!mGoDa.hasKey(bigMapKey))
                                {
                                    StartCoroutine(flyTheLockAwayFromTheBigMap(levelLock[curLevel].transform));
                                }
                                else
                                {
                                    levelLock[i].SetActive(false);
                                    if (i > 0)
                                    { myCatSteps[i - 1].mainTexture = catStepTexture; }
                                }
                            }
                        }
                        else
                        {
                            // Not at a section boundary: unlock the button and hide the lock
                            // straight away.
                            if (mCaSC.MaxLevel <= CalControl.maxLevel)
                            {
                                bigLevelMap[i].collider.enabled = true; bigLevelMap[i].SetState(UIButtonColor.State.Normal, true);
                            }
                            
                            levelLock[i].SetActive(false);
                            if (i > 0)
                            { myCatSteps[i - 1].mainTexture = catStepTexture; }
                        }
                    }
                }
                else { return; }
            }
        }
        // Drops the input block once the unlock pass finishes; the early returns above skip this.
        showCoverOnAllForNoClick(false);
        //-------------------for this auto position of camera when the level is over MaxCutNum
        if (mCaSC.MaxLevel <= CalControl.maxLevel)
        {
            // Uses the saved hero position, or the section's position plus the 90-unit offset when
            // none is saved.
            heroPos = mGoDa.getVector3("HEROLastPos", mGoDa.LevelPos[curLevel] + offsetOfHero); //for different big level savepos 
            mGoDa.myCameraCtrl.targetFollow.localPosition = heroPos;
            mGoDa.myCameraCtrl.followMyTarget();

            //--------------use for when reach the max cut level 
            if (!mGoDa.hasKey(keyPassBossNow))
            {

            }
            else
            {
                // A new section reached by beating its boss: block input and move the camera to
                // the hero one second later, unless that section's lock already flew away.
                if (mCaSC.MaxLevel % 15 == 0)
                {
                    if (!mGoDa.hasKey(bigMapKey))
                    {
                        if (mCaSC.MaxLevel < CalControl.maxLevel)
                        {
                            showCoverOnAllForNoClick(true);
                            Invoke("sendHeroPosition", 1f);
                        }
                        else {/* do noting from there */}
                    }
                    else {/* do noting from there */}

                    //-------------for Show the tab of the Throw Game 
                    if (!mGoDa.hasKey(string_HadThrowTheGame))
                    {
                        // On the very last level the end-of-game tab appears once, remembered by
                        // key.
                        if (mCaSC.MaxLevel == CalControl.maxLevel)
                        {
                            StartCoroutine(showTheTabOfThrowGame());
                        }
                        else { /* do noting from there */}
                    }
                    else { /* do noting from there */ }
                }
                else { /* do noting from there */ }
            }
        }
        else { return; }
    }
    /// <summary>
    /// Simulates a click on the previous section's map button after 0.2 s; the calling branch runs
    /// only with curLevel of at least 1.
    /// </summary>
    IEnumerator waitForShowTheBossLevel()
    {
        yield return new WaitForSeconds(0.2f);
        EventDelegate.Execute(mGoDa.myMapButton[curLevel-1].GetComponent<UIButton>().onClick);

    }
    /// <summary>
    /// Flies each lock piece sideways, alternating +300 and -300 on x, and fades it out. Piece i
    /// moves over 0.5·√i + 0.5 s and fades over 0.6·√i + 0.6 s, so piece 0 takes 0.5 s and piece 4
    /// takes 1.5 s. One frame separates the pieces; afterwards the section's path texture is drawn
    /// and the key is saved so this runs once.
    /// </summary>
    IEnumerator flyTheLockAwayFromTheBigMap(Transform objsPar)
    {
        yield return new WaitForSeconds(0.5f);
        int count = objsPar.childCount;
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForEndOfFrame();
            TweenPosition.Begin(objsPar.GetChild(i).gameObject, 0.5f * Mathf.Sqrt(i) + 0.5f, objsPar.GetChild(i).localPosition + new Vector3(Mathf.Pow(-1, i)*300f, 0, 0));
            TweenAlpha.Begin(objsPar.GetChild(i).gameObject, 0.6f * Mathf.Sqrt(i) + 0.6f, 0);
        }
        yield return new WaitForSeconds(0.5f);
        myCatSteps[curLevel - 1].mainTexture = catStepTexture;
        mGoDa.setString(bigMapKey, bigMapKey);
    }
    /// <summary>
    /// Blocks the other map buttons for the scene's first half second.
    /// </summary>
    IEnumerator waitCanClickTheMap()
    {
        canClickTheOtherMapButton(false);
        yield return new WaitForSeconds(0.5f);
        canClickTheOtherMapButton(true);
    }
    /// <summary>
    /// On a first arrival at a multiple-of-15 max level, clicks the section's map button, then
    /// after 0.3 s the level button named after MaxLevel, which must exist under levelButtonPar,
    /// and saves the visit key. The cover is hidden either way.
    /// </summary>
    IEnumerator showNextLevelStartTable()
    {
        yield return new WaitForSeconds(1f);
        if (mCaSC.MaxLevel % 15 == 0)
        {
            mykey = "FirstToThisBigMap" + mCaSC.MaxLevel.ToString();
            if (!mGoDa.hasKey(mykey))
            {
                //-----------------for big level to show circle map
                EventDelegate.Execute(mGoDa.myMapButton[curLevel].GetComponent<UIButton>().onClick);
                yield return new WaitForSeconds(0.3f);
                name = mCaSC.MaxLevel.ToString();
                EventDelegate.Execute(levelButtonPar.FindChild(name).GetComponent<UIButton>().onClick);
                //--------------for all level to save pos
                mGoDa.setString(mykey, mCaSC.MaxLevel.ToString());
            }
            else { }
        }
        else { }
        showCoverOnAllForNoClick(false);
        yield return null;
    }
    /// <summary>
    /// Opens the ring of level buttons around the current section: locks the UI and the other map
    /// buttons, saves the camera for cameraBackToOriginPos, disables the section's own button and
    /// fades in the close button.
    /// </summary>
    public void showMyOwnCircleLevel()
    {
        canNotClickTheButton();
        canClickTheOtherMapButton(false);

        lastCameraPos = mCamera.transform.localPosition;
        lastCameraSize = mCamera.orthographicSize;

        bigLevelMap[mGoDa.CurrentMap].collider.enabled = false; bigLevelMap[mGoDa.CurrentMap].SetState(UIButtonColor.State.Normal, true);
        levelButtonPar.localPosition = mGoDa.LevelPos[mGoDa.CurrentMap];

        smallLevel.enabled = false;
        mTweenMethod = UITweener.Method.EaseOut;
        TweenAlpha.Begin(smallLevel.gameObject, 1f, 1f);

        if (!isClick)
        {
            mGoDa.changeTheItemsName(1, levelButtonPar, myMaxOwnLevelNum);//give the name of the level
            changeTheLevelNames();
            isClick = true;
        }
        else
        {
            changeTheLevelNames();
        }
    }
    /// <summary>
    /// Toggles the other map buttons by shrinking their size to zero or restoring the saved bounds;
    /// the current map's button is skipped and keeps its size.
    /// </summary>
    void canClickTheOtherMapButton(bool isShow)
    {
        for (int i = 0; i < mGoDa.myMapButton.Count; i++)
        {
            if (i != mGoDa.CurrentMap)
            {
                if (!isShow)
                {
                    mGoDa.myMapButton[i].size = Vector3.zero;
                }
                else
                {
                    mGoDa.myMapButton[i].size = mGoDa.myMapColliderBounds[i];
                }
            }
        }
    }
    /// <summary>
    /// Closes the ring: pulls each level button to the centre over 0.4 s while shrinking it over
    /// 0.2 s, restores the other map buttons, and starts the camera return 0.2 s later.
    /// </summary>
    public void falseTheLevel()
    {
        //---------万一在引导的时候突然开小地图的话！
        GuidetNoviceMap.gNM.breakOut();

        //--------------从中心收拢
        int chilCount = levelButtonPar.childCount;

        for (int i = 0; i < chilCount; i++)
        {
            iTween.MoveTo(levelButtonPar.GetChild(i).gameObject, iTween.Hash("position", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", mItweeMethod, "delay", 0f));
            iTween.ScaleTo(levelButtonPar.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", mItweeMethod, "delay", 0f));
        }

        canClickTheOtherMapButton(true);
        Invoke("cameraBackToOriginPos", 0.2f);
    }
    /// <summary>
    /// Fades the close button in or out over 0.8 s and enables it to match.
    /// </summary>
    void setTheSmallLevelState(bool istrue)
    {
        mTweenMethod = UITweener.Method.EaseOut;
        TweenAlpha.Begin(smallLevel.gameObject, 0.8f, istrue ? 1f : 0f);
        smallLevel.enabled = istrue;

        smallLevel.SetState(istrue ? UIButtonColor.State.Normal : UIButtonColor.State.Normal, istrue);
    }
    /// <summary>
    /// Moves the camera back to the position and size saved when the ring opened, then finishes the
    /// cleanup.
    /// </summary>
    void cameraBackToOriginPos()
    {
        mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos, 5f);
        mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize, 20f);
        StartCoroutine(resetTheOrigin());
    }
    /// <summary>
    /// Hides the ring a frame later, re-enables the section button, and releases the hold from
    /// setTheLevelCirleShadow directly rather than with a delay; with the ring hidden, isSetBossPos
    /// hides the boss button too.
    /// </summary>
    IEnumerator resetTheOrigin()
    {
        yield return new WaitForEndOfFrame();
        levelButtonPar.gameObject.SetActive(false);
        setTheSmallLevelState(false);
        yield return new WaitForEndOfFrame();
        bigLevelMap[mGoDa.CurrentMap].collider.enabled = true; bigLevelMap[mGoDa.CurrentMap].SetState(UIButtonColor.State.Normal, true);
        resetCtrl();
        canClickTheButton();
        mGoDa.myCameraCtrl.targetFollow.gameObject.SetActive(true);
        isSetBossPos();
    }
    /// <summary>
    /// Saves the hero marker at the current section, moves the follow target and camera there, and
    /// starts the ring layout by name.
    /// </summary>
    void changeTheLevelNames()
    {
        mGoDa.setVector3("HEROLastPos", mGoDa.LevelPos[mGoDa.CurrentMap] + offsetOfHero);
        iTween.MoveTo(mGoDa.myCameraCtrl.targetFollow.gameObject, mGoDa.LevelPos[mGoDa.CurrentMap] + offsetOfHero, 1f);
        iTween.MoveTo(mGoDa.myCameraCtrl.gameObject, mGoDa.LevelPos[mGoDa.CurrentMap], 0.5f);
        StartCoroutine("setTheLevelCirleShadow");
    }
    /// <summary>
    /// Takes a camera hold, hides the follow target, names each level button by index and sends it
    /// to its slot. Slot offsets start at -count/2, so with 15 buttons indices 0 to 14 map to -7 to
    /// 7 around the ring, scaled by ten with y mirrored. Each button grows from zero to full size
    /// after 0.2 s, and the close button becomes clickable after 0.5 s.
    /// </summary>
    IEnumerator setTheLevelCirleShadow()
    {
        mGoDa.CameraStopNums++;
        mGoDa.myCameraCtrl.targetFollow.gameObject.SetActive(false);
        levelButtonPar.gameObject.SetActive(true);
        int count = levelButtonPar.childCount;
        for (int i = 0; i < count; i++)
        {
            levelButtonPar.GetChild(i).name = i.ToString();
            levelButtonPar.GetChild(i).GetComponent<GoToLevel>().changeMyLevelNames();
            if (i < count / 2)
            {
                iTween.MoveTo(levelButtonPar.GetChild(i).gameObject, iTween.Hash("position", 10f * new Vector3(mGoDa.getMyAxisX(myMaxOwnLevelNum, i - count / 2, myCircleRaduis), -mGoDa.getMyAxisY(myMaxOwnLevelNum, i - count / 2, myCircleRaduis), 0), "time", 0.5f, "islocal", true, "easetype", mItweeMethod, "delay", 0.1f));
            }
            else
            {
                iTween.MoveTo(levelButtonPar.GetChild(i).gameObject, iTween.Hash("position", 10f * new Vector3(mGoDa.getMyAxisX(myMaxOwnLevelNum, i - count / 2, myCircleRaduis), -mGoDa.getMyAxisY(myMaxOwnLevelNum, i - count / 2, myCircleRaduis), 0), "time", 0.5f, "islocal", true, "easetype", mItweeMethod, "delay", 0.1f));
            }
            //---------------scale 
            iTween.ScaleFrom(levelButtonPar.GetChild(i).gameObject, iTween.Hash("scale", Vector3.zero, "time", 0f, "islocal", true, "easetype", mItweeMethod));
            iTween.ScaleTo(levelButtonPar.GetChild(i).gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "islocal", true, "easetype", mItweeMethod, "delay", 0.2f));
        }
        mGoDa.myCameraCtrl.focusToMyTarget(30f);
        callBoosOutOrNot();
        yield return new WaitForSeconds(0.5f);
        smallLevel.enabled = true;
        smallLevel.SetState(UIButtonColor.State.Normal, true);
    }
    /// <summary>
    /// Moves the follow target to the reached section (for section 0, the camera to a fixed point),
    /// hides the cover, and records the camera for backTheCameraState.
    /// </summary>
    public void sendHeroPosition()
    {
        if (curLevel > 0)
        {
            iTween.MoveTo(mGoDa.myCameraCtrl.targetFollow.gameObject, iTween.Hash("position", mGoDa.LevelPos[curLevel] + offsetOfHero, "time", 1f, "local", true, "easetype", mItweeMethod));
            lastCameraPos = mGoDa.LevelPos[curLevel];
        }
        else
        {
            mGoDa.myCameraCtrl.transform.localPosition = new Vector3(-25f, 61f, 0);
            lastCameraPos = mCamera.transform.localPosition;
        }
        showCoverOnAllForNoClick(false);
        lastCameraSize = mCamera.orthographicSize;
        backTheCameraState();
    }
    /// <summary>
    /// Skips the restore while no camera size has been recorded.
    /// </summary>
    void backTheCameraState()
    {
        if (lastCameraSize != 0f)
        {
            mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos, 2f);
            mGoDa.myCameraCtrl.resetTheCameraSize(lastCameraSize, 120f);
        }
    }
    /// <summary>
    /// Replaces the prefab field with a clone under this UI's parent, shows it one second later,
    /// and saves the key that keeps it from appearing again.
    /// </summary>
    IEnumerator showTheTabOfThrowGame()
    {
        throwTheGame = Instantiate(throwTheGame) as GameObject;
        throwTheGame.transform.parent = this.transform.parent;
        throwTheGame.transform.localScale = Vector3.one;
        throwTheGame.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(1f);
        throwTheGame.SetActive(true);
        mGoDa.setString(string_HadThrowTheGame, string_HadThrowTheGame);
    }
    /// <summary>
    /// Sets up the pre-game panel for the current section's boss, reading boss data first.
    /// </summary>
    public void showBossLevel()
    {
        mCaSC.curLevel = mGoDa.CurrentMap;
        chinese.readBossData();
        mCaSC.isBoss = true;
        showGameReadayFor();
    }
    /// <summary>
    /// Switches to normal level data and tells SendPackage about the chosen level when that
    /// instance exists.
    /// </summary>
    public void showStartGameData()
    {
        chinese.readNoramlData();

        mCaSC.isBoss = false;
        if (SendPackage.sp != null)
        {
            SendPackage.sp.toolsPackage(mCaSC.curLevel);//how many pass in this level 
        }
    }
    /// <summary>
    /// Fills and opens the pre-game panel for mCaSC.curLevel. It shows the best score, or 0 when
    /// none is stored for that index, and the level label as curLevel + 1, so index 0 shows 1;
    /// bosses get a blank label. isGOStartState is set so the cash and reward steps know the panel
    /// is open.
    /// </summary>
    public void showGameReadayFor()
    {
        goGameenegry.gameObject.SetActive(false);
        mCaSC.setTasks();
        taskCount = mCaSC.task_key_list.Count;
        if (mCaSC.isBoss)
        {
            
            if (mGoDa.ScoreInSignleBossLevel.Count > mCaSC.curLevel)
            { myMaxScore.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleBossLevel[mCaSC.curLevel]); }
            else
            { myMaxScore.text = "0"; }
            myLevel.text = string.Empty;
            bosObjs.gameObject.SetActive(true);
        }
        else
        {
            if (mGoDa.ScoreInSignleLevel.Count > mCaSC.curLevel)
            { myMaxScore.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleLevel[mCaSC.curLevel]); }
            else
            { myMaxScore.text = "0";}
            myLevel.text = (mCaSC.curLevel + 1).ToString();
            bosObjs.gameObject.SetActive(false);
        }
        getTaskSprite();
        StartCoroutine(callOutObjs_Now(goStartGameTab, 1f,0.3f, Vector3.zero, Vector3.zero, black_GoToName));
        mGoDa.playSound(mGoDa.callTipsClip);
        isGOStartState = true;
        setTheStars();
    }

    /// <summary>
    /// The reset coroutine's body runs up to its yield inside StartCoroutine, so the icons and
    /// stars are cleared before the layout below.
    /// </summary>
    void getTaskSprite()
    {
        StartCoroutine(backTheUIOf_BeforeGame());
        // Three tasks, normal: x = -130·(i-1)·(-1)^i gives 130, 0, -130. Boss layout:
        // -105·(i-1)·(-1)^i + 50 gives 155, 50, -55.
        if (taskCount == 3)
        {
            for (int i = 0; i < taskCount; i++)
            {
                if (mCaSC.taskHashNew.ContainsKey(mCaSC.task_key_list[i]))
                {
                    myTaskObjs[i].SetActive(true);
                    if (mCaSC.isBoss)
                    {
                        myTaskObjs[i].transform.localPosition = new Vector3(-105 * (i - 1) * Mathf.Pow(-1, i) + 50f, 0, 0);
                    }
                    else
                    {
                        myTaskObjs[i].transform.localPosition = new Vector3(-130 * (i - 1) * Mathf.Pow(-1, i), 0, 0);
                    }
                    showTheName(myTaskSprite[i], mCaSC.task_key_list[i]);
                    myTaskTipsLabel[i].text = mCaSC.taskHashNew[mCaSC.task_key_list[i]].ToString();

                }
            }
        }
        else if (taskCount == 2)
        {
            // Two tasks, normal: -80·(-1)^i gives -80 and 80; boss gives -10 and 110.
            for (int i = 0; i < taskCount; i++)
            {
                if (mCaSC.taskHashNew.ContainsKey(mCaSC.task_key_list[i]))
                {
                    myTaskObjs[i].SetActive(true);

                    if (mCaSC.isBoss)
                    {
                        myTaskObjs[i].transform.localPosition = new Vector3(-60f * Mathf.Pow(-1, i) + 50f, 0, 0);
                    }
                    else
                    {
                        myTaskObjs[i].transform.localPosition = new Vector3(-80f * Mathf.Pow(-1, i), 0, 0);
                    }

                    showTheName(myTaskSprite[i], mCaSC.task_key_list[i]);
                    myTaskTipsLabel[i].text = mCaSC.taskHashNew[mCaSC.task_key_list[i]].ToString();

                }
            }
        }
        else if (taskCount == 1)
        {
            // One task sits centred, without the key check the other branches make.
            myTaskObjs[0].SetActive(true);
            myTaskObjs[0].transform.localPosition = new Vector3(0, 0, 0);
            showTheName(myTaskSprite[0], mCaSC.task_key_list[0]);
            myTaskTipsLabel[0].text = mCaSC.taskHashNew[mCaSC.task_key_list[0]].ToString();
        }
        else if (taskCount == 0)
        {
            // No counted tasks: show the score target from integral_123[0] and/or the find-target
            // icon.
            if (mCaSC.isIntegralTask)
            {
                scoreTaskLabel.text = mCaSC.integral_123[0].ToString();
                scoreTaskLabel.gameObject.SetActive(true);
            }

            if (mCaSC.isFindTarget)
            {
                myTaskObjs[3].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Lights the saved star count for the level. The earlier reset already dimmed all three, so
    /// only the first num are switched on; num must not exceed the sprite arrays' length.
    /// </summary>
    void setTheStars()
    {
        if (mCaSC.isBoss)
        {
            if (mCaSC.curLevel< mGoDa.StarsInSignleBossLevel.Count)
            {
                int num = mGoDa.StarsInSignleBossLevel[mCaSC.curLevel];
                for (int i = 0; i < num; i++)
                {
                    myStarsSprite[i].alpha = 1;
                    myStarsBackSprite[i].alpha = 0;
                }
            }
            else
            {
                //----clear it when you first time play the game
                for (int i = 0; i < 3; i++)
                {
                    myStarsSprite[i].alpha = 0;
                    myStarsBackSprite[i].alpha = 1;
                }
            }
        }
        else
        {
            if (mCaSC.curLevel < mGoDa.StarsInSignleLevel.Count)
            {
                int num = mGoDa.StarsInSignleLevel[mCaSC.curLevel];
                for (int i = 0; i < num; i++)
                {
                    myStarsSprite[i].alpha = 1;
                    myStarsBackSprite[i].alpha = 0;
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    myStarsSprite[i].alpha = 0;
                    myStarsBackSprite[i].alpha = 1;
                }
            }
        }
    }

    /// <summary>
    /// Applies the sprite only when the atlas has one by that name, then resizes it through mGoDa.
    /// </summary>
    public void showTheName(UISprite spr, string name)
    {
        if (spr.atlas.GetSprite(name) != null)
        {
            spr.spriteName = name;
            mGoDa.changeTheSpriteSize(spr, 0, 128);
        }
    }

    /// <summary>
    /// Closes the pre-game panel unless GlobeData_UI.isStarOutAll is set, refreshing totals and
    /// clearing isGOStartState.
    /// </summary>
    public void backTheStarAlpha()
    {
        if (!GlobeData_UI.isStarOutAll)
        {
            StartCoroutine(callOutObjs_Now(goStartGameTab, 0f,0.3f, Vector3.zero, Vector3.zero, black_GoToName));
            mGoDa.playSound(mGoDa.callTipsClip);
            showTheUIData();
            isGOStartState = false;
        }
        else { }
    }
    /// <summary>
    /// Hides the three task icons, dims all stars, and hides the find-target icon and score label.
    /// </summary>
    IEnumerator backTheUIOf_BeforeGame()
    {
        for (int i = 0; i < 3; i++)
        {
            myTaskObjs[i].SetActive(false);
            myStarsSprite[i].alpha = 0;
            myStarsBackSprite[i].alpha = 1;
        }
        myTaskObjs[3].SetActive(false);
        scoreTaskLabel.gameObject.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Infinite energy or at least one energy unit goes straight to the game. Otherwise
    /// DontDestroyObj.ddo.Operator values 2 and 3 open the in-scene energy purchase panel, and any
    /// other value asks SendPackage for its energy package.
    /// </summary>
    public void startGame()
    {
        if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) != 0)
        { StartCoroutine(goBigEnegryNow()); }
        else if (mGoDa.pullIntData(KeyType.ENERGY) > 0)
        {
            StartCoroutine(goBigEnegryNow());
        }
        else
        {
            //-------add for call the purchse Obj------
            if (DontDestroyObj.ddo.Operator == 2 || DontDestroyObj.ddo.Operator == 3)
            {
                purchseMyEnegry_OtherMethod();
            }
            else { SendPackage.sp.showEnergyPackage(); }
        }
    }
    /// <summary>
    /// Shows the energy-spend effect, settles pre-game purchases after 0.3 s when that object
    /// exists, then loads the game scene at the end of the next frame.
    /// </summary>
    IEnumerator goBigEnegryNow()
    {
        goGameenegry.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        if (PurchseBeforeGame.purchseBeforePlayGame != null)
        {
            PurchseBeforeGame.purchseBeforePlayGame.setTheMoneyWhenGoToGame();
        }
        yield return new WaitForEndOfFrame();
        StartLoading.sl.load("xiao3");
    }
    /// <summary>
    /// Plays the boss unlock: enables the boss button, saves keyBossNow as opened, hides the lock
    /// sprite, and removes the animation two seconds later.
    /// </summary>
    IEnumerator openBossButtonAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        lockAnimation.SetActive(true);
        bossButton.collider.enabled = true; bossButton.SetState(UIButtonColor.State.Normal, true);
        // Saved under whatever key keyBossNow holds at this moment.
        mGoDa.setInt(keyBossNow, 1);
        myBossLock.SetActive(!bossButton.collider.enabled);
        yield return new WaitForSeconds(2);
        lockAnimation.SetActive(false);
        yield return null;
    }

    void callBoosOutOrNot()
    {

        isSetBossPos();
        isShowBossLevelButton();
    }
    /// <summary>
    /// Places the boss button on the ring's centre and shows it only while the ring is active.
    /// </summary>
    void isSetBossPos()
    {
        bossButton.transform.localPosition = levelButtonPar.localPosition;
        bossButton.gameObject.SetActive(levelButtonPar.gameObject.activeSelf);
    }
    /// <summary>
    /// Section n's boss button opens when MaxLevel equals (n+1)·15, e.g. section 1 at 30, with an
    /// unlock animation the first time. Once the key is saved it stays open; otherwise it is
    /// disabled and locked.
    /// </summary>
    void isShowBossLevelButton()
    {
        keyBossNow = string_BossKey + mGoDa.CurrentMap;
        if (!mGoDa.hasKey(keyBossNow))
        {
            if (mCaSC.MaxLevel == (mGoDa.CurrentMap + 1) * 15 && mCaSC.MaxLevel > 0)
            {
                StartCoroutine(openBossButtonAnimation());
            }
            else
            {
                bossButton.collider.enabled = false; bossButton.SetState(UIButtonColor.State.Disabled, false);
                myBossLock.SetActive(!bossButton.collider.enabled);
            }
        }
        else
        {
            //---------add here for show 
            bossButton.collider.enabled = true; bossButton.SetState(UIButtonColor.State.Normal, true);
            myBossLock.SetActive(!bossButton.collider.enabled);
        }
    }

    //----------------for every day reward

    public void callTheEveryDayReward()
    {
        // Opens the daily reward panel with a camera hold, names the grid children the first time,
        // and refreshes each entry. It shows the days left as 30 minus the month's claims, so 12
        // claims shows 18.
        GuidetNoviceMap.gNM.breakOut();
        lastCameraPos = mCamera.transform.localPosition;
        mGoDa.CameraStopNums++;
        myDays = mGoDa.RewardOfEveryDay.Count;
        StartCoroutine(callOutObjs_Now(everyDayObjs, 1f,0.3f, new Vector3(0f, 0f, -300f), Vector3.zero, black_EveryDay));
        if (!isClickEveryDay)
        {
            mGoDa.changeTheItemsName(1, myGrid, myDays);
            setTheEveryDayUIButtonList();
            isClickEveryDay = true;
        }
        else
        {
            setTheEveryDayUIButtonList();
        }
        mGoDa.TimesOfTheMonth = mGoDa.getInt("TimesOfTheMonth", 0);
        nameOfLabelEveryDayDescription.text = (30 - mGoDa.TimesOfTheMonth) + chinese.TextInfosLanguage[71];
    }
    /// <summary>
    /// Closes the panel, returns the camera to the position saved on opening, and releases the hold
    /// after 0.2 s.
    /// </summary>
    public void backTheEveryDayReward()
    {
        failLabe.alpha = 0;

        StartCoroutine(callOutObjs_Now(everyDayObjs, 0f, 0.3f, Vector3.zero, new Vector3(0f, 0f, -300f),black_EveryDay));
        mGoDa.myCameraCtrl.comeBackTheOriginPos(lastCameraPos, 2f);
        resetTheCtrlOfCamera();
    }
    public void setTheEveryDayUIButtonList()
    {
        int count = myGrid.childCount;
        for (int i = 0; i < count; i++)
        {
            myGrid.GetChild(i).GetComponent<RewardInEveryDayCtrl>().setInformationOfReward();
        }
    }
    /// <summary>
    /// Centres the scroll view on today's entry; TimesOfTheMonth must be below the grid's child
    /// count.
    /// </summary>
    void setTheLine()
    {
        myGrid.GetChild(mGoDa.TimesOfTheMonth).gameObject.AddComponent<CenterTheItemsInScollView>();
    }
    void setBackPos()
    {
        mGoDa.setBackGroundPos(backGroundOfEveryDay.transform, 80f, 0f);
    }
    /// <summary>
    /// When mGoDa.isToday is false, refreshes the count and label and lets today's entry contact
    /// the server; when it is true, the panel closes instead.
    /// </summary>
    public void getEveryDayReward()
    {
        if (!mGoDa.isToday())
        {
            mGoDa.TimesOfTheMonth = mGoDa.getInt("TimesOfTheMonth", 0);
            nameOfLabelEveryDayDescription.text = (30 - mGoDa.TimesOfTheMonth) + chinese.TextInfosLanguage[71];
            if (mGoDa.myRewardInEveryDayCtrl.ContainsKey(mGoDa.TimesOfTheMonth))
            {
                mGoDa.myRewardInEveryDayCtrl[mGoDa.TimesOfTheMonth].canConnectMySever();
            }
        }
        else  { closeTheEveryDayNow();}
    }
    /// <summary>
    /// Closes the panel, stops the guide and breaks any open server connection.
    /// </summary>
    public void closeTheEveryDayNow()
    {
        backTheEveryDayReward();
        GuidetNoviceMap.gNM.breakOut();
        if(connectSer!=null)
        {
            connectSer.breakOutConnect();
        }
    }
    //-----------------add for canNotClickAllButton 
    public void canNotClickTheButton()
    {
        ctrlTheButton(false);
        ctrlTheButtonCanShow(false);
    }
    public void canClickTheButton()
    {
        ctrlTheButton(true);
        ctrlTheButtonCanShow(true);
    }
    /// <summary>
    /// Sets each non-null button's collider and state; disabledColor is white so locked buttons
    /// look unchanged.
    /// </summary>
    void ctrlTheButton(bool isCan)
    {
        for (int i = 0; i < myButtonAllOfUI.Length; i++)
        {
            if (myButtonAllOfUI[i] != null)
            {
                myButtonAllOfUI[i].disabledColor = Color.white;
                myButtonAllOfUI[i].collider.enabled = isCan; 
                myButtonAllOfUI[i].SetState(UIButtonColor.State.Normal, isCan);
            }
        }
    }
    /// <summary>
    /// Shrinks the listed objects to zero or grows them back over 0.5 s and sets their textures'
    /// alpha after 0.1 s when showing or 0.12 s when hiding. Null entries are skipped.
    /// </summary>
    void ctrlTheButtonCanShow(bool isShow)
    {
        for (int i = 0; i < buttonObjsNeedHide.Length; i++)
        {
            if (buttonObjsNeedHide[i] == null)
            { continue; }
            if (isShow)
            {
                iTween.ScaleTo(buttonObjsNeedHide[i], iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "islocal", true));
                StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[i], 1f,0.1f, 0.1f));
            }
            else
            {
                iTween.ScaleTo(buttonObjsNeedHide[i], iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
                StartCoroutine(ctrlTheAlpha(buttonObjsNeedHide[i], 0f, 0.1f,0.12f));
            }
        }
    }
    /// <summary>
    /// Textures are gathered before the delay, so any added during it keep their alpha.
    /// </summary>
    IEnumerator ctrlTheAlpha(GameObject obj, float alp,float time,float delay)
    {
        UITexture[] myTextures = obj.GetComponentsInChildren<UITexture>();
        int countTex = myTextures.Length;
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < countTex; i++)
        {
            myTextures[i].alpha = alp;
        }
    }
    //-------------------for ernegry-----
    public void showEnegryPriceInformation()
    {
        // Prices come from PurchseEnegryInformation entries 1 (amount and price) and 2 (infinite
        // price), so the list needs at least three entries.
        enegryPrice_0.text = "+" + mGoDa.PurchseEnegryInformation[1].addNums;
        enegryPrice_1.text = mGoDa.PurchseEnegryInformation[1].price.ToString(); ;
        enegryPrice_Enough.text = mGoDa.PurchseEnegryInformation[2].price.ToString();
        nameEnegryForEver.text = chinese.TextInfosLanguage[55];
        nameEnegryLimit.text = chinese.TextInfosLanguage[56];
        isEnegryEnough();
    }
    /// <summary>
    /// Shows the refill countdown with its first three characters removed, so "00:04:59" becomes
    /// "04:59". The timer widgets are hidden once energy reaches the default maximum.
    /// </summary>
    public void showEnegryTimeInformation(string time)
    {
        enegryDescription.text = time.Remove(0, 3);
        enegryDescription.alignment = NGUIText.Alignment.Left;

        mylabelChild.text = chinese.TextInfosLanguage[17];
        mylabelChild.gameObject.SetActive(true);
        mylabelChild.transform.localPosition = new Vector3(55, 85, 0);

        enegryZTime.text = time.Remove(0, 3);
        enegryAdd.text = "+" + chinese.TextInfosLanguage[57];

        if (mGoDa.pullIntData(KeyType.ENERGY) >= mGoDa.getDefualtData(KeyType.ENERGY))
        {
            enegryZTime.alpha = 0;
            enegryTimeSprite.alpha = 0;
            enegryAdd.alpha = 0;
            enegryTimeBAckTexture.alpha = 0;
        }
        else
        {
            enegryZTime.alpha = 1;
            enegryTimeSprite.alpha = 1;
            enegryAdd.alpha = 1;
            enegryTimeBAckTexture.alpha = 1;
        }
    }
    //purchse enegry
    public void purchseEnegry_1()
    {
        // Buys item 1: subtracts its price, reports the spend to the pre-game purchase object when
        // present, adds its energy, restarts the energy time check and shows the result. Too
        // little money opens the not-enough-money prompt.
        if (mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[1].price)
        {
            mGoDa.changeIntData(KeyType.MONEY, -mGoDa.PurchseEnegryInformation[1].price);
            if (PurchseBeforeGame.purchseBeforePlayGame != null) PurchseBeforeGame.purchseBeforePlayGame.hadPurchseMoneyOnCash(-mGoDa.PurchseEnegryInformation[1].price);
            mGoDa.changeIntData(KeyType.ENERGY, mGoDa.PurchseEnegryInformation[1].addNums);
            //------------for new energy recordtime
            DontDestroyObj.ddo.toCheckInternetTime();

            UmengStatistics.buyTools(UmengStatistics.tools_TiLi_5, 5, mGoDa.PurchseEnegryInformation[1].price);
            UmengStatistics.lostCoin("购买五个体力，花费喵币：" + mGoDa.PurchseEnegryInformation[1].price, mGoDa.PurchseEnegryInformation[1].price, mGoDa.pullIntData(KeyType.MONEY));
            showTheGetOfEnegry(0);
            showTheUIData();
        }
        else
        {
            callThePurchseMoneyObjs();
        }
    }
    /// <summary>
    /// Buys infinite energy for item 2's price, stores ENERGY_INFINITE as 1, sets the static flag
    /// and asks DontDestroyObj to check the time.
    /// </summary>
    public void purchseEnegry_2()
    {
        if (mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[2].price)
        {
            mGoDa.changeIntData(KeyType.MONEY, -mGoDa.PurchseEnegryInformation[2].price);
            if (PurchseBeforeGame.purchseBeforePlayGame != null) PurchseBeforeGame.purchseBeforePlayGame.hadPurchseMoneyOnCash(-mGoDa.PurchseEnegryInformation[2].price);

            UmengStatistics.buyTools(UmengStatistics.tools_TiLi_Ever, 1, mGoDa.PurchseEnegryInformation[2].price);
            UmengStatistics.lostCoin("购买无限体力，花费喵币：" + mGoDa.PurchseEnegryInformation[2].price, mGoDa.PurchseEnegryInformation[2].price, mGoDa.pullIntData(KeyType.MONEY));

            getEnoughEnegry();
            mGoDa.setInData(KeyType.ENERGY_INFINITE, 1);
            isEnegryForEver = true;
            getMyEnegryTime_INFINITE();
            showTheGetOfEnegry(1);
            showTheUIData();
        }
        else
        {
            callThePurchseMoneyObjs();
        }
    }
    void getMyEnegryTime_INFINITE()
    {
        if (DontDestroyObj.ddo != null)
        {
            DontDestroyObj.ddo.checkTime(false);
        }
    }
    /// <summary>
    /// Shows the infinite-energy state: badges on, counts hidden, full text in place of the timer.
    /// </summary>
    public void getEnoughEnegry()
    {
        enoughEnegryObjs.SetActive(true);
        enoughEnegryObjsInPurch.SetActive(true);
        myAllEnegry.alpha = 0f;
        myAllEnegry_2.alpha = 0f;
        enegryDescription.text = chinese.TextInfosLanguage[54];
        enegryDescription.transform.localPosition = new Vector3(-50, 85, 0);
        mylabelChild.gameObject.SetActive(false);

    }
    /// <summary>
    /// Leaves the infinite state: badges off, counts visible.
    /// </summary>
    public void closeTheEnoughEnegry()
    {
        enoughEnegryObjs.SetActive(false);
        enoughEnegryObjsInPurch.SetActive(false);
        myAllEnegry.alpha = 1f;
        myAllEnegry_2.alpha = 1f;
    }
    /// <summary>
    /// Runs the expiry check once per application run while infinite energy is stored as 1.
    /// </summary>
    void isCheckEnegryNow()
    {
        if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) == 1)
        {
            if (!isEnegryForEver)
            {
                isCanUseTheEnoughEnegry();
                isEnegryForEver = true;
            }
            else { return; }
        }
        else { return; }
    }
    /// <summary>
    /// Ends infinite energy when more than 30 days lie between the purchase and the current play
    /// time, both saved as tick strings. The online purchase stamp wins when it exists, else the
    /// offline one; the online play stamp is used only when the device is online and that stamp is
    /// saved. Within 30 days the used-day counter advances instead.
    /// </summary>
    void isCanUseTheEnoughEnegry()//-----------用来在游戏之外得体力免费使用的日子
    {
        if (!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet) && !mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_NoInternet))
        {
           
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet))
                {
                    // A purchase stamp 31 days before the play stamp gives a span above
                    // TimeSpan(30, 0, 0, 0), so the keys are deleted; 29 days advances the
                    // counter.
                    if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet))) > new System.TimeSpan(30, 0, 0, 0))
                    {
                        deleteTheKeyOfEnoughenegry();
                    }
                    else
                    {
                        addMyUsedDayOfEnoughEnegry();
                    }
                }
                else
                {
                    if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet))) > new System.TimeSpan(30, 0, 0, 0))
                    {
                        deleteTheKeyOfEnoughenegry();
                    }
                    else
                    {
                        addMyUsedDayOfEnoughEnegry();
                    }
                }
            }
            else
            {
                if (!mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_HasInternet))
                {
                    if (mGoDa.hasKey(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))
                    {
                        if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet))) > new System.TimeSpan(30, 0, 0, 0))
                        {
                            deleteTheKeyOfEnoughenegry();
                        }
                        else
                        {
                            addMyUsedDayOfEnoughEnegry();
                        }
                    }
                    else
                    {
                        if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet))) > new System.TimeSpan(30, 0, 0, 0))
                        {
                            deleteTheKeyOfEnoughenegry();
                        }
                        else
                        {
                            addMyUsedDayOfEnoughEnegry();
                        }
                    }
                }
                else
                {
                    if (mGoDa.hasKey(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))
                    {
                        if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_HasInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet))) > new System.TimeSpan(30, 0, 0, 0))
                        {
                            deleteTheKeyOfEnoughenegry();
                        }
                        else
                        {
                            addMyUsedDayOfEnoughEnegry();
                        }
                    }
                    else
                    {
                        if (new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfThisTimePlayGame_NoInternet))) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_HasInternet))) > new System.TimeSpan(30, 0, 0, 0))
                        {
                            deleteTheKeyOfEnoughenegry();
                        }
                        else
                        {
                            addMyUsedDayOfEnoughEnegry();
                        }

                    }
                }
            }
        }

        // Redraws the energy display whether or not the purchase expired.
        isEnegryEnough();
    }
    /// <summary>
    /// Clears the purchase and its day counter, turns infinite energy off and refreshes the labels.
    /// </summary>
    void deleteTheKeyOfEnoughenegry()
    {
        mGoDa.deleteKey(DontDestroyObj.stringOfPurchseenegry_HasInternet);
        mGoDa.deleteKey(DontDestroyObj.stringOfPurchseenegry_NoInternet);
        mGoDa.deleteKey(string_daysOfNumbersUseEnoughEnegryFromPurchse);
        mGoDa.setInData(KeyType.ENERGY_INFINITE, 0);
        mGoDa.setInData(KeyType.ENERGY, getLasEnergy());
        DontDestroyObj.ddo.toCheckInternetTime();
        showTheUIData();
    }
    /// <summary>
    /// Returns the larger of current and default energy, so ending infinite energy leaves at least
    /// a full bar: with default 5, 2 becomes 5 and 8 stays 8.
    /// </summary>
    public int getLasEnergy()
    {
        if (mGoDa.pullIntData(KeyType.ENERGY) >= mGoDa.getDefualtData(KeyType.ENERGY))
        {
            return mGoDa.pullIntData(KeyType.ENERGY);
        }
        return mGoDa.getDefualtData(KeyType.ENERGY);
    }
    /// <summary>
    /// Counts another used day only for offline purchases, and only when both the purchase and
    /// today's stored stamp are at least one whole day old. The counter defaults to 1, so the first
    /// count stores 2; a stored 31 or more ends the purchase.
    /// </summary>
    void addMyUsedDayOfEnoughEnegry()
    {
        if (mGoDa.hasKey(DontDestroyObj.stringOfPurchseenegry_NoInternet))
        {
            var boughtDay = new System.DateTime(System.DateTime.Now.Ticks) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.stringOfPurchseenegry_NoInternet)));
            if (mGoDa.hasKey(DontDestroyObj.string_DayOfToday))
            {
                var playDay = new System.DateTime(System.DateTime.Now.Ticks) - new System.DateTime(long.Parse(mGoDa.getString(DontDestroyObj.string_DayOfToday)));
                if ((int)boughtDay.TotalDays != 0 && (int)playDay.TotalDays != 0)
                {
                    var days = mGoDa.getInt(string_daysOfNumbersUseEnoughEnegryFromPurchse, 1);
                    if (days < 31)
                    {
                        days++;
                        mGoDa.setInt(string_daysOfNumbersUseEnoughEnegryFromPurchse, days);
                    }
                    else
                    {
                        deleteTheKeyOfEnoughenegry();
                    }
                }
                else { return; }
            }
        }
    }
    /// <summary>
    /// Below the default maximum the timer widgets fade in over 0.5 s; at or above it the full text
    /// shows and the timer is hidden. Infinite energy shows the infinite state instead.
    /// </summary>
    void isEnegryEnough()
    {
        if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) == 0)
        {
            closeTheEnoughEnegry();
            if (mGoDa.pullIntData(KeyType.ENERGY) >= mGoDa.getDefualtData(KeyType.ENERGY))
            {
                enegryDescription.text = chinese.TextInfosLanguage[54];
                enegryDescription.transform.localPosition = new Vector3(-50, 85, 0);
                mylabelChild.gameObject.SetActive(false);
                enegryDescription.alpha = 1f;
                enegryZTime.alpha = 0f;
                enegryTimeSprite.alpha = 0f;
                enegryAdd.alpha = 0f;
                enegryTimeBAckTexture.alpha = 0f;
            }
            else
            {
                enegryDescription.alpha = 1f;
                mylabelChild.gameObject.SetActive(true);
                mylabelChild.text = chinese.TextInfosLanguage[17];
                TweenAlpha.Begin(enegryZTime.gameObject, 0.5f, 1f);
                TweenAlpha.Begin(enegryTimeSprite.gameObject, 0.5f, 1f);
                TweenAlpha.Begin(enegryAdd.gameObject, 0.5f, 1f);
                TweenAlpha.Begin(enegryTimeBAckTexture.gameObject, 0.5f, 1f);
            }
        }
        else
        {
            getEnoughEnegry();
        }
    }
    /// <summary>
    /// Shows the purchase result: index 0 the five-energy banner, any other index the infinite
    /// banner, with the timer hidden after isEnegryEnough has run.
    /// </summary>
    void showTheGetOfEnegry(int index)
    {
        getObjs.SetActive(true);
        myGetRewards.alpha = 0f;
        isEnegryEnough();
        if (index == 0)
        {
            enegryFive.SetActive(true);
            labelSuccse.text = chinese.TextInfosLanguage[55];
        }
        else
        {
            enegryEnough.SetActive(true);
            labelSuccse.text = string.Empty;
            enegryZTime.alpha = 0;
            enegryTimeSprite.alpha = 0;
            enegryAdd.alpha = 0;
            enegryTimeBAckTexture.alpha = 0;
        }
    }
    //-------------------for all 123 ways
    private void canShowTheTipsOfStarsReward()
    {
        // Shows the badge when a reward remains and the total stars reach its threshold. The badge
        // is cached on first use, so the label needs at least one child.
        if (mT == null)
        {
            mT = numsCanGetStarsReard.transform.GetChild(0).gameObject;
        }
        else { }
        numsCanGetStarsReard.text = string.Empty;
        if (juageTheStarsClamp(mGoDa.StarsReward.Count))
        {
            if (mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers <= mGoDa.getAllTheStars())
            {
                mT.SetActive(true);
                numsCanGetStarsReard.gameObject.SetActive(true);
            }
            else
            {
                mT.SetActive(false);
                numsCanGetStarsReard.gameObject.SetActive(false);
            }


        }
        else
        {
            mT.SetActive(false);
            numsCanGetStarsReard.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the stars reward panel and marks the state closeTips checks.
    /// </summary>
    public void canGetStarReward()
    {
        isStarsRewardState = true;
        GuidetNoviceMap.gNM.breakOut();
        StartCoroutine(callOutObjs_Now(getStarsRewardObjs, 1, 0.3f, new Vector3(0f, 0f, -300f), Vector3.zero, black_StarsReward));
        setTheStarsRewardsInformation();
    }
    /// <summary>
    /// Fills the panel for the next unclaimed reward and takes a camera hold. When all rewards are
    /// claimed it shows the finished texts instead, with entry 48 minus its first four characters
    /// as the button text, and takes no hold.
    /// </summary>
    void setTheStarsRewardsInformation()
    {
        if (juageTheStarsClamp(mGoDa.StarsReward.Count))
        {
            mGoDa.CameraStopNums++;
            myStarsReward.spriteName = mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].rewardSpriteName;
            mGoDa.changeTheSpriteSize(myStarsReward, 0, 128);
            starsRewardDescription.text = mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers.ToString();

            numbersStarsRewardAdd.text = "+" + mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].numbersAdd;

            nameStarsGet.text = chinese.TextInfosLanguage[29];
            nameStarsGetDes.text = chinese.TextInfosLanguage[30];

            getStarsRewardButton.disabledColor=Color.white;
            if (mGoDa.StarsRewardTimeClick < mGoDa.StarsReward.Count)
            {
                if (mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers <= mGoDa.getAllTheStars())
                {
                    nameOfGetRewardButton.text = chinese.TextInfosLanguage[52];
                }
                else
                { nameOfGetRewardButton.text = chinese.TextInfosLanguage[53]; }
            }
            else { nameOfGetRewardButton.text = chinese.TextInfosLanguage[53]; return; }
        }
        else
        {
            nameStarsGet.text = chinese.TextInfosLanguage[47];
            nameStarsGetDes.text = chinese.TextInfosLanguage[48];

            starsRewardDescription.text = "!";
            nameOfGetRewardButton.text = chinese.TextInfosLanguage[48].Remove(0, 4);
        }
    }
    /// <summary>
    /// Shows a tip for timeStay seconds; the previous timer is stopped by name first, which works
    /// because it was started by name.
    /// </summary>
    public void showLabelTips(string str, float timeStay)
    {
        StopCoroutine("showLabelTipsLabel");
        starsRewardTips.gameObject.SetActive(true);
        starsRewardTips.text = str;
        StartCoroutine("showLabelTipsLabel", timeStay);
    }
    IEnumerator showLabelTipsLabel(float timeStay)
    {
        yield return new WaitForSeconds(timeStay);
        starsRewardTips.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reloads StarsRewardTimeClick from storage as a side effect and returns whether that index is
    /// below num.
    /// </summary>
    bool juageTheStarsClamp(int num)
    {
        mGoDa.StarsRewardTimeClick = mGoDa.getInt("StarsRewardTimeClick", 0);
        if (mGoDa.StarsRewardTimeClick < num)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Grants the next reward when the stars suffice, then advances and saves the index; otherwise
    /// shows a not-enough or all-claimed tip. The badge is refreshed last.
    /// </summary>
    public void getTheStarsRewardNow()
    {
        if (juageTheStarsClamp(mGoDa.StarsReward.Count))
        {
            if (mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].starsNumbers <= mGoDa.getAllTheStars())
            {
                nameOfGetRewardButton.text = chinese.TextInfosLanguage[52];
                getTheStarsReward(mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].rewardSpriteName, mGoDa.StarsReward[mGoDa.StarsRewardTimeClick].numbersAdd);
                mGoDa.StarsRewardTimeClick++;
                mGoDa.setInt("StarsRewardTimeClick", mGoDa.StarsRewardTimeClick);
            }
            else
            {
                showLabelTips(chinese.TextInfosLanguage[53], 1.5f);
            }
        }
        else { showLabelTips(chinese.TextInfosLanguage[62], 1.5f); }
        canShowTheTipsOfStarsReward();
    }
    /// <summary>
    /// Maps the reward sprite name to the data key it increases; an unknown name adds nothing but
    /// still opens the result popup.
    /// </summary>
    void getTheStarsReward(string name, int numsAdd)
    {
        if (name == "enegry")
        {
            mGoDa.changeIntData(KeyType.ENERGY, numsAdd);
            DontDestroyObj.ddo.toCheckInternetTime();

            UmengStatistics.getTools(UmengStatistics.tools_TiLi_5, 5);
        }
        if (name == "daoju_1")
        {
            mGoDa.changeIntData(KeyType.TOOLS_SHUAXIN, numsAdd);
            UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), numsAdd);
        }
        if (name == "daoju_2")
        {
            mGoDa.changeIntData(KeyType.TOOLS_CHUIZI, numsAdd);
            UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_CHUIZI), numsAdd);
        }
        if (name == "daoju_3")
        {
            mGoDa.changeIntData(KeyType.TOOLS_HENGSHU, numsAdd);
            UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_HENGSHU), numsAdd);
        }
        if (name == "daoju_4")
        {
            mGoDa.changeIntData(KeyType.TOOLS_JIAOHUAN, numsAdd);
            UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), numsAdd);
        }
        if (name == "daoju_5")
        {
            mGoDa.changeIntData(KeyType.TOOLS_JEWEL, numsAdd); 
            UmengStatistics.getTools(mGoDa.setTheKeyOfTools(KeyType.TOOLS_JEWEL), numsAdd);
        }
        showTheUIData();
        getRewards();
    }
    /// <summary>
    /// Copies sprite and amount from the stars reward panel, so it relies on
    /// setTheStarsRewardsInformation having filled them.
    /// </summary>
    void getRewards()
    {
        getObjs.SetActive(true);
        myGetRewards.alpha = 1f;
        myGetRewards.spriteName = myStarsReward.spriteName;
        mGoDa.changeTheSpriteSize(myGetRewards, 0, 100);
        labelSuccse.text = numbersStarsRewardAdd.text;
    }
    //------for close the getObjs
    public void closeTips()
    {
        // Closes the result popup. After the new-player gift it releases the gift's hold: with a
        // delay when the first-cash panel is open, otherwise by zeroing the counter. In other
        // cases it closes the energy panel, goes on into startGame if the pre-game panel was open,
        // and closes or refreshes the stars panel.
        getObjs.SetActive(false);
        if(isNewPlayer)
        { isNewPlayer = false;
            if(isfirstCashState)
            { resetTheCtrlOfCamera(); }
            else { mGoDa.CameraStopNums = 0; }
        }
       else 
        {
            enegryFive.SetActive(false);
            enegryEnough.SetActive(false);
            closeTheEnegryObjs();

            if (isGOStartState)
            {
                isGOStartState = false;
                startGame();
            }
            else { }

            if (isStarsRewardState)
            {
                if (mGoDa.StarsRewardTimeClick == mGoDa.StarsReward.Count)
                {
                    closeTheGetStarsObjs();
                    nameOfGetRewardButton.text = chinese.TextInfosLanguage[61];
                }
                else
                {
                    setTheStarsRewardsInformation();
                }
            }
        }
    }
    /// <summary>
    /// Closes the stars panel, clears its state, releases one hold after 0.2 s (absorbed by
    /// resetCtrl's zero floor when none was taken) and hides any tip.
    /// </summary>
    public void closeTheGetStarsObjs()
    {
        StartCoroutine(callOutObjs_Now(getStarsRewardObjs, 0f, 0.3f, Vector3.zero, new Vector3(0f, 0f, -300f), black_StarsReward));
        isStarsRewardState = false;
        resetTheCtrlOfCamera();
        starsRewardTips.gameObject.SetActive(false);
    }

    //-------new player give gift
    public void setTheGigt()
    {
        // Spawns the new-player gift once; the field is replaced by the clone, which getTheGift
        // destroys, and a camera hold is taken that closeTips clears.
        if (mGoDa.hasKey(GIFTGIVETONEWPLAYER))
        {
            return;
        }
        isNewPlayer = true;
        newPlayerGiftObj = Instantiate(newPlayerGiftObj) as GameObject;
        newPlayerGiftObj.transform.parent = this.transform;
        newPlayerGiftObj.transform.localPosition = Vector3.zero;
        newPlayerGiftObj.transform.localScale = Vector3.one;
        newPlayerGiftObj.SetActive(true);
        mGoDa.CameraStopNums++;
    }
    /// <summary>
    /// Awards GlobeData_UI.newPlayerGift_Money with cash item 0's sprite, destroys the gift and
    /// saves the key so it cannot be claimed again.
    /// </summary>
    public void getTheGift()
    {
        if (mGoDa.hasKey(GIFTGIVETONEWPLAYER))
        { Debug.Log(" had got before"); return; }
        getGoodsTips(mGoDa.DataOfCash[0].spriteName, GlobeData_UI.newPlayerGift_Money);
        mGoDa.changeIntData(KeyType.MONEY, GlobeData_UI.newPlayerGift_Money);
        Destroy(newPlayerGiftObj);
        showTheUIData();
        mGoDa.setString(GIFTGIVETONEWPLAYER, GIFTGIVETONEWPLAYER);
    }
    public void getGoodsTips(string getSpritename, int add)
    {
        getObjs.SetActive(true);
        myGetRewards.alpha = 1f;
        myGetRewards.spriteName = getSpritename;
        mGoDa.changeTheSpriteSize(myGetRewards, 0, 100);
        labelSuccse.text = add.ToString();
    }

    //--------------for sound CTRL
    public void changeTheSoundAndMusic()
    {
        // A stored state of 1 makes a toggle start unchecked, 0 makes it start checked.
        mGoDa.getTheMusicAndSoundState();
        if (mGoDa.MusicState == 1)
        { myMusic.startsActive = false; }
        else { myMusic.startsActive = true; }


        if (mGoDa.SoundState == 1)
        { mySound.startsActive = false; }
        else { mySound.startsActive = true; }
        mySound.gameObject.SetActive(true);
        myMusic.gameObject.SetActive(true);
    }
    /// <summary>
    /// Flips the music state between 0 and 1, applies it to the background volume and saves it.
    /// </summary>
    public void changTheMusic()
    {
        mGoDa.MusicState = mGoDa.MusicState == 0 ? 1 : 0;
        DontDestroyObj.ddo.changeBgVolume(mGoDa.MusicState);
        mGoDa.setTheMusicAndSoundState();
    }
    /// <summary>
    /// Flips the sound state between 0 and 1 and saves it.
    /// </summary>
    public void changTheSound()
    {
        mGoDa.SoundState = mGoDa.SoundState == 0 ? 1 : 0;
        mGoDa.setTheMusicAndSoundState();
    }
    /// <summary>
    /// Sets the pop-out tween end points for the settings buttons. With isHasAboutGame false all
    /// four buttons are used; with it true playMore is hidden and the other three spread wider.
    /// </summary>
    IEnumerator setTheButtonState()
    {
        if (!isHasAboutGame)
        {
            playMore.gameObject.SetActive(true);
            playMore.from = new Vector3(25f, -125, 0);
            playMore.to = new Vector3(25f, 125, 0);

            playAbout.from = new Vector3(-70f, -105f, 0);
            playAbout.to = new Vector3(70f, 105f, 0);

            playMusic.from = new Vector3(-125, 25, 0);
            playMusic.to = new Vector3(125, 25, 0);

            playsound.from = new Vector3(-105f, -70f, 0);
            playsound.to = new Vector3(105f, 70f, 0);
        }
        else
        {
            playMore.gameObject.SetActive(false);

            playAbout.from = new Vector3(-35f, -125f, 0);
            playAbout.to = new Vector3(35f, 125f, 0);

            playMusic.from = new Vector3(-125, 35, 0);
            playMusic.to = new Vector3(125, 35, 0);

            playsound.from = new Vector3(-95f, -95f, 0f);
            playsound.to = new Vector3(95f, 95f, 0f);
        }
        yield return null;
    }
    /// <summary>
    /// Scales the level ring, boss button and three side lists by the horizontal span between the
    /// UI camera corners at index 0 and 3: a span of 2 multiplies the ring by 2.3 and the lists by
    /// 1.66. The span is kept in the static deleta_X.
    /// </summary>
    void setMyRoot()
    {
        Vector3[] corners = new Vector3[4];
        corners = NGUITools.GetWorldCorners(mUiCamera.camera, 0f, levelButtonPar.transform);
        ///for positions
        deleta_X = corners[3].x - corners[0].x;
        levelButtonPar.transform.localScale = levelButtonPar.transform.localScale * deleta_X * 1.15f;
        bossButton.transform.localScale = levelButtonPar.localScale;
        topLists.transform.localScale = topLists.transform.localScale * deleta_X * 0.83f;
        leftLists.transform.localScale = leftLists.transform.localScale * deleta_X * 0.83f;
        rightLists.transform.localScale = rightLists.transform.localScale * deleta_X * 0.83f;
    }
}
