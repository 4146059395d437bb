/*
 * Drives the in-level HUD and pop-up panels of a match game, reading and writing level state
 * through the CalScore, CSVDataInfo and GlobeData_UI singletons. Awake loads saved data and
 * registers this object as calScore.gameUICtrl so game logic can call back. laterTheStart then
 * fills labels, sound toggles and tool buttons. setDataOfCashInGameSence starts a coroutine chain
 * that instantiates the cash, win/lose and next-level panels before setTheSweetPos runs. During
 * play, score, moves or time, tasks and stars are mirrored into labels, and tool buttons are gated
 * by lock texts. Purchases that fail for lack of money set flags that closeTheCashObjs checks
 * again once the cash panel closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most public fields are assigned in the Inspector. Several of them hold prefabs that the setup
/// coroutines replace with their own instances, so after setup those fields point at scene objects,
/// not assets.
/// </summary>
public class GameUICtrl : MonoBehaviour
{
	/// <summary>
	/// Prefab that addMyStepAndTime and addMyToolsNumbers add as a child to make the effect that
	/// flies pre-game purchases to their targets.
	/// </summary>
	public GameObject effectOfGetPurchsebefore;
	
	
	/// <summary>
	/// Easing passed to the iTween scale and move tweens of the pre-game purchase effects.
	/// </summary>
	public iTween.EaseType mItweeMethod = iTween.EaseType.linear;
	/// <summary>
	/// Camera shaken by the star effects on the result panel; getThePosOfSpace also uses it to turn
	/// a viewport point back into a world position.
	/// </summary>
	public Camera mCamera;
	
	/// <summary>
	/// Parent of the win/lose panel and of the pre-game purchase effects; its own parent holds the
	/// next-level panel.
	/// </summary>
	public Transform centerParentPanel;
	
	/// <summary>
	/// Singleton with the live level state: score, thresholds, moves, time, tasks, level index and
	/// flags. It also gives access to calControl.
	/// </summary>
	CalScore calScore = CalScore.GetInstance;
	/// <summary>
	/// Singleton text table: TextInfosLanguage is indexed by fixed numbers, and readBossData or
	/// readNoramlData switch the level data set.
	/// </summary>
	CSVDataInfo chinese = CSVDataInfo.GetInstance;
	/// <summary>
	/// Singleton holding saved values (pullIntData, getInt, hasKey), shop tables, number formatting
	/// and the panel tweens.
	/// </summary>
	GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	
	/// <summary>
	/// Task counters on the HUD, one slot per task position; getTaskSprite registers them in
	/// taskLabel by task key.
	/// </summary>
	public UILabel[] myTask = new UILabel[3];
	public UILabel[] taskTip = new UILabel[3];
	public UILabel[] taskEndLabel = new UILabel[3];
	public UILabel myStep;
	public UILabel myTime;
	public UILabel myScore;
	public UILabel thisTimeScore;
	public UILabel myLastScore;
	public UILabel myStar;
	public UILabel mylabelChild;
	public UILabel daoJu_1;
	public UILabel daoJu_2;
	public UILabel daoJu_3;
	public UILabel daoJu_4;
	public UILabel daoJu_5;
	public UILabel curLevel;
	
	public UILabel scoreTaskLabel;
	public UILabel nameOfTaskTips;	
	public UILabel showTipsLabel;
	public UILabel toolsLockTipsOnCenter;
	public UILabel scoreTaskEndLabel;
	
	public UILabel nameStep;
	public UILabel nameTime;
	public UILabel nameScore;
	public UILabel nameTaskScore;
	public UILabel nameOfAddStep;
	public UILabel nameOfAddTime;
	public UILabel enegryNums_0;
	public UILabel enegryNums_1;
	public UILabel enegryPrice_0;
	public UILabel enegryPrice_1;
	public UILabel enegryLabel_Description;
	public UILabel nameEnegryForEver;
	public UILabel nameEnegryLimit;
	public UILabel myAllMoney_2;
	public UILabel myAllMoney_3;
	public UILabel myAllMoney_4;
	public UILabel numsNeedToBuy;
	public UILabel goodsOfToolsDescription;
	public UILabel priceOfToos;
	public UILabel lastScore_Text;
	public UILabel nameOfNextLevel_L_0;
	public UILabel nameOfNextLevel_L_1;
	public UILabel nameOfNextLevel_R_0;
	public UILabel nameOfNextLevel_R_1;
	public UILabel nameOfMusic_0;
	public UILabel nameOfMusic_1;
	public UILabel nameOfSound_0;
	public UILabel nameOfSound_1;
	
	/// <summary>
	/// Number of task keys in the current level. showGameData sets it, and it bounds the loop in
	/// flyTheTaskToTop, so showGameData must run before the task tips fly.
	/// </summary>
	private int taskCount;
	/// <summary>
	/// Score shown on the star bar. It eases toward calScore.integral in showTheStarSrollBar, so
	/// the bar trails the real score.
	/// </summary>
	private float curScore;
	
	public GameObject throwTheGame;
	
	public GameObject winOrLose;
	public GameObject starsObjs;
	public GameObject starsBackObjs;
	public GameObject star_Effects;
	public GameObject stars_SmallEffect;
	public GameObject win;
	public GameObject winButton;
	public GameObject winEffect;
	public GameObject lose;
	public GameObject loseButton;
	public GameObject timeObj;
	public GameObject stepObj;
	public GameObject starObj;
	public GameObject taskTipsObj;
	public GameObject scoreTaskObjs;
	public GameObject scoreTipObjs;
	public GameObject enegryObjs;
	public GameObject enoughEnegryObjs;
	
	public GameObject stopTabObjs;
	public GameObject tipsStartBackObjs;
	public GameObject purchseToolsObjs;
	
	public Transform shiningStart;
	public Transform mTransOftaskBack;
	public Transform mTranOfToolsBack;
	
	public UIScrollBar myStarBar;
	public UISprite myStarGress;
	public UISprite goodsOfTooolsPurchse;
	public UISprite black_Cash;
	public UISprite black_ToolsPurchse;
	public UISprite black_WinOrLose;
	public UISprite black_LosePurchse;
	public UISprite black_Enegry;
	public UISprite black_GoToNextGame;
	public UISprite black_StopTab;
	public UISprite black_TipsNotEnoughMoney;
	public UISprite goGameenegry;
	
	public UISprite[] taskTips = new UISprite[3];
	public UISprite[] taskEndSprite = new UISprite[3];
	public UISprite[] myTaskSprite = new UISprite[3];
	
	public UnityEngine.GameObject[] taskAll = new UnityEngine.GameObject[2];
	public UnityEngine.GameObject[] taskTipsAll = new UnityEngine.GameObject[4];
	/// <summary>
	/// Task key to the tick object that showTheTaskEnd turns on. The score-only task is stored
	/// under the key "jifen".
	/// </summary>
	private Dictionary<string, UnityEngine.GameObject> taskList = new Dictionary<string, UnityEngine.GameObject>();
	public UnityEngine.GameObject[] taskEndObjs = new UnityEngine.GameObject[3];
	private Dictionary<string, UnityEngine.GameObject> taskEndList = new Dictionary<string, UnityEngine.GameObject>();
	/// <summary>
	/// Filled by winOrLoseOrigin from the children of the big star effect; showGetStarsEffect turns
	/// them on one by one.
	/// </summary>
	private UnityEngine.GameObject[] stars_Effect = new UnityEngine.GameObject[3];
	private UnityEngine.GameObject[] stars_Small_Effects = new UnityEngine.GameObject[3];
	public UISprite[] haveDoneTheTask = new UISprite[4];
	public UISprite[] haveDoneTheTaskEnd = new UISprite[4];
	private int[] maxTaskNum = new int[3];
	public UISprite[] starsLight = new UISprite[3];
	public UISprite[] starsBackOfLight = new UISprite[3];
	public UISprite[] toolsAddButton = new UISprite[5];
	private UISprite[] starsGameGet = new UISprite[3];
	private UISprite[] starsGetBacks = new UISprite[3];
	
	public Collider[] toolsCollider = new UnityEngine.Collider[5];
	private UIButton[] myToolsBUtton = new UIButton[5];
	public UnityEngine.Collider stopCollider;
	public UnityEngine.Collider stopCollider_1;
	/// <summary>
	/// Task key to HUD counter label, written by getTaskSprite and read by updateOneTaskData.
	/// </summary>
	private Dictionary<string, UILabel> taskLabel = new Dictionary<string, UILabel>();
	/// <summary>
	/// While true, Update runs showTheStarSrollBar every frame. setTheStarsPosition sets it, and it
	/// is cleared once the bar is full.
	/// </summary>
	private bool startUI;
	/// <summary>
	/// Makes startGameNow act once: the first call enables the colliders and starts the game, and
	/// later calls return.
	/// </summary>
	private bool canStartGameNow;
	
	public UnityEngine.GameObject[] musicSprite = new UnityEngine.GameObject[2];
	public UnityEngine.GameObject[] soundSprite = new UnityEngine.GameObject[2];
	public UnityEngine.GameObject[] myToolsTexture = new UnityEngine.GameObject[5];
	public UnityEngine.GameObject[] myToolsLocks = new UnityEngine.GameObject[5];
	public UnityEngine.GameObject[] myTools_Locks_Effect = new UnityEngine.GameObject[5];
	private UnityEngine.GameObject[] effect_StarsLight = new UnityEngine.GameObject[3];
	/// <summary>
	/// Static flag set when the scene is about to leave for the level map. Awake resets it, because
	/// a static value outlives scene loads.
	/// </summary>
	public static bool isEndGameNow = false;
	/// <summary>
	/// Static gate read by continueMyGameAfterPurchseTheCash. closeTheCashObjs clears it after its
	/// deferred checks; it is set outside this class.
	/// </summary>
	public static bool isCloseCashTabsOwn = false;
	public UIToggle myMusic;
	public UIToggle mySound;
	public UIToggle[] speedToggle = new UIToggle[3];
	
	public Transform cashListItems;
	private UnityEngine.Transform myCashGrid;
	private UISprite winAndLoseSprite;
	/// <summary>
	/// Sweet index to its resting local position, recorded by setTheSweetPos and used as the target
	/// in moveAndPalyAnimation.
	/// </summary>
	private Dictionary<int, Vector3> sweetsPos = new Dictionary<int, Vector3>();
	private bool isFirstYet = false;
	private bool isGoGetBefore = false;
	
	/// <summary>
	/// Star thresholds as fractions of the third threshold, compared with the star bar's
	/// fillAmount.
	/// </summary>
	private float posLimit1, posLimit2, posLimit3;
	private UnityEngine.GameObject tempWinObjs;
	private Transform[] sweets;
	
	private string keyBossNow;
	private string keyPassBossNow;
	
	/// <summary>
	/// Pause state flipped by stopTheGameOnNewMethod.
	/// </summary>
	private bool isStop = false;
	/// <summary>
	/// Lock text per tool button slot in the order CHUIZI, HENGSHU, JIAOHUAN, SHUAXIN, JEWEL. An
	/// empty string means the tool is usable in this level.
	/// </summary>
	private string[] strs_ToolsKey = new string[5];
	
	
	/// <summary>
	/// True while a tool button shows the jumping hint; a new hint is not started during that time.
	/// </summary>
	public bool isTipsOfToolsNow = false;
	private UnityEngine.GameObject obj;
	/// <summary>
	/// Per-button count of how many hint checks found that tool usable. playTheTipsOfTools clears
	/// the count of the button it suggests.
	/// </summary>
	private int[] toolsTips = new int[5];
	/// <summary>
	/// Count per priority slot for the current hint check. The slots are SHUAXIN, JIAOHUAN, CHUIZI,
	/// HENGSHU, JEWEL, and the array is rebuilt on every check.
	/// </summary>
	private int[] indexNow = new int[5];
	/// <summary>
	/// Priority slot to tool button index (0→3, 1→2, 2→0, 3→1, 4→4), filled the first time each
	/// slot is found usable.
	/// </summary>
	private Dictionary<int,int> indexTex = new Dictionary<int, int>();
	private int t;
	
	public GameObject[] sureButtonOnLosePurch = new GameObject[2];
	public GameObject[] sureButtonOnToolsPurch = new GameObject[2];
	
	public GameObject purchseBefor;
	public Transform purchseBeforePlayGame;
	public GameObject addStepObjs;
	public GameObject addTimeObjs;
	public GameObject addStepOfBoomObjs;
	public UILabel addStepOrTimeDes;
	public UILabel timeOrStepMoneyLabel;
	public UILabel timeLastNumbersLabel;
	public UILabel priceLabelOnMiaoBi;
	public UILabel timesFree_2;
	private int timeClick = 0;
	/// <summary>
	/// Number of bomb continues bought. showPurchesOnLose shows +5 while it is 6 or less and +15
	/// after that.
	/// </summary>
	private int timeOfAddStepOfBoom =0;
	private int addStep = 0;
	private int addTime = 0;
	private int stepsPrice=0;
	private int timesPrice=0;
	private int stepOfBoomPrice=0;
	/// <summary>
	/// Set when a lose-continue failed for lack of money, so that closing the cash panel tries
	/// continueMyGame again.
	/// </summary>
	private bool isContinuePurchse = false;
	/// <summary>
	/// Chooses the bomb branch in continueMyGame and continueAfterPayForMyGame; showPurchesOnLose
	/// sets it from its num argument.
	/// </summary>
	private bool isBoom = false;
	
	public Transform itemsListCashGrid;
	public GameObject cashObjs;
	public GameObject notEnoughMoneyObjs;
	/// <summary>
	/// Set once the cash list has been filled, so setDataOfTheCashList fills it only once.
	/// </summary>
	private bool isRepositionCash = false;
	/// <summary>
	/// Set while the energy purchase panel is open, so closeTheGetObjs closes the energy reward and
	/// not the tool reward.
	/// </summary>
	private bool isEnegryPur = false;
	/// <summary>
	/// Set when an energy purchase failed for lack of money; continuePurchseEnegryAffterCash tries
	/// that purchase again after the cash panel closes.
	/// </summary>
	private bool purchseEnegry_1_Lose = false;
	private bool purchseEnegry_2_Lose = false;
	
	public GameObject enegryFive;
	public GameObject enegryEnough;
	public GameObject getObjs;
	public UISprite myGetRewards;
	public UILabel labelSuccse;
	public Transform itemsListShopGrid;
	public Transform itemsListBoxGrid;
	public GameObject shopAllObjs;
	public GameObject shopObjs;
	public GameObject boxObjs;
	public UIToggle shopToggle;
	public UIToggle boxToggle;
	
	private UITable shopGrid;
	private UITable boxGrid;
	private UITable cashGrid;
	
	private bool isRepositionShop = false;
	private bool isRepositionBox = false;
	private int countShop = 0;
	private int countBox = 0;
	private int countCash = 0;
	private int countShopRealNeed = 0;
	private int countBoxRealNeed = 0;
	private int countCashRealNeeds = 0;
	
	
	
	/// <summary>
	/// Quantity, per-unit price and total for the open tool purchase panel. toolsKey names the tool
	/// the quantity is added to.
	/// </summary>
	private int numbersOfToolBuy;
	private int moneyNeed,singlePrice;
	private KeyType toolsKey;
	/// <summary>
	/// Set when a tool purchase failed for lack of money, so closing the cash panel retries it.
	/// </summary>
	private bool isToolsNoEnoughMoney = false;
	
	public GameObject goStartGameTab;
	public GameObject stars_GoNextGame;
	public GameObject task_GoNextGameObjs;
	public GameObject effect_TangGuo;
	public UILabel myLevel;
	public UILabel nextScoreTaskLabel;
	private int nextTaskCount = 0;
	public UISprite[] myNextTaskSprite = new UISprite[3];
	public UILabel[] myTaskTipsLabel = new UILabel[3];
	public UnityEngine.GameObject[] myTaskObjs = new UnityEngine.GameObject[4];
	private UISprite[] myStarsSprite = new UISprite[3];
	private UISprite[] myStarsBackGround = new UISprite[3];
	private UnityEngine.GameObject starsBack_GoNext;
	
	private UnityEngine.GameObject bossObjs;
	
	private bool isGoUIState = false;
	
	public Camera mUiCamera;
	private GameObject timeOrStepAddObjs;
	private GameObject toolsAddObjs;
	private GameObject objsgetNeed;
	private GameObject scriptsObj;
	private UILabel myLabelAdd;
	private Transform parentNeed;
	/// <summary>
	/// Slot 0 holds the time or step effect, slots 1 and 2 hold the two pre-game tool effects.
	/// Index matches the pre-game choice keys.
	/// </summary>
	private GameObject[] effectBefore = new GameObject[3];
	private GameObject[] objs_LookBefore = new GameObject[3];
	/// <summary>
	/// Horizontal slot of a pre-game tool icon: 1 puts it at x=170, 0 at x=100.
	/// </summary>
	private int tools_Index = 0;
	private int hengshu = 0;
	private ChangeInfo ca;
	/// <summary>
	/// First random target picked for a pre-game tool. Later picks must land on a different
	/// position, so the two tools never aim at the same board cell.
	/// </summary>
	private ChangeInfo infoHadGet;
	
	/// <summary>
	/// Result of isHasPurchse. It is a field, so it keeps the last value that method set.
	/// </summary>
	private int timesPur = 0;
	
	
	/// <summary>
	/// Saved key for a counter of free continues after losing, read and written through
	/// mGoDa.getInt and setInt.
	/// </summary>
	public static string string_ThreeTimesPurch = "ThreeTimesOfPurchOnLose";
	
	
	void Awake ()
	{
		// The static flag survives scene loads, so it is cleared here for each new level scene.
		isEndGameNow = false;
		// Must run before setDataOfCashInGameSence, which scales the cash panel by
		// GlobelUICtrl.deleta_X.
		setMyRoot();
		mGoDa.initializeGameData();
		
   		// Registers this controller on the score singleton, which game logic uses to push HUD
   		// updates back here.
   		calScore.gameUICtrl = this;
		changeTheSoundAndMusic();
		showWitchLosePurchse();
	}
	
	/// <summary>
	/// Second setup stage, called from outside after Awake. It needs calScore.calControl for sound
	/// and tool limits. getTheUIButtonComp must run before checkTheToolsIsOpen, because
	/// changeTheColliderOfTools reads myToolsBUtton.
	/// </summary>
	public void laterTheStart()
	{
		mGoDa.clearMyDictionary();
		falseTheCollider();
		changeTheMusicState();
		changeTheSoundState();
		getTheUIButtonComp();
		isToolsCanUse();
		showTheTextInfor();
		checkTheToolsIsOpen();
		getTheGoodsHadPurchse();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The star bar animates only after setTheStarsPosition has set the thresholds. That method
		// sets startUI.
		if (startUI){
			showTheStarSrollBar();
		}
		//TEST
		if (Input.GetKeyDown(KeyCode.A))
		{
			PlayerPrefs.DeleteAll(); //等于还原
		}
	}
	
	/// <summary>
	/// First link of the setup chain. It continues in setWinObjsOrLoseObjsOnStart, then
	/// setGoToNextGameTab, then setTheSweetPos. Each prefab field is replaced by its instance, so
	/// the chain should run once. The GetChild paths rely on the panel prefab's hierarchy, and the
	/// yields spread the work over several frames.
	/// </summary>
	public IEnumerator setDataOfCashInGameSence()
	{
		cashObjs = Instantiate(cashObjs)as GameObject;
		cashObjs.transform.parent = transform.root.GetChild(0);
		cashObjs.transform.localPosition = Vector3.zero;
		// Cash panel scale is the screen factor times 0.8; for example deleta_X 1.5 gives 1.2 on
		// each axis.
		cashObjs.transform.localScale = new Vector3(1f, 1f, 1f) * GlobelUICtrl.deleta_X * 0.8f;
		
		myCashGrid = Instantiate(itemsListCashGrid)as Transform;
		black_Cash = Instantiate(black_Cash)as UISprite;
		black_Cash.transform.parent = cashObjs.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).transform;
		yield return new WaitForFixedUpdate();
		myCashGrid.parent = cashObjs.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		myCashGrid.transform.localScale = new Vector3(1f, 1f, 1f);
		myCashGrid.transform.localPosition = new Vector3(-153f, 100f, 0f);
		yield return new WaitForFixedUpdate();
		Transform temps = Instantiate(cashListItems)as Transform;
		temps.parent = cashObjs.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0);
		temps.transform.localScale = new Vector3(1f, 1f, 1f);
		yield return new WaitForFixedUpdate();
		// Hands the grid, its child count and the cash data count to mGoDa, which prepares the
		// list items that setDataOfTheCashLists reads by index.
		mGoDa.changeTheItemsName(myCashGrid.childCount, myCashGrid, mGoDa.DataOfCash.Count);
		yield return new WaitForEndOfFrame();
		// The panel is built while active and then hidden, and setDataOfTheCashList shows it on
		// demand.
		cashObjs.SetActive(false);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		setDataOfTheCashLists();
		// Marks the list as filled, so later opens of the cash panel only show it.
		isRepositionCash  = true;
		StartCoroutine(setWinObjsOrLoseObjsOnStart());
	}
	
	/// <summary>
	/// Builds the result panel under centerParentPanel and puts the win, lose, star and score parts
	/// under its inner node parentTemp. winOrLoseOrigin runs last because it reads the star objects
	/// made here.
	/// </summary>
	IEnumerator setWinObjsOrLoseObjsOnStart()
	{
		yield return new WaitForEndOfFrame();
		winOrLose = Instantiate(winOrLose)as GameObject;
		winOrLose.transform.parent = centerParentPanel;
		winOrLose.transform.localPosition = Vector3.zero;
		// Zero on x and y hides the panel until callOut_WinOrLose_Objs scales it up; z stays 1.
		winOrLose.transform.localScale = Vector3.zero + new Vector3(0f,0f,1f);
		
		Transform parentTemp = winOrLose.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		yield return new WaitForEndOfFrame();
		win = Instantiate(win)as GameObject;
		win.transform.parent = parentTemp;
		win.transform.localPosition = Vector3.zero + new Vector3(0f,35f,0f);
		win.transform.localScale = Vector3.one * 0.85f;
		yield return new WaitForEndOfFrame();
		winEffect = Instantiate(winEffect)as GameObject;
		winEffect.transform.parent = win.transform;
		winEffect.transform.localPosition = Vector3.zero + new Vector3(0f,-50f,0f);
		winEffect.transform.localScale = Vector3.one;
		yield return new WaitForEndOfFrame();
		winButton = Instantiate(winButton)as GameObject;
		winButton.transform.parent = parentTemp;
		winButton.transform.localPosition = Vector3.zero + new Vector3(0f,-35f,0f);
		winButton.transform.localScale = Vector3.one * 0.8f;
		yield return new WaitForEndOfFrame();
		lose = Instantiate(lose)as GameObject;
		lose.transform.parent = parentTemp;
		lose.transform.localPosition = Vector3.zero + new Vector3(0f,8f,0f);
		lose.transform.localScale = Vector3.one * 0.95f;
		yield return new WaitForEndOfFrame();
		loseButton = Instantiate(loseButton)as GameObject;
		loseButton.transform.parent = parentTemp;
		loseButton.transform.localPosition = Vector3.zero + new Vector3(0f,-5f,0f);
		loseButton.transform.localScale = Vector3.one * 0.7f;
		yield return new WaitForEndOfFrame();
	
		starsObjs = Instantiate(starsObjs)as GameObject;
		starsObjs.transform.parent = parentTemp;
		starsObjs.transform.localPosition = new Vector3(0f, 28f, 0f);
		starsObjs.transform.localScale = Vector3.one * 0.6f;
		yield return new WaitForEndOfFrame();
		starsBackObjs = Instantiate(starsBackObjs)as GameObject;
		starsBackObjs.transform.parent = parentTemp;
		starsBackObjs.transform.localPosition = new Vector3(0f, 28f, 0f);
		starsBackObjs.transform.localScale = Vector3.one * 0.6f;
		yield return new WaitForEndOfFrame();
		
		black_WinOrLose = Instantiate(black_WinOrLose)as UISprite;
		black_WinOrLose.transform.parent = parentTemp;
		black_WinOrLose.transform.localPosition = Vector3.zero;
		black_WinOrLose.transform.localScale = Vector3.one;
		
		yield return new WaitForEndOfFrame();
		star_Effects = Instantiate(star_Effects)as GameObject;
		star_Effects.transform.parent = parentTemp;
		star_Effects.transform.localPosition = Vector3.zero + new Vector3(0f, 20f, 0f);
		star_Effects.transform.localScale = Vector3.one * 0.6f;
		yield return new WaitForEndOfFrame();
		stars_SmallEffect = Instantiate(stars_SmallEffect)as GameObject;
		stars_SmallEffect.transform.parent = parentTemp;
		stars_SmallEffect.transform.localPosition = Vector3.zero + new Vector3(0f, 20f, 0f);
		stars_SmallEffect.transform.localScale = Vector3.one * 0.6f;
		yield return new WaitForEndOfFrame();
		curLevel = Instantiate(curLevel)as UILabel;
		curLevel.transform.parent = parentTemp.GetChild(0);
		curLevel.transform.localPosition = new Vector3(-75f,260f,0f);
		curLevel.transform.localScale = Vector3.one * 1.2f;
		
		yield return new WaitForEndOfFrame();
		lastScore_Text = Instantiate(lastScore_Text)as UILabel;
		lastScore_Text.transform.parent = parentTemp;
		lastScore_Text.transform.localPosition = new Vector3(30f,-163f,0f);
		lastScore_Text.transform.localScale = Vector3.one;
		
		yield return new WaitForEndOfFrame();
		thisTimeScore = Instantiate(thisTimeScore)as UILabel;
		thisTimeScore.transform.parent = parentTemp;
		thisTimeScore.transform.localPosition = new Vector3(-43f,-135f,0f);
		thisTimeScore.transform.localScale = Vector3.one;
		// Bar sprite under the score label; winOrLoseShow swaps its sprite name between win and
		// lose.
		winAndLoseSprite = thisTimeScore.transform.FindChild("Sprite").GetComponent<UISprite>();
		winOrLoseOrigin();
		StartCoroutine(setGoToNextGameTab());
	}
	
	/// <summary>
	/// Builds the next-level panel under the parent of centerParentPanel, hidden at zero scale,
	/// with level number, stars, tasks and best score.
	/// </summary>
	IEnumerator setGoToNextGameTab()
	{
		goStartGameTab = Instantiate(goStartGameTab)as GameObject;
		goStartGameTab.transform.parent = centerParentPanel.parent;
		goStartGameTab.transform.localPosition = Vector3.zero;
		goStartGameTab.transform.localScale = new Vector3(0f, 0f, 1f);
		yield return new WaitForEndOfFrame();
		myLevel = Instantiate(myLevel)as UILabel;
		myLevel.transform.parent = goStartGameTab.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		myLevel.transform.localPosition = new Vector3(0f, 298f, 0f);
		myLevel.transform.localScale = Vector3.one;
		yield return new WaitForEndOfFrame();
		black_GoToNextGame = Instantiate(black_GoToNextGame)as UISprite;
		black_GoToNextGame.transform.parent = myLevel.transform.parent;
		black_GoToNextGame.transform.localPosition = Vector3.zero;
		
		
		yield return new WaitForEndOfFrame();
		stars_GoNextGame = Instantiate(stars_GoNextGame)as GameObject;
		stars_GoNextGame.transform.parent = goStartGameTab.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		stars_GoNextGame.transform.localPosition =  new Vector3(0f, 12f, 0f);
		stars_GoNextGame.transform.localScale =  Vector3.one * 0.6f * 1.2f;
		yield return new WaitForEndOfFrame();
		// starsBackObjs already refers to the instance created in setWinObjsOrLoseObjsOnStart, so
		// that instance is what gets copied here.
		starsBack_GoNext = Instantiate(starsBackObjs)as GameObject;
		starsBack_GoNext.transform.parent = goStartGameTab.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		starsBack_GoNext.transform.localPosition =  new Vector3(0f, 12f, 0f);
		starsBack_GoNext.transform.localScale =  Vector3.one * 0.6f * 1.2f;
		stars_GoNextGame.gameObject.SetActive(false);
		starsBack_GoNext.gameObject.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		// The task group is moved under the panel, not copied, so getNextTaskSprite and
		// backTheStarAlpha change this one object.
		task_GoNextGameObjs.transform.parent = goStartGameTab.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		task_GoNextGameObjs.transform.localScale =  Vector3.one;
		task_GoNextGameObjs.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		myLastScore = Instantiate(myLastScore)as UILabel;
		myLastScore.transform.parent = myLevel.transform.parent;
		myLastScore.transform.localScale = Vector3.one * 1.2f;
		myLastScore.transform.localPosition = new Vector3(27f, -165f, 0f);
		// Earned-star sprites start hidden over visible empty backgrounds. The loop expects
		// starsBack_GoNext to have at least as many children as stars_GoNextGame, and no more than
		// three.
		for (int i = 0; i < stars_GoNextGame.transform.childCount;i++)
		{
			myStarsSprite[i] = stars_GoNextGame.transform.GetChild(i).GetComponent<UISprite>();
			myStarsBackGround[i] = starsBack_GoNext.transform.GetChild(i).GetComponent<UISprite>();
			myStarsBackGround[i].alpha = 1f;
			myStarsSprite[i].alpha = 0f;
		}
		yield return new WaitForEndOfFrame();
		// Needs winEffect, which setWinObjsOrLoseObjsOnStart has already replaced with its
		// instance.
		setTheSweetPos();
	}
	
	/// <summary>
	/// 可以显示第一个购买
	/// </summary>
	public void canShowOtherFirstCash()
	{
		// Runs once per controller. It asks every cash data entry in mGoDa to allow its
		// first-purchase tip.
		if (!isFirstYet)
		{
			if (mGoDa.mySetCashDataLists.Count > 0)
			{
			for (int i = 0; i < mGoDa.mySetCashDataLists.Count; i++)
			{
				mGoDa.mySetCashDataLists[i].canShowTheFirstCashTips();
			}
			}
			isFirstYet = true;
		}
	}
	
	/// <summary>
	/// A scale of 1 opens the panel: it is activated first so the tween is visible. Any other scale
	/// closes it, and the object is deactivated only after 20 frames so the closing tween can
	/// finish.
	/// </summary>
	IEnumerator callOut_WinOrLose_Objs(GameObject obj, float scale, float time, UnityEngine.Vector3 rotationFrom, UnityEngine.Vector3 rotationTo, UISprite mSprite)
	{
		if (scale == 1f)
		{
			obj.SetActive(true);
		}
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin_WinOrLose(obj, scale, time, rotationFrom, rotationTo, mSprite));
		for (int i = 0; i < 20; i++)
		{
		  yield return new WaitForEndOfFrame();
		}
		if (scale == 1f)
		{
			yield return null;
		}
		else
		{
			obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same open and close pattern, using mGoDa.callMyTabelOnTheOrigin. When closing, it first
	/// waits one frame before starting the tween.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj, float scale, float time, UnityEngine.Vector3 rotationFrom, UnityEngine.Vector3 rotationTo, UISprite mSprite)
	{
		if (scale == 1f)
		{
			obj.SetActive(true);
		}
		else
		{
			yield return null;
		}
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj, scale, time, rotationFrom, rotationTo, mSprite));
		for (int i = 0; i < 20; i++)
		{
		  yield return new WaitForEndOfFrame();
		}
		if (scale == 1f)
		{
			yield return null;
		}
		else
		{
			obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Overload without rotation arguments. It waits only 5 frames before deactivating a closed
	/// panel.
	/// </summary>
	IEnumerator callOutObjs_Now(GameObject obj, float scale, float time, UISprite mSprite)
	{
		if (scale == 1f)
		{
			obj.SetActive(true);
		}
		else
		{
			yield return null;
		}
		StartCoroutine(mGoDa.callMyTabelOnTheOrigin(obj, scale, time, mSprite));
		for (int i = 0; i < 5; i++)
		{
		  yield return new WaitForEndOfFrame();
		}
		if (scale == 1f)
		{
			yield return null;
		}
		else
		{
			obj.SetActive(false);
		}
	}

    public void showGameData()
    {
		myScore.text = mGoDa.addCommaInString(calScore.integral);
		// Step mode is shown when the level has no time or has moves. For example totalTime 0 and
		// moves 25 shows steps, while time 90 and moves 0 shows the clock.
		if (calScore.totalTime <= 0 || calScore.totalMoveCount > 0)
		{
			timeObj.SetActive(false);
			stepObj.SetActive(true);
		}
		else
		{
			timeObj.SetActive(true);
			stepObj.SetActive(false);
		}
		
		// TimeSpan(0,0,90) prints "00:01:30"; removing the first three characters leaves "01:30".
		myTime.text = new TimeSpan(0,0, calScore.totalTime).ToString().Remove(0, 3);
		myStep.text = calScore.totalMoveCount.ToString();
		
		// taskCount is set before getTaskSprite and flyTheTaskToTop read it.
		taskCount = calScore.task_key_list.Count;
		getTaskSprite();
		setTheStarsPosition();
    }
	
	/// <summary>
	/// Spaces the task backgrounds 78 units to the left per index (child 2 at x=-156) and renames
	/// each child to its index.
	/// </summary>
	private void setPosOfTaskBack()
	{
		int seneChild = mTransOftaskBack.childCount;
		for (int i = 0; i < seneChild; i++ )
		{
			mTransOftaskBack.GetChild(i).localPosition = new Vector3(-78,0,0) *i;
			mTransOftaskBack.GetChild(i).name = i.ToString();
		}
	}
	
	/// <summary>
	/// Same layout for the tool backgrounds with a 6-unit step.
	/// </summary>
	private void setPosOfToolsBack()
	{
		int seneChild = mTranOfToolsBack.childCount;
		for (int i = 0; i < seneChild; i++ )
		{
			mTranOfToolsBack.GetChild(i).localPosition = new Vector3(-6,0,0) *i;
			mTranOfToolsBack.GetChild(i).name = i.ToString();
		}
	}
	
	/// <summary>
	/// Fills the fixed HUD captions from the text table. Music and sound share entries 67 and 66
	/// for their two states.
	/// </summary>
	void showTheTextInfor()
	{
		this.nameStep.text = chinese.TextInfosLanguage[19];
		this.nameTime.text = chinese.TextInfosLanguage[18];
		this.nameScore.text = chinese.TextInfosLanguage[20];
		
		this.nameTaskScore.text = chinese.TextInfosLanguage[63];
		this.nameOfAddStep.text = chinese.TextInfosLanguage[64];
		this.nameOfAddTime.text= chinese.TextInfosLanguage[65];
		
		this.nameOfMusic_0.text = chinese.TextInfosLanguage[67];
		this.nameOfMusic_1.text = chinese.TextInfosLanguage[66];
		this.nameOfSound_0.text = chinese.TextInfosLanguage[67];
		this.nameOfSound_1.text = chinese.TextInfosLanguage[66];
	}
	
	
	/// <summary>
	/// Turns off the pause colliders. laterTheStart calls this, and they stay off until
	/// startGameNow or a continue turns them back on.
	/// </summary>
	public void falseTheCollider()
	{
		this.stopCollider.enabled = false;
		this.stopCollider_1.enabled = false;
	}
	
	public void trueTheCollider()
	{
		this.stopCollider.enabled = true;
		this.stopCollider_1.enabled = true;
	}
	
	/// <summary>
	/// Slides the task tips in over 0.3 seconds. Tapping is enabled only after the slide, and
	/// backTheTaskTips dismisses the tips by itself after 2 seconds.
	/// </summary>
	public void showTaskTips()
	{
		setBackPos();
		
		TweenPosition.Begin(taskTipsObj, 0.3f, new Vector3(0f, 0f, 0f));
		Invoke("changeTheTaskTipsCollider", 0.3f);
	Invoke("backTheTaskTips", 2f);
	
	}
	void setBackPos()
	{
		// Sets the position of the tips background through mGoDa before the slide starts.
		mGoDa.setBackGroundPos(tipsStartBackObjs.transform, 80f, 0f);
	}
	void changeTheTaskTipsCollider()
	{
		taskTipsObj.GetComponent<Collider>().enabled = true;
	}
	/// <summary>
	/// Dismiss path on the timer. The icons fly to the HUD over 0.9 seconds and the panel drops out
	/// over 3 seconds before it is deactivated.
	/// </summary>
	void backTheTaskTips()
	{
		flyTheTaskToTop(0.9f);
		
		TweenPosition.Begin(taskTipsObj, 3f, new Vector3(0f, -2000f, 0f));
		Invoke("changeTheTaskTipsActivate", 3f);
	}
	/// <summary>
	/// Dismiss path on a tap, with shorter times. isGoGetBefore keeps the game start from being
	/// scheduled twice when both dismiss paths run.
	/// </summary>
	public void backTheTaskTipsNow()
	{
		flyTheTaskToTop(0.48f);
		
		TweenPosition.Begin(taskTipsObj, 0.5f, new Vector3(0f, -2000f, 0f));
		Invoke("changeTheTaskTipsActivate", 0.8f);
	}
	void changeTheTaskTipsActivate()
	{
		this.taskTipsObj.SetActive(false);
		
	}
	/// <summary>
	/// Moves each tip icon onto its HUD slot. The icon is first reparented to this object so it
	/// stays visible when taskTipsObj is deactivated. After the flight it fades out and the HUD
	/// task sprite fades in.
	/// </summary>
	private void flyTheTaskToTop(float time)
	{
		for (int i = 0; i < taskCount;i++ )
		{
			taskTips[i].transform.parent = this.transform;
			iTween.MoveTo(taskTips[i].gameObject, taskAll[i].transform.position, time);
			iTween.ScaleTo(taskTips[i].gameObject, taskAll[i].transform.localScale * 0.82f, time);
			iTween.ScaleTo(taskTips[i].transform.GetChild(0).gameObject, taskAll[i].transform.localScale * 1.35f, 6f);
			StartCoroutine(backToTaskTips(time, taskTips[i].gameObject, 0f, 0f));
			StartCoroutine(backToTaskTips(time, myTaskSprite[i].gameObject, 0f, 1f));
		}
		// Start is scheduled only on the first dismissal. With a pre-game purchase and time 0.9,
		// the purchases fly at 0.2 seconds and the game starts at 2.2 seconds; without one, the
		// game starts at 0.7 seconds.
		if (!isGoGetBefore)
		{
			if (isHasPurchse() != 0)
			{
				Invoke("flyTheGetBefore", time - 0.7f);
				Invoke("startGameNow", time - 0.7f + 2f);
			}
			else
			{
				Invoke("startGameNow", time - 0.2f);
			}
			isGoGetBefore = true;
		}
	}
	/// <summary>
	/// Waits for the flight to end, then starts an alpha tween; a duration of 0 makes the change
	/// instant.
	/// </summary>
	IEnumerator backToTaskTips(float delay, GameObject obj,float time, float aph)
	{
		yield return new WaitForSeconds(delay);
		TweenAlpha.Begin(obj, time, aph);
		yield return null;
	}
	
	/// <summary>
	/// Enables the pause colliders and calls calControl.startGame only on the first call, guarded
	/// by canStartGameNow.
	/// </summary>
	void startGameNow()
	{
		if (!canStartGameNow)
		{
				trueTheCollider();
				
				calScore.calControl.startGame();
				
				canStartGameNow = true;
		}
		else
		{
			return;
		}
	}
	
	public void updateIntegralData()
    {
        myScore.text = mGoDa.addCommaInString(calScore.integral);
    }
	
	/// <summary>
	/// Hides all three stars and computes the thresholds as fractions of the top score. For example
	/// thresholds {1000, 2000, 4000} give 0.25, 0.5 and 1. The stars are placed by
	/// mGoDa.getMyAxis_X and getMyAxis_Y at radius 75, the backs 1.5 units higher. Then the bar
	/// animation is enabled.
	/// </summary>
	private void setTheStarsPosition()
	{
		
		starsLight[2].alpha = 0f;
		starsLight[1].alpha = 0f;
		starsLight[0].alpha = 0f;
		posLimit1 = calScore.integral_123[0] * 1f / calScore.integral_123[2];
		posLimit2 = calScore.integral_123[1] * 1f / calScore.integral_123[2];
		posLimit3 = calScore.integral_123[2] * 1f / calScore.integral_123[2];
		starsLight[0].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[0],75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[0], 75f), 0f);
		starsLight[1].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[1], 75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[1], 75f), 0f);
		starsLight[2].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[2], 75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[2], 75f), 0f);
		starsBackOfLight[0].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[0],75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[0], 75f) + 1.5f, 0f);
		starsBackOfLight[1].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[1], 75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[1], 75f) + 1.5f, 0f);
		starsBackOfLight[2].transform.localPosition = new Vector3(mGoDa.getMyAxis_X(calScore.integral_123[2], calScore.integral_123[2], 75f), mGoDa.getMyAxis_Y(calScore.integral_123[2], calScore.integral_123[2], 75f) + 1.5f, 0f);
		startUI = true;
		starObj.SetActive(true);
		for (int i = 0; i< 3; i++)
		{
			// Caches each star's first child as its glow effect for showTheStarsLightEffect.
			effect_StarsLight[i] = starsLight[i].transform.GetChild(0).gameObject;
		}
	}
	private void showTheStarSrollBar()
	{
		
		// Eases the shown score toward the real score at a rate of twice the frame time. The fill
		// is the eased score divided by the top threshold; for example 2100 out of 4000 gives
		// 0.525.
		curScore = Mathf.Lerp(curScore, calScore.integral, Time.deltaTime * 2f);
		myStarGress.fillAmount = curScore / calScore.integral_123[2];
		
		// The stars light in order: a star is checked only if the one before it is lit. An early
		// return keeps startUI set while the fill is below the next threshold, so the bar keeps
		// updating.
		if (myStarGress.fillAmount >= posLimit1)
		{
			starsLight[0].color = Color.white;
			starsLight[0].alpha = 1f;
			showTheStarsLightEffect(0);
			if (myStarGress.fillAmount >= posLimit2)
			{
				starsLight[1].color = Color.white;
				starsLight[1].alpha = 1f;
				showTheStarsLightEffect(1);
				if (posLimit3 == 1f)
				{
					if (myStarGress.fillAmount >= posLimit3)
					{
						starsLight[2].color = Color.white;
						starsLight[2].alpha = 1f;
						showTheStarsLightEffect(2);
					}
				}
				else
				{
					if (myStarGress.fillAmount >= posLimit3)
					{
						starsLight[2].color = Color.white;
						starsLight[2].alpha = 1f;
						showTheStarsLightEffect(2);
					}
					else
					{
						return;
					}
				}
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
		// Once the fill reaches 1, all three stars are lit, so the bar is clamped and the
		// per-frame update stops.
		if (myStarGress.fillAmount >= 1f)
		{
			startUI = false;
			myStarGress.fillAmount = 1f;
		}
	}
	
	void showTheStarsLightEffect(int index)
	{
		// effect_StarsLight is filled only by setTheStarsPosition, so a star glows only after that
		// method has run.
		if (effect_StarsLight[index] != null)
		{
			effect_StarsLight[index].SetActive(true);
		}
		else
		{
			return;
		}
	}
	/// <summary>
	/// 更新步数和时间的显示数据
	/// </summary>
	public void updateTimeOrStepData()
	{
		// Same "mm:ss" formatting as in showGameData.
		myTime.text = new TimeSpan(0,0, calScore.totalTime).ToString().Remove(0, 3);
		myStep.text = calScore.totalMoveCount.ToString();
	}
	/// <summary>
	/// 更新每个关卡的数据
	/// </summary>
	/// <param name="key"></param>
	public void updateOneTaskData(string key)
	{
		// A key missing from taskHashNew means the task is done: the counter shows 0 and the tick
		// appears. The key must have been registered by getTaskSprite, because the taskLabel
		// indexer throws for unknown keys.
		taskLabel[key].text = calScore.taskHashNew.Contains(key) ? calScore.taskHashNew[key].ToString() : "0";
		if (!calScore.taskHashNew.Contains(key))
		{
			showTheTaskEnd(key);
		}
	}
	
	/// <summary>
	/// 图片显示
	/// </summary>
	private void getTaskSprite()
	{

		if (taskCount == 3)
		{
			for (int i=0; i< taskCount; i++ )
			{
				if (calScore.taskHashNew.ContainsKey(calScore.task_key_list[i]))
				{
					taskAll[i].SetActive(true);
					taskTipsAll[i].SetActive(true);
					// For three tasks the tips sit at x = -125·(i-1)·(-1)^i, which gives 125, 0
					// and -125.
					taskTipsAll[i].transform.localPosition = new Vector3(-125 * (i-1) * Mathf.Pow(-1, i), 0, 0);
					myTaskSprite[i].alpha = 0f;
					showTheName(myTaskSprite[i], calScore.task_key_list[i]);
					showTheName(taskTips[i], calScore.task_key_list[i]);
					myTask[i].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
					taskTip[i].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
					taskLabel.Add(calScore.task_key_list[i], myTask[i]);
					taskList.Add(calScore.task_key_list[i], haveDoneTheTask[i].gameObject);
				}
			}
		}
		else if (taskCount == 2)
		{
			for (int i = 0; i < taskCount;i++)
			{
				if (calScore.taskHashNew.ContainsKey(calScore.task_key_list[i]))
				{
					taskAll[i].SetActive(true);
					taskTipsAll[i].SetActive(true);
					// For two tasks the tips sit at x = -80·(-1)^i, which gives -80 and 80.
					taskTipsAll[i].transform.localPosition = new Vector3(-80 * Mathf.Pow(-1, i), 0, 0);
					showTheName(myTaskSprite[i],calScore.task_key_list[i]);
					myTaskSprite[i].alpha = 0f;
					showTheName(taskTips[i], calScore.task_key_list[i]);
					myTask[i].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
					taskTip[i].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
					taskLabel.Add(calScore.task_key_list[i], myTask[i]);
					taskList.Add(calScore.task_key_list[i], haveDoneTheTask[i].gameObject);
				}
			}	
		}
		else if (taskCount == 1)
		{
			if (calScore.taskHashNew.ContainsKey(calScore.task_key_list[0]))
			{
				taskAll[0].SetActive(true);
				taskTipsAll[0].SetActive(true);
				showTheName(myTaskSprite[0],calScore.task_key_list[0]);
				myTaskSprite[0].alpha = 0f;
				showTheName(taskTips[0], calScore.task_key_list[0]);
				myTask[0].text = calScore.taskHashNew[calScore.task_key_list[0]].ToString();
				taskTip[0].text = calScore.taskHashNew[calScore.task_key_list[0]].ToString();
				taskLabel.Add(calScore.task_key_list[0], myTask[0]);
				taskList.Add(calScore.task_key_list[0], haveDoneTheTask[0].gameObject);
			}
		}
		else if (taskCount == 0)
		{
			// With no item tasks, a score task shows the first threshold as its target and gets a
			// tick under the key "jifen". A find-target level shows the fourth tip slot.
			if (calScore.isIntegralTask)
			{
				scoreTaskLabel.text = calScore.integral_123[0].ToString();
				scoreTaskEndLabel.text = calScore.integral_123[0].ToString();
				scoreTaskObjs.SetActive(true);
				scoreTaskEndLabel.gameObject.SetActive(true);
			taskList.Add("jifen", haveDoneTheTask[3].gameObject);
			}
			if (calScore.isFindTarget)
			{
				taskTipsAll[3].SetActive(true);
			}
		}
		nameOfTaskTips.text = calScore.taskExplain;
	}
	
	public void showTheName(UISprite spr, string name)
	{
		// Changes the sprite only when the atlas has a sprite with that name; otherwise the sprite
		// is left as it was. The new sprite is then resized through mGoDa.changeTheSpriteSize.
		if (spr.atlas.GetSprite(name) != null)
		{
			spr.spriteName = name;
			mGoDa.changeTheSpriteSize(spr,0, 128);
		}
	}
	
	/// <summary>
	/// Caches the three star sprites, their backs and both effect sets. It hides the earned stars,
	/// moves the effects onto the stars, and hides all win and lose parts until winOrLoseShow picks
	/// one.
	/// </summary>
	void winOrLoseOrigin()
	{
		for(int i =0; i < 3;i++)
		{
			this.stars_Effect[i] = star_Effects.transform.GetChild(i).gameObject;
			this.stars_Small_Effects[i] = stars_SmallEffect.transform.GetChild(i).gameObject;
			this.starsGameGet[i] = starsObjs.transform.GetChild(i).GetComponent<UISprite>();
			this.starsGetBacks[i] = starsBackObjs.transform.GetChild(i).GetComponent<UISprite>();
			this.starsGameGet[i].alpha = 0f;
			stars_Effect[i].transform.localPosition = starsGameGet[i].transform.localPosition;
			stars_Small_Effects[i].transform.localPosition = starsGameGet[i].transform.localPosition;
		}
		win.SetActive(false);
		winButton.SetActive(false);
		lose.SetActive(false);
		loseButton.SetActive(false);
	}
	
	public void winOrLoseShow(bool isWin)
	{
		// On a boss win the pass key is saved with the boss index. Boss results hide the number
		// label and show its child instead.
		if (calScore.isBoss)
		{
			if (isWin)
			{
				keyPassBossNow = GlobelUICtrl.string_BossKey_Pass + calScore.curLevel;
				mGoDa.setInt(keyPassBossNow, calScore.curLevel);
				
			}
			curLevel.text = string.Empty;
			tempWinObjs = curLevel.transform.GetChild(0).gameObject;
			tempWinObjs.SetActive(true);
			tempWinObjs.transform.localPosition = new Vector3(0f, -9f, 0f);
			// The best score is shown only when the saved list reaches this index; otherwise the
			// label shows "0".
			if (mGoDa.ScoreInSignleBossLevel.Count > calScore.curLevel)
			{
				lastScore_Text.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleBossLevel[calScore.curLevel]);
			}
			else
			{
				 lastScore_Text.text = "0";
			}
		}
		else
		{
			// curLevel counts from zero, so level index 4 is shown as 5.
			curLevel.text = (calScore.curLevel + 1).ToString();
			if (mGoDa.ScoreInSignleLevel.Count > calScore.curLevel)
			{
				lastScore_Text.text = mGoDa.addCommaInString(mGoDa.ScoreInSignleLevel[calScore.curLevel]);
			}
			else
			{
				lastScore_Text.text = "0";
			}
		}
		thisTimeScore.text = mGoDa.addCommaInString(calScore.integral);
		if (isWin)
		{
			if (winAndLoseSprite != null)
			{
				winAndLoseSprite.spriteName = "jiesuan_fentiao";
			}
			win.SetActive(true);
			winButton.SetActive(true);
			StartCoroutine(callOut_WinOrLose_Objs(winOrLose, 1f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
			StartCoroutine(mGoDa.playGetStarsSound(starsGameGet, calScore.starNumber, starsGetBacks));
			
			// Below three stars, each earned star gets the big effect. With three stars the first
			// two get the big effect, and after 1 second all three get the small effect. For
			// example starNumber 2 lights big effects 0 and 1.
			if (calScore.starNumber < 3)
			{
				StartCoroutine(showGetStarsEffect(stars_Effect, calScore.starNumber));
			}
			else
			{
				StartCoroutine(showGetStarsEffect(stars_Effect, calScore.starNumber - 1));
				StartCoroutine(showGetStarsEffect_Affter(stars_Small_Effects, calScore.starNumber, 1f));
			}
		}
		else
		{
			StartCoroutine(callOut_WinOrLose_Objs(winOrLose, 1f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
			if (winAndLoseSprite != null)
			{
				winAndLoseSprite.spriteName = "jiesuan_fentiao_an";
			}
			lose.SetActive(true);
			loseButton.SetActive(true);
			// On a loss the panel's buttons are turned on after 0.2 seconds.
			StartCoroutine(mGoDa.openTheButtonsTrue(winOrLose, 0.2f));
		}
	}
	
	/// <summary>
	/// Shows one effect every 0.3 seconds. Below three stars this coroutine also shakes the camera
	/// and throws the sweets; with three stars showGetStarsEffect_Affter does that. The buttons are
	/// enabled after 0.4 seconds.
	/// </summary>
	IEnumerator showGetStarsEffect(GameObject[] objs, int index)
	{
		for (int i = 0; i < index; i++)
		{
			yield return new WaitForSeconds(0.3f);
			objs[i].SetActive(true);
		}
		if (calScore.starNumber < 3)
		{
			yield return new WaitForSeconds(0.2f);
			iTween.ShakePosition(mCamera.gameObject, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.2f, "islocal", true));
			StartCoroutine(playMySweetAnimation());
		}
		StartCoroutine(mGoDa.openTheButtonsTrue(winOrLose, 0.4f));
	}
	/// <summary>
	/// Waits for the delay, then turns on one effect per frame before the shake and the sweets
	/// animation.
	/// </summary>
	IEnumerator showGetStarsEffect_Affter(GameObject[] objs, int index, float delay)
	{
		yield return new WaitForSeconds(delay);
		for (int i = 0; i < index; i++)
		{
			yield return new WaitForEndOfFrame();
			objs[i].SetActive(true);
		}
		iTween.ShakePosition(mCamera.gameObject, iTween.Hash("amount", Vector3.one * 0.02f, "time", 0.2f, "islocal", true));
		StartCoroutine(playMySweetAnimation());
	}
	/// <summary>
	/// Records each sweet's resting position and then gathers all of them at (0,50,0), so the win
	/// animation bursts them out again. Running it twice would throw on the repeated dictionary
	/// keys.
	/// </summary>
	private void setTheSweetPos()
	{
		int count = winEffect.transform.childCount;
		sweets = new Transform[count];
		for (int i = 0; i< count; i++)
		{
			sweets[i] = winEffect.transform.GetChild(i);
			sweetsPos.Add(i, sweets[i].localPosition);
		}
		setZero();
	}
	private void setZero()
	{
		int count = sweets.Length;
		for (int i = 0; i < count;i++ )
		{
			sweets[i].localPosition = Vector3.zero + new Vector3(0f, 50f, 0f);
		}
	}
	
	/// <summary>
	/// Starts one tween per sweet. Each waits 0.1 seconds and then moves back to its recorded
	/// position over 0.5 seconds.
	/// </summary>
	IEnumerator playMySweetAnimation()
	{
		yield return new WaitForSeconds(0f);
		int coount = sweets.Length;
		for (int i = 0; i < coount;i++ )
		{
			StartCoroutine(moveAndPalyAnimation(sweets[i], i));
		}
	}
	IEnumerator moveAndPalyAnimation(Transform mTran, int i)
	{
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(mTran.gameObject, iTween.Hash("position", sweetsPos[i], "time", 0.5f, "islocal", true));
		yield return null;
	}
	public void showTheTaskEnd(string key)
	{
		// Keys that were never registered by getTaskSprite are ignored.
		if (taskList.ContainsKey(key))
		{
			taskList[key].SetActive(true);
		}
		else
		{
			return;
		}
	}
	
	public void goNextLevel()
	{
		// Acts only while the highest reached level is within CalControl.maxLevel. Levels come in
		// chapters of 15, and a boss is addressed by its chapter number (curLevel/15) instead of a
		// level index.
		if (calScore.MaxLevel <= CalControl.maxLevel)
		{
			GlobelUICtrl.bigMapKey = "flyTheLockAwayFromTheBigMap" + calScore.MaxLevel;
			// This branch runs when the highest level is a multiple of 15.
			if ((calScore.MaxLevel % 15) == 0)
			{
				if (calScore.isBoss)
				{
					// After the last boss the game ends. Otherwise the next normal level is
					// (boss+1)·15; for example boss 0 leads to level index 15, shown as 16.
					if ((calScore.curLevel + 1) * 15 == CalControl.maxLevel)
					{
						endGame();
					}
					else
					{
						calScore.curLevel = (calScore.curLevel + 1) * 15;
						// The next level opens here only if the map key for it is already set;
						// otherwise the scene goes to the level map.
						if (!mGoDa.hasKey(GlobelUICtrl.bigMapKey))
						{
							isEndGameNow = true;
							StartLoading.sl.load("LevelSelectMap");
						}
						else
						{
							showPassBossStartGameData();
						}
					}
				}
				else
				{
					// Level index 14 is the last of chapter 0, so curLevel becomes 14/15 = 0, the
					// boss index. Boss data is loaded only if that boss's key exists.
					if ((calScore.curLevel + 1) % 15 == 0 && calScore.curLevel != 0)
					{
						calScore.curLevel = calScore.curLevel/15;
						keyBossNow = GlobelUICtrl.string_BossKey + calScore.curLevel;
						if (!mGoDa.hasKey(keyBossNow))
						{
							StartLoading.sl.load("LevelSelectMap");
						}
						else
						{
							calScore.isBoss = true;
							chinese.readBossData();
							showStartGameData();
						}
					}
					else
					{
						showStartGameData();
					}
				}
			}
			else
			{
				// Sends the player to the map while the shop guide level is reached and its guide
				// key is not yet set.
				if (mGoDa.getInt("MaxLevel", 1) == GuidetNoviceMap.levelShop && !mGoDa.hasKey(GuidetNoviceMap.key_level_15))
				{
					StartLoading.sl.load("LevelSelectMap");
				}
				else
				{
					if (calScore.isBoss)
					{
						// From a boss, the next level index is (boss+1)·15, and its map key
						// decides which start method runs.
						calScore.curLevel = (calScore.curLevel + 1) * 15;
						GlobelUICtrl.bigMapKey = "flyTheLockAwayFromTheBigMap" + calScore.curLevel;
						if (mGoDa.hasKey(GlobelUICtrl.bigMapKey))
						{
							 showPassBossStartGameData();
						}
						else
						{
							if ((calScore.curLevel + 1) % 15 == 0 && calScore.curLevel != 0)
							{
							calScore.curLevel = calScore.curLevel / 15;
							keyBossNow = GlobelUICtrl.string_BossKey + calScore.curLevel;
								if (mGoDa.hasKey(keyBossNow))
								{
									calScore.isBoss = true;
									chinese.readBossData();
									showStartGameData();
								}
								else
								{
									showStartGameData();
								}
							}
							else
							{
								showPassBossStartGameData();
							}
						}
					}
					else
					{
						// Same chapter-end check as above, except that a missing boss key leads to
						// the map.
						if ((calScore.curLevel + 1) % 15 == 0 && calScore.curLevel != 0)
						{
							calScore.curLevel = calScore.curLevel/15;
							keyBossNow = GlobelUICtrl.string_BossKey + calScore.curLevel;
							if (mGoDa.hasKey(keyBossNow))
							{
								calScore.isBoss = true;
								chinese.readBossData();
								showStartGameData();
							}
							else
							{
								StartLoading.sl.load("LevelSelectMap");
							}
						}
						else
						{
							showStartGameData();
						}
					}
				}
			}
		}
		else
		{
			return;
		}
	}
	
	public void againThisLevel()
	{
		// changeEnergy is called first; the level reloads only if infinite energy is flagged or
		// energy is above zero. Otherwise operators 2 and 3 get the in-game energy panel and other
		// operators get the energy package.
		calScore.calControl.winOrLost.changeEnergy();
		if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) != 0 || mGoDa.pullIntData(KeyType.ENERGY) > 0)
				{
					StartLoading.sl.load("xiao3");
				}
				else
				{
					if (DontDestroyObj.ddo.Operator == 2 || DontDestroyObj.ddo.Operator == 3)
					{
						purchseTheEnegry();
					}
					else
					{
						SendPackage.sp.showEnergyPackage();
					}
				}
	}
	public void endGame()
	{
		// Marks the exit before the map scene loads.
		isEndGameNow = true;
		calScore.calControl.winOrLost.changeEnergy();
		StartLoading.sl.load("LevelSelectMap");
	}
	
	/// <summary>
	/// Pause toggle that does not open the pause panel.
	/// </summary>
	public void stopTheGameOnNewMethod()
	{
		if (!isStop)
		{
			stopState();
		}
		else
		{
			endStopState();
		}
		isStop = !isStop;
	}
	
	public void stopTheGame()
	{
		// The pause panel opens in 0.1 seconds and the game stops 0.12 seconds later, just after
		// the tween.
		StartCoroutine(callOutObjs_Now(stopTabObjs, 1f, 0.1f, Vector3.zero, Vector3.zero, black_StopTab));
		Invoke("stopState", 0.12f);
	}
	
	void stopState()
	{
		calScore.isStart = false;
	}
	
	/// <summary>
	/// Play resumes first; the panel then closes and is deactivated after its frames pass.
	/// </summary>
	public void endStopTheGame()
	{
		endStopState();
		StartCoroutine(callOutObjs_Now(stopTabObjs, 0f, 0.05f, black_StopTab));
	}
	
	void endStopState()
	{
		calScore.isStart = true;
	}
	
	public void changeTheGameSpeedStates()
	{
		// Restores the saved time scale and preselects its toggle. Only the three stored values 1,
		// 1.5 and 2 match a toggle, and the setters below store exactly these literals.
		Time.timeScale = mGoDa.getFloat("GameTimeScale", 1f);
		if (Time.timeScale == 1f)
		{
			speedToggle[0].startsActive = true;
		}
		else if(Time.timeScale == 1.5f)
		{
			speedToggle[1].startsActive = true;
		}
		else if(Time.timeScale == 2f)
		{
			speedToggle[2].startsActive = true;
		}
	}
	
	public void changeTheGameSpeed_0()
	{
		Time.timeScale = 1f;
		mGoDa.setFloat("GameTimeScale", 1f);
	}
	public void changeTheGameSpeed_1()
	{
		Time.timeScale = 1.5f;
		mGoDa.setFloat("GameTimeScale", 1.5f);
	}
	public void changeTheGameSpeed_2()
	{
		Time.timeScale = 2f;
		mGoDa.setFloat("GameTimeScale", 2f);
	}
	
	void changeTheSoundAndMusic()
	{
		// A saved state of 1 makes the toggle start off, and 0 makes it start on.
		mGoDa.getTheMusicAndSoundState();
		if (mGoDa.MusicState == 1)
		{
			myMusic.startsActive = false;
		}
		else
		{
			myMusic.startsActive = true;
		}
		if (mGoDa.SoundState == 1)
		{
			mySound.startsActive = false;
		}
		else
		{
			mySound.startsActive = true;
		}
	}
	void changeTheMusicState()
	{
		// The saved 0/1 state is passed directly as the volume.
		calScore.calControl.soundControl.changeBGVolume(mGoDa.MusicState);
		calScore.calControl.soundControl.changeGameVolume(mGoDa.SoundState);
		// State 0 shows the second sprite and sets the toggle to true.
		if (mGoDa.MusicState == 0)
		{
			musicSprite[0].SetActive(false);
			musicSprite[1].SetActive(true);
			myMusic.value = true;
		}
		else
		{
			musicSprite[1].SetActive(false);
			musicSprite[0].SetActive(true);
			myMusic.value = false;
		}
	}
	
	void changeTheSoundState()
	{
		if (mGoDa.SoundState == 0)
		{
			soundSprite[0].SetActive(false);
			soundSprite[1].SetActive(true);
			mySound.value = true;
			// Game sound volume is 0 when the sound state is 0 and 1 otherwise.
			calScore.calControl.soundControl.changeGameVolume(0f);
		}
		else
		{
			soundSprite[1].SetActive(false);
			soundSprite[0].SetActive(true);
			mySound.value = false;
			calScore.calControl.soundControl.changeGameVolume(1f);
		}
	}
	/// <summary>
	/// 更换音乐
	/// </summary>
	public void changTheMusic()
	{
		// Flips the state between 0 and 1, applies it, and saves it.
		mGoDa.MusicState = mGoDa.MusicState == 0 ? 1 : 0;
		changeTheMusicState();
		calScore.calControl.soundControl.changeBGVolume(mGoDa.MusicState);
		mGoDa.setTheMusicAndSoundState();
	}
	/// <summary>
	/// 更换音效
	/// </summary>
	public void changTheSound()
	{
		mGoDa.SoundState = mGoDa.SoundState == 0 ? 1 : 0;
		changeTheSoundState();
		calScore.calControl.soundControl.changeGameVolume(mGoDa.SoundState);
		mGoDa.setTheMusicAndSoundState();
	}
	
	/// <summary>
	/// 获得按钮
	/// </summary>
	void getTheUIButtonComp()
	{
		// Caches each tool collider's UIButton so later code can recolor it and set its state.
		for (int i=0; i< 5; i++)
		{
			myToolsBUtton[i] = toolsCollider[i].GetComponent<UIButton>();
		}
	}
	
	public void isToolsLocked()
	{}

	public void isToolsCanUse()
	{
		// Refreshes the coin count in all three money labels.
		myAllMoney_2.text = (mGoDa.pullIntData(KeyType.MONEY)).ToString();
		myAllMoney_3.text = (mGoDa.pullIntData(KeyType.MONEY)).ToString();
		myAllMoney_4.text = (mGoDa.pullIntData(KeyType.MONEY)).ToString();
		
		daoJu_1.text = (mGoDa.pullIntData(KeyType.TOOLS_CHUIZI)) + string.Empty;
		daoJu_2.text = (mGoDa.pullIntData(KeyType.TOOLS_SHUAXIN)) + string.Empty;
		daoJu_3.text = (mGoDa.pullIntData(KeyType.TOOLS_HENGSHU)) + string.Empty;
		daoJu_4.text = (mGoDa.pullIntData(KeyType.TOOLS_JIAOHUAN)) + string.Empty;
		daoJu_5.text = (mGoDa.pullIntData(KeyType.TOOLS_JEWEL)) + string.Empty;
		
		// A tool's "+" button is visible only when none of that tool is owned. These button slots
		// follow the order SHUAXIN, CHUIZI, HENGSHU, JIAOHUAN, JEWEL.
		if (mGoDa.pullIntData(KeyType.TOOLS_SHUAXIN) == 0)
		{
			toolsAddButton[0].alpha = 1f;
		}
		else
		{
			toolsAddButton[0].alpha = 0f;
		}
		if (mGoDa.pullIntData(KeyType.TOOLS_CHUIZI) == 0)
		{
			toolsAddButton[1].alpha = 1f;
		}
		else
		{
			toolsAddButton[1].alpha = 0f;
		}
		if (mGoDa.pullIntData(KeyType.TOOLS_HENGSHU) == 0)
		{
			toolsAddButton[2].alpha = 1f;
		}
		else
		{
			toolsAddButton[2].alpha = 0f;
		}
		if (mGoDa.pullIntData(KeyType.TOOLS_JIAOHUAN) == 0)
		{
			toolsAddButton[3].alpha = 1f;
		}
		else
		{
			toolsAddButton[3].alpha = 0f;
		}
		if (mGoDa.pullIntData(KeyType.TOOLS_JEWEL) == 0)
		{
			toolsAddButton[4].alpha = 1f;
		}
		else
		{
			toolsAddButton[4].alpha = 0f;
		}
	}
	
	public void changeTheColliderOfTools(int key, bool state, UIButtonColor.State bst)
	{
		// A locked slot is greyed and shown as Disabled, but its collider stays on so taps still
		// reach the handler that shows the lock text. The state and bst arguments are then
		// ignored. An unlocked slot is white and takes both arguments.
		if (strs_ToolsKey[key] == string.Empty)
		{
			myToolsBUtton[key].defaultColor = Color.white;
		}
		else
		{
			myToolsBUtton[key].defaultColor = Color.grey;
			toolsCollider[key].enabled = true;
			myToolsBUtton[key].SetState(UIButtonColor.State.Disabled, false);
			return;
		}
		toolsCollider[key].enabled = state;
		myToolsBUtton[key].SetState(bst, state);
	}
	/// <summary>
	/// 显示道具被使用
	/// </summary>
	/// <param name="index"></param>
	/// <param name="state"></param>
	public void changeTheStateOfUseTools(int index, bool state)
	{
		myToolsTexture[index].SetActive(state);
	}
	
	/// <summary>
	/// Reads each tool's lock text into the slot order used by the tool buttons; an empty text
	/// means unlocked.
	/// </summary>
	private void checkTheToolsKeyIsSure()
	{
		strs_ToolsKey[0] = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_CHUIZI);
		strs_ToolsKey[1] = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_HENGSHU);
		strs_ToolsKey[2] = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JIAOHUAN);
		strs_ToolsKey[3] = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_SHUAXIN);
		strs_ToolsKey[4] = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JEWEL);
	}
	
	private void checkTheToolsIsOpen()
	{
		checkTheToolsKeyIsSure();
		// Shows the lock for each slot that has a lock text and disables that slot.
		for (int i= 0; i< 5; i++)
		{
			if (strs_ToolsKey[i] == string.Empty)
			{
				myToolsLocks[i].SetActive(false);
				changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
			}
			else
			{
				myToolsLocks[i].SetActive(true);
				changeTheColliderOfTools(i, false, UIButtonColor.State.Disabled);
			}
		}
	}
	
	//点击解锁按钮弹出来
	public void openTheToolsLock(KeyType mTools)
	{
		// Maps the tool type to its button slot, in the same order as strs_ToolsKey.
		if (mTools == KeyType.TOOLS_CHUIZI)
		{
			StartCoroutine(openBossButtonAnimation(0));
		}
		if (mTools == KeyType.TOOLS_SHUAXIN)
		{
			StartCoroutine(openBossButtonAnimation(3));
		}
		if (mTools == KeyType.TOOLS_HENGSHU)
		{
			StartCoroutine(openBossButtonAnimation(1));
		}
		if (mTools == KeyType.TOOLS_JIAOHUAN)
		{
			StartCoroutine(openBossButtonAnimation(2));
		}
		if (mTools == KeyType.TOOLS_JEWEL)
		{
			StartCoroutine(openBossButtonAnimation(4));
		}
	}
	
	/// <summary>
	/// Shows the unlock effect and hides the lock. The lock texts are read again, so the slot
	/// counts as unlocked only if getToolsLimitExplain now returns empty.
	/// </summary>
	IEnumerator openBossButtonAnimation(int index) 
	{
		myTools_Locks_Effect[index].SetActive(true);
		this.myToolsLocks[index].SetActive(false);
		checkTheToolsKeyIsSure();
		changeTheColliderOfTools(index, true, UIButtonColor.State.Normal);
		yield return null;
	}
	
	/// <summary>
	/// A locked tool shows its lock text. An unlocked one acts only while the board is idle: it is
	/// used if owned, or bought quickly with shop row 3. Any running hint bounce is then stopped.
	/// The sibling methods differ only in tool type, shop row (0, 6, 9, 12) and slot.
	/// </summary>
	public void useMyTools_1()
	{
		 string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_CHUIZI);
		if (mStr == string.Empty)
		{
			if (isStick())
			{
				if (mGoDa.pullIntData(KeyType.TOOLS_CHUIZI) > 0)
				{
					calScore.calControl.useTools.selectMissObs();
				}
				else
				{
					payForMyToolsQuickly(3, KeyType.TOOLS_CHUIZI);
				}
				stopTheToolsAnimation();
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 0);
		}
	}
	
	public void useMyTools_2()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_SHUAXIN);
		if (mStr == string.Empty)
		{
			if (isStick())
			{
				if (mGoDa.pullIntData(KeyType.TOOLS_SHUAXIN) > 0)
				{
					calScore.calControl.useTools.selectRefresh();
				}
				else
				{
					payForMyToolsQuickly(0, KeyType.TOOLS_SHUAXIN);
				}
				stopTheToolsAnimation();
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 3);
		}
	}
	public void useMyTools_3()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_HENGSHU);
		if (mStr == string.Empty)
		{
			if (isStick())
			{
				if (mGoDa.pullIntData(KeyType.TOOLS_HENGSHU) > 0)
				{
					calScore.calControl.useTools.selectHV();
				}
				else
				{
					payForMyToolsQuickly(6, KeyType.TOOLS_HENGSHU);
				}
				stopTheToolsAnimation();
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 1);
		}
	}
	public void useMyTools_4()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JIAOHUAN);
		if (mStr == string.Empty)
		{
			if (isStick())
			{
				if (mGoDa.pullIntData(KeyType.TOOLS_JIAOHUAN) > 0)
				{
					
					calScore.calControl.useTools.selectExchangeTools();
				}
				else
				{
					payForMyToolsQuickly(9, KeyType.TOOLS_JIAOHUAN);
				}
				stopTheToolsAnimation();
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 2);
		}
	}
	public void useMyTools_5()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JEWEL);
		if (mStr == string.Empty)
		{
			if (isStick())
			{
				if (mGoDa.pullIntData(KeyType.TOOLS_JEWEL) > 0)
				{
					calScore.calControl.useTools.changeJewel();
				}
				else
				{
					payForMyToolsQuickly(12, KeyType.TOOLS_JEWEL);
				}
				stopTheToolsAnimation();
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 4);
		}
	}
	/// <summary>
	/// Opens the tool purchase panel only when the board is idle, the slot is unlocked and enabled,
	/// and no guide is running. Otherwise a locked tool shows its text.
	/// </summary>
	public void showToolsInformations_1()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_CHUIZI);
		if (mStr == string.Empty)
		{
			if (isStick() && !myToolsLocks[0].activeSelf && toolsCollider[0].enabled && !GuidetNovice.isLeading)
			{
				callPurchShopAndBoxData(3, KeyType.TOOLS_CHUIZI);
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 0);
		}
	}
	public void showToolsInformations_2()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_SHUAXIN);
		if (mStr == string.Empty)
		{
			if (isStick() && !myToolsLocks[3].activeSelf && toolsCollider[3].enabled && !GuidetNovice.isLeading)
			{
				callPurchShopAndBoxData(0, KeyType.TOOLS_SHUAXIN);
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 3);
		}
	}
	public void showToolsInformations_3()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_HENGSHU);
		if (mStr == string.Empty)
		{
			if (isStick() && !myToolsLocks[1].activeSelf && toolsCollider[1].enabled && !GuidetNovice.isLeading)
			{
				callPurchShopAndBoxData(6, KeyType.TOOLS_HENGSHU);
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 1);
		}
	}
	public void showToolsInformations_4()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JIAOHUAN);
		if (mStr == string.Empty)
		{
			if (isStick() && !myToolsLocks[2].activeSelf && toolsCollider[2].enabled && !GuidetNovice.isLeading)
			{
				callPurchShopAndBoxData(9, KeyType.TOOLS_JIAOHUAN);
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 2);
		}
	}
	public void showToolsInformations_5()
	{
		string mStr = string.Empty;
		mStr = calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JEWEL);
		if (mStr == string.Empty)
		{
			if (isStick() && !myToolsLocks[4].activeSelf && toolsCollider[4].enabled && !GuidetNovice.isLeading)
			{
				callPurchShopAndBoxData(12, KeyType.TOOLS_JEWEL);
			}
		}
		else
		{
			showTipsOnCenterString(mStr, 4);
		}
	}
	
	public bool isStick()
	{
		// True only while the game runs, no linked removal is in progress and no tool is in use.
		if (calScore.isStart && !calScore.calControl.isLinking_Remove && !calScore.calControl.useTools.isUsingTools)
		{
			return true;
		}
		return false;
	}
	
	void showTipsOnCenterString(string str, int index)
	{
		if (GuidetNovice.isLeading)
		{
			toolsLockTipsOnCenter.alpha = 0f;
		}
		else
		{
			// Stopping a coroutine by name works only for coroutines started by name, which is why
			// endShowTips is started by name. Restarting it gives each new text the full 30
			// frames.
			base.StopCoroutine("endShowTips");
			changeTheColliderOfTools(index, false, UIButtonColor.State.Disabled);
			toolsLockTipsOnCenter.alpha = 1f;
			toolsLockTipsOnCenter.text = str;
			StartCoroutine("endShowTips");
		}
	}
	
	IEnumerator endShowTips()
	{
		for (int i = 0; i < 30; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		toolsLockTipsOnCenter.alpha = 0f;
	}

	/// <summary>
	/// 使用道具提示
	/// </summary>
	public void useWhichOneChooseOfTools()
	{
		if (!isTipsOfToolsNow && !calScore.isGetResult)
		{
		// Only the tools that can be used now are counted for this hint.
		indexNow = new int[5];
		if (calScore.calControl.useTools.judgeIsCanUseTools(KeyType.TOOLS_SHUAXIN) && mGoDa.pullIntData(KeyType.TOOLS_SHUAXIN) > 0 && calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_SHUAXIN) == string.Empty)
		{
			toolsTips[3] ++;
			indexNow[0] = toolsTips[3];
			if (!indexTex.ContainsKey(0))
			{
				indexTex.Add(0, 3);
			}
		}
		if (calScore.calControl.useTools.judgeIsCanUseTools(KeyType.TOOLS_JIAOHUAN) && mGoDa.pullIntData(KeyType.TOOLS_JIAOHUAN) > 0 && calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JIAOHUAN) == string.Empty)
		{
			toolsTips[2] ++;
			indexNow[1] = toolsTips[2];
			if (!indexTex.ContainsKey(1))
			{
				indexTex.Add(1, 2);
			}
		}
		if (calScore.calControl.useTools.judgeIsCanUseTools(KeyType.TOOLS_CHUIZI) && mGoDa.pullIntData(KeyType.TOOLS_CHUIZI) > 0 && calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_CHUIZI) == string.Empty)
		{
			toolsTips[0] ++;
			indexNow[2] = toolsTips[0];
			if (!indexTex.ContainsKey(2))
			{
				indexTex.Add(2, 0);
			}
		}
		if (calScore.calControl.useTools.judgeIsCanUseTools(KeyType.TOOLS_HENGSHU) && mGoDa.pullIntData(KeyType.TOOLS_HENGSHU) > 0 && calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_HENGSHU) == string.Empty)
		{
			toolsTips[1] ++;
			indexNow[3] = toolsTips[1];
			if (!indexTex.ContainsKey(3))
			{
				indexTex.Add(3, 1);
			}
		}
		if (calScore.calControl.useTools.judgeIsCanUseTools(KeyType.TOOLS_JEWEL) && mGoDa.pullIntData(KeyType.TOOLS_JEWEL) > 0 && calScore.calControl.useTools.getToolsLimitExplain(KeyType.TOOLS_JEWEL) == string.Empty)
		{
			toolsTips[4] ++;
			indexNow[4] = toolsTips[4];
			if (!indexTex.ContainsKey(4))
			{
				indexTex.Add(4, 4);
			}
		}
		playTheTipsOfTools();
		}
	}
	
	/// <summary>
	/// Scans the priority slots from the highest down and returns the button of the first marked
	/// slot, or 5 when none is marked. For example counts {2,0,1,0,0} pick slot 2, which is button
	/// 0.
	/// </summary>
	public int chooseWhichOneNeed()
	{
		for (int i = 4; i >= 0;i-- )
		{
			if (indexNow[i] > 0)
			{
				return indexTex[i];
			}
		}
		return 5;
	}
	
	private void playTheTipsOfTools()
	{
		// 5 means no usable tool, so no hint is shown.
		t = chooseWhichOneNeed();
		if (t > 4)
		{
			return;
		}
		obj = myToolsBUtton[t].tweenTarget;
		// Clears the suggested tool's counter, using the button index t. indexNow, which drove the
		// choice, is made anew on the next hint.
		toolsTips[t] = 0;
		// Reuses or adds the jump component on the button's tween target and starts its jump. The
		// legacy animation runs for 5 seconds unless a tool use stops it sooner.
		eff_qipao jtscript;
		if (obj.GetComponent<eff_qipao> () == null) {
			jtscript = obj.AddComponent<eff_qipao> ();
		} else {
			jtscript = obj.GetComponent<eff_qipao> ();
		}
		jtscript.jumpHeight = 50f;
		jtscript.state = eff_qipao.State.Jump;
		jtscript.CreatNewAnimation();
		obj.animation.enabled = true;
		isTipsOfToolsNow = true;
		StartCoroutine(stopTheTipsOfToolsAnimation(5f));
	}
	
	/// <summary>
	/// Stops the bounce, tweens the target back to its local origin over 0.5 seconds, and allows
	/// the next hint.
	/// </summary>
	IEnumerator stopTheTipsOfToolsAnimation(float time)
	{
		yield return new WaitForSeconds(time);
		obj.animation.enabled = false;
		TweenPosition.Begin(obj, 0.5f, Vector3.zero);
		isTipsOfToolsNow = false;
	}
	
	private void stopTheToolsAnimation()
	{
		// Called after every tool tap, so a hint never keeps bouncing once a tool is chosen.
		if (isTipsOfToolsNow)
		{
			StartCoroutine(stopTheTipsOfToolsAnimation(0f));
		}
		else
		{
			return;
		}
	}

	public bool isFreeTimePurch()
	{
		return false;
	}
	
	/// <summary>
	/// Button text used on mobile type 1.
	/// </summary>
	string getIWant()
	{
		return "我要";
	}
	
	/// <summary>
	/// num 0 offers more time on timed levels and more steps otherwise, taking the amount and price
	/// from entry timeClick of StepAndTimesInformation. num 1 offers a bomb continue priced at that
	/// entry's step price.
	/// </summary>
	public void showPurchesOnLose(int num)
	{
		if (num == 0)
		{
			isBoom = false;
			if (calScore.isTime)
			{
				addTimeObjs.SetActive(true);
				addStepObjs.SetActive(false);
				addStepOfBoomObjs.SetActive(false);
				addStepOrTimeDes.text = "+" +mGoDa.StepAndTimesInformation[timeClick].timeDescription;
				addTime = mGoDa.StepAndTimesInformation[timeClick].timeAddNums;
				if (mGoDa.getTheMobileType() == 1)
				{
					timeOrStepMoneyLabel.text = this.getIWant();
				}
				timesPrice = mGoDa.StepAndTimesInformation[timeClick].timePrice;
				priceLabelOnMiaoBi.text = timesPrice + string.Empty;
			}
			else
			{
				addTimeObjs.SetActive(false);
				addStepObjs.SetActive(true);
				addStepOfBoomObjs.SetActive(false);
				addStepOrTimeDes.text = "+" +mGoDa.StepAndTimesInformation[timeClick].stepDescription;
				addStep = mGoDa.StepAndTimesInformation[timeClick].stepAddNums;
				
				if (mGoDa.getTheMobileType() == 1)
				{
					timeOrStepMoneyLabel.text = this.getIWant();
				}
				stepsPrice = mGoDa.StepAndTimesInformation[timeClick].stepPrice;
				priceLabelOnMiaoBi.text = stepsPrice + string.Empty;
			}
		}
		else if (num == 1)
		{
			isBoom = true;
			addTimeObjs.SetActive(false);
			addStepObjs.SetActive(false);
			addStepOfBoomObjs.SetActive(true);
			addStepOrTimeDes.text = "+" +(timeOfAddStepOfBoom <= 6 ? 5 : 15);
			if (mGoDa.getTheMobileType() == 1)
			{
				timeOrStepMoneyLabel.text = this.getIWant();
			}
			stepOfBoomPrice = mGoDa.StepAndTimesInformation[timeClick].stepPrice;
			priceLabelOnMiaoBi.text = stepOfBoomPrice + string.Empty;
		}
		//3次免费购买
		if (isFreeTimePurch())
		{
			timeLastNumbersLabel.gameObject.SetActive(true);
			timeLastNumbersLabel.alpha = 1f;
			timesPrice = 0;
			stepsPrice = 0;
			stepOfBoomPrice = 0;
			timeOrStepMoneyLabel.text = chinese.TextInfosLanguage[81];
			timeLastNumbersLabel.text = (3 - mGoDa.getInt(string_ThreeTimesPurch, 0)).ToString();
			string mName = "zi_tie_" + (3 - mGoDa.getInt(string_ThreeTimesPurch, 0));
			timeLastNumbersLabel.transform.GetChild(0).GetComponent<UISprite>().spriteName = mName;
			priceLabelOnMiaoBi.text = timeOrStepMoneyLabel.text;
			
			timesFree_2.gameObject.SetActive(true);
			timesFree_2.alpha = 1f;
			timesFree_2.text = timeLastNumbersLabel.text;
			timesFree_2.transform.GetChild(0).GetComponent<UISprite>().spriteName = mName;
		}
		else
		{
			timeLastNumbersLabel.gameObject.SetActive(false);
			timesFree_2.gameObject.SetActive(false);
		}
		
		// Shows the continue panel through SendPackage, then sets the button visibility and starts
		// the countdown when one exists.
		SendPackage.sp.showBuyContinue(purchseBefor, true);
		showWitchLosePurchse();
		if (CutDownTheTime.cutDownTime != null)
		{
			CutDownTheTime.cutDownTime.startCutTime();
		}
	}
	
	public void continueMyGame()
	{
		// The free-continue guide is skipped first, whatever the outcome of the purchase.
		GuidetNoviceFreeContinue.gnfc.skip();
		if (isBoom)
		{
			// A continue goes through only when the stored price is at most the coins owned. The
			// panel closes, the result and lose flags clear, play and the colliders resume, and
			// the price is taken. For example a price of 30 with 100 coins leaves 70.
			if (stepOfBoomPrice <= mGoDa.pullIntData(KeyType.MONEY))
			{
				isContinuePurchse = false;
				purchseBefor.SetActive(false);
				calScore.isStart = true;
				calScore.isGetResult = false;
				calScore.isLose = false;
				trueTheCollider();
				if (calScore.isProZhaDan)
				{
					calScore.calControl.prozhadan.buyBoomCountContinue();
				}
				timeOfAddStepOfBoom ++;
				mGoDa.changeIntData(KeyType.MONEY, -stepOfBoomPrice);
				if (stepOfBoomPrice == 0)
				{
					// A price of 0 is logged as a free tool receipt; otherwise both the coins
					// spent and the purchase are logged.
					UmengStatistics.getTools("步数", 1);
				}
				else
				{
					UmengStatistics.lostCoin("失败购买——花费喵币：" + stepOfBoomPrice + "_购买炸弹倒计时时间", stepOfBoomPrice, mGoDa.pullIntData(KeyType.MONEY));
					UmengStatistics.buyTools("步数", 1, stepOfBoomPrice);
				}
				
					// Task completion is checked again after the continue, except on score-only
					// levels.
					if (!calScore.isIntegralTask)
					{
						calScore.calCondition.checkTask();
					}
					// The background music is changed with playBG_Limit or changeBGVolume
					// depending on the time and moves left, using 15 seconds and 5 moves as the
					// limits.
					if (calScore.totalTime > 15)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
					if (calScore.totalMoveCount <= 5)
					{
						calScore.calControl.soundControl.playBG_Limit( mGoDa.getInt("MusicStateInformation", 1), true);
					}
					else
					{
						calScore.calControl.soundControl.changeBGVolume(mGoDa.getInt("MusicStateInformation", 1));
					}
					isBoom = false;
			}
			else
			{
				// Short of coins: the not-enough-money panel opens and the flag makes
				// closeTheCashObjs try again.
				callThePurchseMoneyObjs();
				isContinuePurchse = true;
			}
		}
		else
		{
			if (calScore.isTime)
			{
				if (timesPrice <= mGoDa.pullIntData(KeyType.MONEY))
				{
					calScore.calControl.soundControl.changeBGVolume(mGoDa.getInt("MusicStateInformation", 1));
					isContinuePurchse = false;
					purchseBefor.SetActive(false);
					calScore.isStart = true;
					calScore.isGetResult = false;
					calScore.isLose = false;
					trueTheCollider();
					if (calScore.isProZhaDan)
					{
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					// Adds the bought seconds before the price is taken and before the task check.
					calScore.totalTime += addTime;
					mGoDa.changeIntData(KeyType.MONEY, -timesPrice);
					if (timesPrice == 0)
					{
						UmengStatistics.getTools("时间", 1);
					}
					else
					{
						UmengStatistics.lostCoin("失败购买——花费喵币：" + timesPrice + "_购买时间", timesPrice, mGoDa.pullIntData(KeyType.MONEY));
						UmengStatistics.buyTools("时间", 1, timesPrice);
					}
					if (!calScore.isIntegralTask)
					{
						calScore.calCondition.checkTask();
					}
					if (calScore.totalTime > 15)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
				}
				else
				{
					callThePurchseMoneyObjs();
					isContinuePurchse = true;
				}
			}
			else 
			{
				if (stepsPrice <= mGoDa.pullIntData(KeyType.MONEY))
				{
					calScore.calControl.soundControl.playBG_Limit(mGoDa.getInt("MusicStateInformation", 1), true);
					purchseBefor.SetActive(false);
					isContinuePurchse = false;
					calScore.isStart = true;
					calScore.isGetResult = false;
					calScore.isLose = false;
					trueTheCollider();
					calScore.totalMoveCount += addStep;
					if (calScore.isProZhaDan)
					{
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					mGoDa.changeIntData(KeyType.MONEY, -stepsPrice);
					if (stepsPrice == 0)
					{
						UmengStatistics.getTools("步数", 1);
					}
					else
					{
						UmengStatistics.lostCoin("失败购买——花费喵币：" + stepsPrice + "_购买步数", stepsPrice, mGoDa.pullIntData(KeyType.MONEY));
						UmengStatistics.buyTools("步数", 1, stepsPrice);
					}
					if (!calScore.isIntegralTask)
					{
						calScore.calCondition.checkTask();
					}
					// With exactly 5 moves left after the purchase, a calCondition animation
					// starts; above 5, playBG_Limit is called with 0.
					if (calScore.totalMoveCount == 5)
					{
						calScore.calCondition.animS.startAnimation(true, 1f, 1, 2f);
					}
					else if (calScore.totalMoveCount > 5)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
				}
				else
				{
					callThePurchseMoneyObjs();
					isContinuePurchse = true;
				}
			}
		}
		if (isFreeTimePurch())
		{
			int timesShow = mGoDa.getInt(string_ThreeTimesPurch, 0);
			timesShow ++;
			mGoDa.setInt(string_ThreeTimesPurch, timesShow);
			timeOrStepMoneyLabel.text = chinese.TextInfosLanguage[81];
			timeLastNumbersLabel.text = (3 - mGoDa.getInt(string_ThreeTimesPurch, 0)).ToString();
			string mName = "zi_tie_" + (3 - mGoDa.getInt(string_ThreeTimesPurch, 0));
			timeLastNumbersLabel.transform.GetChild(0).GetComponent<UISprite>().spriteName = mName;
			priceLabelOnMiaoBi.text = timeOrStepMoneyLabel.text;
			
			timesFree_2.text = timeLastNumbersLabel.text;
			timesFree_2.transform.GetChild(0).GetComponent<UISprite>().spriteName = mName;
			if (!isFreeTimePurch())
			{
				timeLastNumbersLabel.gameObject.SetActive(false);
				timesFree_2.gameObject.SetActive(false);
				timeOrStepMoneyLabel.text = string.Empty + mGoDa.StepAndTimesInformation[timeClick].timePrice;
			}
		}
		else
		{
			timeLastNumbersLabel.gameObject.SetActive(false);
			timesFree_2.gameObject.SetActive(false);
		}
		// Refreshes the clock, moves and coin labels whatever branch ran.
		myTime.text = new TimeSpan(0,0,calScore.totalTime).ToString().Remove(0, 3);
		myStep.text = calScore.totalMoveCount.ToString();
		myAllMoney_4.text = mGoDa.pullIntData(KeyType.MONEY).ToString();
	}
	
	void showWitchLosePurchse()
	{
		// The second confirm buttons on the lose and tool panels are shown only on mobile type 1.
		if (mGoDa.getTheMobileType() == 1)
		{
			if (isFreeTimePurch())
			{
				sureButtonOnLosePurch[1].SetActive(false);
			}
			else
			{
				sureButtonOnLosePurch[1].SetActive(true);
			}
			sureButtonOnToolsPurch[1].SetActive(true);
		}
		else
		{
			sureButtonOnLosePurch[1].SetActive(false);
			sureButtonOnToolsPurch[1].SetActive(false);
		}
	}
	
	public void PayForLoseGetContinue()
	{
		// Mobile type 1 continues through payment; other types pay with coins in continueMyGame.
		if (mGoDa.getTheMobileType() == 1)
		{
			payForAfterLosing();
		}
		else
		{
			continueMyGame();
		}
	}
	
	
	
	
	
	/// <summary>
	/// Stops the countdown and skips the guide. Then it asks SendPackage for the reward of
	/// codeId_012, or calls noPayNow when no payment type is set.
	/// </summary>
	public void payForAfterLosing()
	{
		CutDownTheTime.cutDownTime.stopCutTime();
		Debug.Log("QQQQQQQQQQQQQQQQQQQ++++++++++++++++++++++++++++");
		GuidetNoviceFreeContinue.gnfc.skip();
		if (isFreeTimePurch())
		{
			continueMyGame();
		}
		else
		{
			timeLastNumbersLabel.gameObject.SetActive(false);
			timesFree_2.gameObject.SetActive(false);
			if (mGoDa.PayType != PAYTYPE.PAY_NOPAY)
			{
				SendPackage.sp.askReward(CodeID.codeId_012);
			}
			else
			{
				mGoDa.noPayNow();
			}
		}
	}
	
	/// <summary>
	/// Resumes with the same steps as continueMyGame for the current offer, but takes no coins and
	/// logs nothing.
	/// </summary>
	public void continueAfterPayForMyGame()
	{
		if (isBoom)
		{
				purchseBefor.SetActive(false);
				calScore.isStart = true;
				calScore.isGetResult = false;
				calScore.isLose = false;
				trueTheCollider();
				if (calScore.isProZhaDan)
				{
					calScore.calControl.prozhadan.buyBoomCountContinue();
				}
				timeOfAddStepOfBoom ++;
				if (!calScore.isIntegralTask)
				{
					calScore.calCondition.checkTask();
				}
					if (calScore.totalTime > 15)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
					if (calScore.totalMoveCount <= 5)
					{
						calScore.calControl.soundControl.playBG_Limit( mGoDa.getInt("MusicStateInformation", 1), true);
					}
					else
					{
						calScore.calControl.soundControl.changeBGVolume(mGoDa.getInt("MusicStateInformation", 1));
					}
					isBoom = false;
		}
		else
		{
			if (calScore.isTime)
			{
					calScore.calControl.soundControl.changeBGVolume(mGoDa.getInt("MusicStateInformation", 1));
					purchseBefor.SetActive(false);
					calScore.isStart = true;
					calScore.isGetResult = false;
					calScore.isLose = false;
					trueTheCollider();
					if (calScore.isProZhaDan)
					{
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					calScore.totalTime += addTime;
					if (!calScore.isIntegralTask)
					{
						calScore.calCondition.checkTask();
					}
					if (calScore.totalTime > 15)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
			}
			else 
			{
					calScore.calControl.soundControl.playBG_Limit(mGoDa.getInt("MusicStateInformation", 1), true);
					purchseBefor.SetActive(false);
					isContinuePurchse = false;
					calScore.isStart = true;
					calScore.isGetResult = false;
					calScore.isLose = false;
					trueTheCollider();
					calScore.totalMoveCount += addStep;
					if (calScore.isProZhaDan)
					{
						calScore.calControl.prozhadan.buyBoomCountContinue();
					}
					if (!calScore.isIntegralTask)
					{
						calScore.calCondition.checkTask();
					}
					if (calScore.totalMoveCount == 5)
					{
						calScore.calCondition.animS.startAnimation(true, 1f, 1, 2f);
					}
					else if (calScore.totalMoveCount > 5)
					{
						calScore.calControl.soundControl.playBG_Limit(0f, true);
					}
			}
		}
		myTime.text = new TimeSpan(0,0,calScore.totalTime).ToString().Remove(0, 3);
		myStep.text = calScore.totalMoveCount.ToString();
	}
	
	/// <summary>
	/// 花费了钱后继续游戏
	/// </summary>
	public void continueMyGameAfterPurchseTheCash()
	{
		// The price is picked in the same order as in continueMyGame: bomb first, then time, then
		// steps.
		if (isContinuePurchse && isCloseCashTabsOwn)
		{
			// This is only re-run after the cash panel was closed by the player, and only for a
			// purchase that failed for lack of money.
			if ((isBoom ? stepOfBoomPrice : calScore.isTime ? timesPrice : stepsPrice) <= mGoDa.pullIntData(KeyType.MONEY))
			{
				continueMyGame();
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Hides the continue panel and starts "loseGame" by name on the win/lose component.
	/// </summary>
	public void loseTheGame()
	{
		purchseBefor.SetActive(false);
		calScore.calControl.winOrLost.StartCoroutine("loseGame");
	}
	
	private void laterSetData()
	{
		// Opens the not-enough-money panel with the short five-frame tween.
		StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs, 1f, 0.1f, black_TipsNotEnoughMoney));
	}
	
	public void callThePurchseMoneyObjs()
	{
		laterSetData();
	}
	
	public void showTheCashObjsForGetMoney()
	{
		setDataOfTheCashList();
	}
	
	public void closeTheNotEnoughMoneyObjs()
	{
		StartCoroutine(callOutObjs_Now(notEnoughMoneyObjs, 0f, 0.1f, black_TipsNotEnoughMoney));
	}
	
	public void setDataOfTheCashList()
	{
		// The cash list is filled only on the first open; setDataOfCashInGameSence normally sets
		// the flag already.
		cashObjs.SetActive(true);
		if (!isRepositionCash)
		{
			setDataOfTheCashLists();
			isRepositionCash = true;
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Expects the cash grid to have at least as many children as DataOfCash has entries. Each
	/// child's SetTheShopDataInItems receives the whole list.
	/// </summary>
	private void setDataOfTheCashLists()
	{
		SetTheShopDataInItems[] ShopItemsCash = new SetTheShopDataInItems[mGoDa.DataOfCash.Count];
		for (int i = 0; i < mGoDa.DataOfCash.Count; i++)
		{
			ShopItemsCash[i] = myCashGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			ShopItemsCash[i].setItemsData(mGoDa.DataOfCash);
		}
	}
	
	/// <summary>
	/// After the cash panel closes, each deferred purchase is tried again: the lose-continue, then
	/// tools, then energy. Each acts only if its own flag is set. isCloseCashTabsOwn is cleared
	/// last, after the continue check has read it.
	/// </summary>
	public void closeTheCashObjs()
	{
		cashObjs.SetActive(false);
		continueMyGameAfterPurchseTheCash();
		continueTheGameAtterToolsPurchseNoenoughMoney();
		continuePurchseEnegryAffterCash();
		isCloseCashTabsOwn = false;
	}
	
	/// <summary>
	/// 购买体力
	/// </summary>
	public void purchseTheEnegry()
	{
		// Forces normal time scale through AboutTimeParameter before the energy panel opens.
		// Entries 1 and 2 of PurchseEnegryInformation feed the two offers.
		AboutTimeParameter.changeTimeScale(1f);
		isEnegryPur= true;
		enegryNums_1.text = "+" + mGoDa.PurchseEnegryInformation[1].addNums;
		enegryPrice_0.text = mGoDa.PurchseEnegryInformation[1].price + string.Empty;
		enegryPrice_1.text = mGoDa.PurchseEnegryInformation[2].price + string.Empty;
		
		nameEnegryForEver.text = chinese.TextInfosLanguage[55];
		nameEnegryLimit.text = chinese.TextInfosLanguage[56];
		StartCoroutine(callOutObjs_Now(enegryObjs,1f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		showEnegryInGameSence();
	}
	public void showEnegryInGameSence()
	{
		// Shows energy as current/default, for example "3/5".
		enegryNums_0.text = mGoDa.pullIntData(KeyType.ENERGY) + "/" + mGoDa.getDefualtData(KeyType.ENERGY);
		isEnegryEnough();
	}
	
	public void showTheTimeToAddEnegry(string time)
	{
		// Drops the first three characters of the refill countdown, so "00:04:59" shows as
		// "04:59".
		this.enegryLabel_Description.text = time.Remove(0, 3);
		enegryLabel_Description.alignment = NGUIText.Alignment.Left;
		this.mylabelChild.gameObject.SetActive(true);
		this.mylabelChild.text = chinese.TextInfosLanguage[17];
	}
	
	public void purchseEnegry_1()
	{
		// Takes the price and adds addNums energy when enough coins are owned. Otherwise the money
		// panel opens and the flag is set for a retry.
		if (mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[1].price)
		{
			mGoDa.changeIntData(KeyType.MONEY, -mGoDa.PurchseEnegryInformation[1].price);
			mGoDa.changeIntData(KeyType.ENERGY, mGoDa.PurchseEnegryInformation[1].addNums);
			DontDestroyObj.ddo.toCheckInternetTime();
			UmengStatistics.buyTools(UmengStatistics.tools_TiLi_5, 5, mGoDa.PurchseEnegryInformation[1].price);
			UmengStatistics.lostCoin("游戏区购买五个体力，花费喵币：" + mGoDa.PurchseEnegryInformation[1].price, mGoDa.PurchseEnegryInformation[1].price, mGoDa.pullIntData(KeyType.MONEY));
			showTheGetOfEnegry(0);
		}
		else
		{
			callThePurchseMoneyObjs();
			purchseEnegry_1_Lose = true;
		}
	}
	public void purchseEnegry_2()
	{
		// The infinite offer takes the price, shows the full-energy view and sets ENERGY_INFINITE
		// to 1. It also asks DontDestroyObj to check the time when that object exists.
		if (mGoDa.pullIntData(KeyType.MONEY) >= mGoDa.PurchseEnegryInformation[2].price)
		{
			mGoDa.changeIntData(KeyType.MONEY, -mGoDa.PurchseEnegryInformation[2].price);
			UmengStatistics.buyTools(UmengStatistics.tools_TiLi_Ever, 1, mGoDa.PurchseEnegryInformation[2].price);
			UmengStatistics.lostCoin("游戏区购买无限体力，花费喵币：" +  mGoDa.PurchseEnegryInformation[2].price, mGoDa.PurchseEnegryInformation[2].price, mGoDa.pullIntData(KeyType.MONEY));
			getEnoughEnegry();
			showTheGetOfEnegry(1);
			mGoDa.setInData(KeyType.ENERGY_INFINITE, 1);
			if (DontDestroyObj.ddo != null)
			{
				DontDestroyObj.ddo.checkTime(false);
			}
		}
		else
		{
			callThePurchseMoneyObjs();
			purchseEnegry_2_Lose = true;
		}
	}
	
	/// <summary>
	/// Each failed energy purchase is tried once more after the cash panel closes, and then its
	/// flag is cleared.
	/// </summary>
	void continuePurchseEnegryAffterCash()
	{
		if (purchseEnegry_1_Lose)
		{
			purchseEnegry_1();
			purchseEnegry_1_Lose = false;
		}
		if (purchseEnegry_2_Lose)
		{
			purchseEnegry_2();
			purchseEnegry_2_Lose = false;
		}
	}
	
	/// <summary>
	/// Reopens the energy panel in its full state: the count is hidden and entry 54 replaces the
	/// refill text.
	/// </summary>
	public void getEnoughEnegry()
	{
		StartCoroutine(callOutObjs_Now(enegryObjs,1f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		enegryNums_0.alpha = 0f;
		this.enegryLabel_Description.text = chinese.TextInfosLanguage[54];
		this.enegryLabel_Description.transform.localPosition = new Vector3(-50f, 85f, 0f);
		this.mylabelChild.gameObject.SetActive(false);
	}
	
	public void closeTheEnoughEnegry()
	{
		StartCoroutine(callOutObjs_Now(enegryObjs,0f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		enegryNums_0.alpha = 1f;
	}
	/// <summary>
	/// With finite energy, a full tank shows text 54 and hides the refill line, while a lower count
	/// shows the refill line. Infinite energy uses the full view.
	/// </summary>
	void isEnegryEnough()
	{
		if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) == 0)
		{
			if (mGoDa.pullIntData(KeyType.ENERGY) >= mGoDa.getDefualtData(KeyType.ENERGY))
			{
				enegryLabel_Description.alpha = 1f;
				this.enegryLabel_Description.text = chinese.TextInfosLanguage[54];
				this.enegryLabel_Description.transform.localPosition = new Vector3(-50f, 85f, 0f);
				this.mylabelChild.gameObject.SetActive(false);
			}
			else
			{
				enegryLabel_Description.alpha = 1f;
				this.mylabelChild.gameObject.SetActive(true);
			}
		}
		else
		{
			getEnoughEnegry();
		}
	}
	public void closeTheEnegryObjs()
	{
		StartCoroutine(callOutObjs_Now(enegryObjs, 0f, 0.1f, Vector3.zero, Vector3.zero, black_Enegry));
		isEnegryPur = false;
	}
	/// <summary>
	/// 显示得到了什么物品
	/// </summary>
	/// <param name="index"></param>
	void showTheGetOfEnegry(int index)
	{
		getObjs.SetActive(true);
		myGetRewards.alpha = 0f;
		if (index == 0)
		{
			enegryFive.SetActive(true);
			labelSuccse.text = chinese.TextInfosLanguage[55];
		}
		else 
		{
			enegryEnough.SetActive(true);
			labelSuccse.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Closing the energy reward also closes the energy panel and calls startGame, so a purchase
	/// leads straight into the level.
	/// </summary>
	void closeTheGetEnegryObjs()
	{
		getObjs.SetActive(false);
		enegryFive.SetActive(false);
		enegryEnough.SetActive(false);
		this.closeTheEnegryObjs();
		startGame();
	}
	
	#region Tools and Hair
	/// <summary>
	/// 呼出道具购买界面
	/// </summary>
	void callPurchShopAndBoxData(int tool, KeyType key)
	{
			this.showPurchseToolsObjs(tool, key);
			toolsKey = key;
		Invoke("stopState", 0.12f);
	}
	
	/// <summary>
	/// Opens the shop tab. The list is filled on the first open; later opens only restart the item
	/// animations.
	/// </summary>
	public void setDataOfTheShopList()
	{
		shopToggle.startsActive = true;
		boxToggle.startsActive = false;
		shopToggle.activeSprite.alpha = 1f;
		boxToggle.activeSprite.alpha = 0f;
		shopAllObjs.SetActive(true);
		shopObjs.SetActive(true);
		boxObjs.SetActive(false);
		if (!isRepositionShop)
		{
			setDataOfTheShopLists();
			isRepositionShop = true;
		}
		else
		{
				for (int i = 0; i < mGoDa.myAnimationShop.Count; i ++ )
				{
					mGoDa.myAnimationShop[i].CreatNewAnimation();
				}
			return;
		}
	}
	
	/// <summary>
	/// 在道具界面调用
	/// </summary>
	public void setDataOfTheShopList_InShopLayer()
	{
		shopObjs.SetActive(true);
		boxObjs.SetActive(false);
			for (int i = 0; i < mGoDa.myAnimationShop.Count; i ++ )
			{
				mGoDa.myAnimationShop[i].CreatNewAnimation();
			}
	}
	
	/// <summary>
	/// Box tab version of setDataOfTheShopList, using myAnimationBox.
	/// </summary>
	public void setDataOfTheBoxList()
	{
		boxToggle.startsActive = true;
		shopAllObjs.SetActive(true);
		boxObjs.SetActive(true);
		shopObjs.SetActive(false);
		if (!isRepositionBox)
		{
			setDataOfTheBoxLists();
			isRepositionBox = true;
		}
		else
		{
			for (int i = 0; i < mGoDa.myAnimationBox.Count; i ++ )
			{
				mGoDa.myAnimationBox[i].CreatNewAnimation();
			}
			return;
		}
	}
	
	/// <summary>
	/// 设置商店的数据
	/// </summary>
	private void setDataOfTheShopLists()
	{
		// Names the grid items through mGoDa, then gives each of the first DataOfShop.Count
		// children the shop data; the grid needs at least that many children.
		countShopRealNeed = mGoDa.DataOfShop.Count;
		mGoDa.changeTheItemsName(itemsListShopGrid.childCount, itemsListShopGrid, countShopRealNeed);
		SetTheShopDataInItems[] ShopItemsShop = new SetTheShopDataInItems[countShopRealNeed];
		for (int i = 0; i < countShopRealNeed; i++)
		{
			ShopItemsShop[i] = itemsListShopGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			ShopItemsShop[i].setItemsData(mGoDa.DataOfShop);
		}
	}
	
	/// <summary>
	/// 设置箱子的数据
	/// </summary>
	private void setDataOfTheBoxLists()
	{
		countBoxRealNeed = mGoDa.DataOfBox.Count;
		mGoDa.changeTheItemsName(itemsListBoxGrid.childCount, itemsListBoxGrid, countBoxRealNeed);
		SetTheShopDataInItems[] ShopItemsBox = new SetTheShopDataInItems[countBoxRealNeed];
		
		for (int i = 0; i < countBoxRealNeed; i++)
		{
			ShopItemsBox[i] = itemsListBoxGrid.GetChild(i).GetComponent<SetTheShopDataInItems>();
			ShopItemsBox[i].setItemsData(mGoDa.DataOfBox);
		}
	}
	/// <summary>
	/// 点击返回关了道具界面
	/// </summary>
	public void closeTheShopAllObjs()
	{
		shopAllObjs.SetActive(false);
		boxObjs.SetActive(true);
		shopObjs.SetActive(true);
		shopToggle.startsActive = true;
		boxToggle.startsActive = false;
		endStopState();
	}
	/// <summary>
	/// 显示道具购买
	/// </summary>
	private void showPurchseToolsObjs(int index, KeyType key)
	{
		// Quantity starts at 1. Mobile type 1 takes the price from mGoDa by tool type; other types
		// parse pricesNow of the shop row, which throws if the text is not an integer.
		numbersOfToolBuy = 1;
		if (mGoDa.getTheMobileType() == 1)
		{
			singlePrice = mGoDa.getPriceOfBuyToolsAndLose(key);
		}
		else
		{
			singlePrice = int.Parse(mGoDa.DataOfShop[index].pricesNow);
			myAllMoney_3.text = (mGoDa.pullIntData(KeyType.MONEY)).ToString();
			myAllMoney_4.text = (mGoDa.pullIntData(KeyType.MONEY)).ToString();
		}
		goodsOfToolsDescription.text = mGoDa.DataOfShop[index].toolsOfPurchseDescriptions;
		goodsOfTooolsPurchse.spriteName = mGoDa.DataOfShop[index].spriteName;
		mGoDa.changeTheSpriteSize(goodsOfTooolsPurchse, 1, 90);
		showPriceNeeds();
		StartCoroutine(callOutObjs_Now(purchseToolsObjs, 1f, 0.08f, Vector3.zero, Vector3.zero, black_ToolsPurchse));
	}
	
	public void addNumsOfToolsNeed()
	{
		if (mGoDa.getTheMobileType() == 1)
		{
			// On mobile type 1 the quantity is capped by getNumbersOfThisMax; other types have no
			// upper limit here.
			if (numbersOfToolBuy < mGoDa.getNumbersOfThisMax(toolsKey))
			{
				numbersOfToolBuy ++;
				showPriceNeeds();
			}
			else
			{
				return;
			}
		}
		else
		{
			numbersOfToolBuy ++;
			showPriceNeeds();
		}
	}
	
	public void cutDownNumsOfToolsNeed()
	{
		// The quantity never drops below 1.
		if (numbersOfToolBuy > 1)
		{
			numbersOfToolBuy --;
			showPriceNeeds();
		}
	}
	
	void showPriceNeeds()
	{
		// Total is quantity times unit price, for example 3 × 40 = 120. Only the font size depends
		// on the mobile type.
		moneyNeed = numbersOfToolBuy * singlePrice;
		if (mGoDa.getTheMobileType() == 1)
		{
			priceOfToos.fontSize = 48;
		}
		else
		{
			priceOfToos.fontSize = 36;
		}
		priceOfToos.text = moneyNeed + string.Empty;
		
		numsNeedToBuy.text =  numbersOfToolBuy.ToString();
	}
	
	/// <summary>
	/// Buys one tool at once on mobile type 1 and pauses first when no result is pending. With no
	/// payment type it calls noPayNow instead. Other types open the coin purchase panel for that
	/// shop row.
	/// </summary>
	void payForMyToolsQuickly(int index, KeyType key)
	{
		if (mGoDa.getTheMobileType() == 1)
		{
			if (mGoDa.PayType == PAYTYPE.PAY_NOPAY)
			{
				mGoDa.noPayNow();
			}
			else
			{
				if (!calScore.isGetResult && !calScore.isWin && !calScore.isLose)
				{
					stopState();
				}
				SendPackage.sp.nbt.buyTools(key, 1);
			}
		}
		else
		{
			callPurchShopAndBoxData(index, key);
		}
	}
	
	public void payForMyToolsNow()
	{
		if (mGoDa.getTheMobileType() == 1)
		{
			if (mGoDa.PayType == PAYTYPE.PAY_NOPAY)
			{
				mGoDa.noPayNow();
			}
			else
			{
				SendPackage.sp.nbt.buyTools(toolsKey, numbersOfToolBuy);
			}
		}
		else
		{
				sureToPayForTheTools();
		}
	}
	
	/// <summary>
	/// Takes moneyNeed coins and adds the quantity to the tool, then logs and shows the reward.
	/// Short of coins, it opens the money panel and marks the purchase for retry.
	/// </summary>
	public void sureToPayForTheTools()
	{
		if (numbersOfToolBuy > 0)
		{
		if (mGoDa.pullIntData(KeyType.MONEY) >= moneyNeed)
		{
			mGoDa.changeIntData(KeyType.MONEY, -moneyNeed);
			mGoDa.changeIntData(toolsKey, numbersOfToolBuy);
			UmengStatistics.lostCoin("游戏过程中——购买道具" + mGoDa.setTheKeyOfTools(toolsKey) + "花费喵币：" + moneyNeed, moneyNeed, mGoDa.pullIntData(KeyType.MONEY));
			UmengStatistics.buyTools(mGoDa.setTheKeyOfTools(toolsKey), numbersOfToolBuy, moneyNeed);
			getToolsPurchseObjs(toolsKey, numbersOfToolBuy);
		}
		else
		{
			callThePurchseMoneyObjs();
			isToolsNoEnoughMoney = true;
		}
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Retried after the cash panel closes. The purchase goes through only if coins now cover
	/// moneyNeed, and then the tool panel closes.
	/// </summary>
	void continueTheGameAtterToolsPurchseNoenoughMoney()
	{
		if (isToolsNoEnoughMoney)
		{
			if (mGoDa.pullIntData(KeyType.MONEY) >= moneyNeed)
			{
				sureToPayForTheTools();
				StartCoroutine(callOutObjs_Now(purchseToolsObjs, 0f, 0.05f, black_ToolsPurchse));
				isToolsNoEnoughMoney = false;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Play resumes before the tool panel closes.
	/// </summary>
	public void closeTheToolsPurchse()
	{
		endStopState();
		StartCoroutine(callOutObjs_Now(purchseToolsObjs, 0f, 0.05f, black_ToolsPurchse));
	}
	
	/// <summary>
	/// 显示得到了什么物品
	/// </summary>
	/// <param name="key"></param>
	/// <param name="numAdd"></param>
	public void getToolsPurchseObjs(KeyType key, int numAdd)
	{
		// Shows "x" and the quantity. The icon comes from the tool's shop row when
		// getIndexOfToolsInCSV finds one, else from the purchase panel's icon. The tool labels are
		// refreshed afterwards.
		getObjs.SetActive(true);
		labelSuccse.text = "x"+ numAdd;
		myGetRewards.alpha = 1f;
		if (mGoDa.getIndexOfToolsInCSV(key) >= 0)
		{
			myGetRewards.spriteName = mGoDa.DataOfShop[mGoDa.getIndexOfToolsInCSV(key)].spriteName;
		}
		else
		{
			myGetRewards.spriteName = goodsOfTooolsPurchse.spriteName;
		}
		mGoDa.changeTheSpriteSize(myGetRewards, 0, 100);
		isToolsCanUse();
	}
	
	//关闭道具的GET界面
	void closeTheToolsGetObjs()
	{
		getObjs.SetActive(false);
		closeTheToolsPurchse();
	}
	
	/// <summary>
	/// 关闭道具的GET界面
	/// </summary>
	public void closeTheGetObjs()
	{
		if (isEnegryPur)
		{
			closeTheGetEnegryObjs();
		}
		else
		{
			closeTheToolsGetObjs();
		}
	}
	#endregion
	 
	/// <summary>
	/// 游戏中开始新的关卡
	/// </summary>
	public void showStartGameData()
	{
		// A boss keeps its index and shows its best boss score. A normal level advances curLevel
		// by one first. "#,###" prints 12345 as "12,345" and prints 0 as an empty string.
		if (calScore.isBoss)
		{
			bossObjs = task_GoNextGameObjs.transform.FindChild("BossLevelObjs").gameObject;
			bossObjs.SetActive(true);
			myLevel.text = string.Empty;
			if (mGoDa.ScoreInSignleBossLevel.Count > calScore.curLevel)
			{
				myLastScore.text = mGoDa.ScoreInSignleBossLevel[calScore.curLevel].ToString("#,###");
			}
			else
			{
				myLastScore.text = "0";
			}
		}
		else
		{
			calScore.curLevel ++;
			myLevel.text = (calScore.curLevel + 1) + string.Empty;
			
			if (mGoDa.ScoreInSignleLevel.Count > calScore.curLevel)
			{
				myLastScore.text = mGoDa.ScoreInSignleLevel[calScore.curLevel].ToString("#,###");
			}
			else
			{
				myLastScore.text = "0";
			}
		}
		// Order matters: the pre-game purchase panel is added, tasks are set before their icons
		// are read, the result panel closes, stars are shown, and the tools package follows 0.3
		// seconds later.
		StartCoroutine(showPurchseBeforePlayNow());
		calScore.setTasks();
		nextTaskCount = calScore.task_key_list.Count;
		getNextTaskSprite();
		StartCoroutine(callOutObjs_Now(winOrLose, 0f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
		setTheStars();
		Invoke("delayShowToolsPackage",0.3f);
	}
	void delayShowToolsPackage()
	{
		if (SendPackage.sp != null)
			{
				SendPackage.sp.toolsPackage(calScore.curLevel);
			}
	}
	
	/// <summary>
	/// 进入下一关游戏（继续游戏）
	/// </summary>
	public void showNextLevelReady()
	{
		StartCoroutine(callOutObjs_Now(goStartGameTab, 1f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));
	}
	/// <summary>
	/// 游戏中开始新的关卡(过了boss层之后)
	/// </summary>
	public void showPassBossStartGameData()
	{
		calScore.isBoss = false;
		chinese.readNoramlData();
		myLevel.text = (calScore.curLevel + 1) + string.Empty;
		calScore.setTasks();
		nextTaskCount = calScore.task_key_list.Count;
		
			if (mGoDa.ScoreInSignleLevel.Count > calScore.curLevel)
			{
				myLastScore.text = mGoDa.ScoreInSignleLevel[calScore.curLevel].ToString("#,###");
			}
			else
			{
				myLastScore.text = "0";
			}
		StartCoroutine(showPurchseBeforePlayNow());
		getNextTaskSprite();
		StartCoroutine(callOutObjs_Now(goStartGameTab, 1f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));
		StartCoroutine(callOutObjs_Now(winOrLose, 0f, 0.1f, Vector3.zero, Vector3.zero, black_WinOrLose));
		setTheStars();
	}
	
	/// <summary>
	/// Adds a copy of the pre-game purchase panel to the next-level panel one frame later. The
	/// field is replaced by that copy.
	/// </summary>
	private IEnumerator showPurchseBeforePlayNow()
	{
		yield return new WaitForEndOfFrame();
		purchseBeforePlayGame = Instantiate(purchseBeforePlayGame)as Transform;
		purchseBeforePlayGame.parent = goStartGameTab.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).transform;
		purchseBeforePlayGame.localPosition = Vector3.zero;
		purchseBeforePlayGame.localScale = Vector3.one * 1.2f;
	}
	
	private void getNextTaskSprite()
	{
		// Three tasks sit at x = 130, 0, -130, or at 155, 50, -55 on a boss panel, which adds 50
		// to the formula with 105.
		if (nextTaskCount == 3)
		{
			for (int i=0; i< nextTaskCount; i++ )
			{
				if (calScore.taskHashNew.ContainsKey(calScore.task_key_list[i]))
				{
					myTaskObjs[i].SetActive(true);
					if (calScore.isBoss)
					{
						myTaskObjs[i].transform.localPosition = new Vector3(-105 * (i - 1) * Mathf.Pow(-1, i) + 50f, 0, 0);
					}
					else
					{
						myTaskObjs[i].transform.localPosition = new Vector3(-130 * (i - 1) * Mathf.Pow(-1, i), 0, 0);
					}
					showTheName(myNextTaskSprite[i], calScore.task_key_list[i]);
					myTaskTipsLabel[i].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
				}
			}
		}
		else if (nextTaskCount == 2)
		{
			// Two tasks use slots 1 and 2, at -80 and 80, or at -10 and 110 on a boss panel.
			for (int i = 0; i < nextTaskCount;i++)
			{
				if (calScore.taskHashNew.ContainsKey(calScore.task_key_list[i]))
				{
					myTaskObjs[i+1].SetActive(true);
					if (calScore.isBoss)
					{
						myTaskObjs[i+1].transform.localPosition = new Vector3(-60 * Mathf.Pow(-1, i) + 50f, 0, 0);
					}
					else
					{
						myTaskObjs[i+1].transform.localPosition = new Vector3(-80 * Mathf.Pow(-1, i), 0, 0);
					}
					showTheName(myNextTaskSprite[i+ 1], calScore.task_key_list[i]);
					myTaskTipsLabel[i + 1].text = calScore.taskHashNew[calScore.task_key_list[i]].ToString();
				
				}
			}	
		}
		else if (nextTaskCount == 1)
		{
				myTaskObjs[0].SetActive(true);
				showTheName(myNextTaskSprite[0], calScore.task_key_list[0]);
				myTaskTipsLabel[0].text = calScore.taskHashNew[calScore.task_key_list[0]].ToString();
		}
		else if (nextTaskCount == 0)
		{
			// With no item tasks, the score target or the find-target slot is shown as in
			// getTaskSprite.
			if (calScore.isIntegralTask)
			{
				nextScoreTaskLabel.text = calScore.integral_123[0].ToString();
				nextScoreTaskLabel.gameObject.SetActive(true);
			}
			 if (calScore.isFindTarget)
			{
				myTaskObjs[3].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Shows as many earned stars as the saved record holds for this level; a level with no record
	/// shows three empty stars. The saved count must be at most 3.
	/// </summary>
	private void setTheStars()
	{
		if (calScore.isBoss)
		{
			if (calScore.curLevel < mGoDa.StarsInSignleBossLevel.Count)
			{
				int speing = mGoDa.StarsInSignleBossLevel[calScore.curLevel];
				for(int i = 0; i < speing; i++)
				{
					
					myStarsSprite[i].alpha = 1f;
					myStarsBackGround[i].alpha = 0f;
				}
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					
					myStarsSprite[i].alpha = 0f;
					myStarsBackGround[i].alpha = 1f;
				}
			}
		}
		else
		{
			if (calScore.curLevel < mGoDa.StarsInSignleLevel.Count)
			{
				int speing_2 = mGoDa.StarsInSignleLevel[calScore.curLevel];
				for(int i = 0; i < speing_2 ; i++)
				{
					myStarsSprite[i].alpha = 1f;
					myStarsBackGround[i].alpha = 0f;
				}
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					
					myStarsSprite[i].alpha = 0f;
					myStarsBackGround[i].alpha = 1f;
				}
			}
		}
	}
	
	/// <summary>
	/// 返回对星星的操作
	/// </summary>
	public void backTheStarAlpha()
	{
		// Hides all four task slots and empties the stars before the next-level panel closes.
		for (int i = 0; i < 3; i++)
		{
			myTaskObjs[i].SetActive(false);
			myStarsSprite[i].alpha = 0f;
			myStarsBackGround[i].alpha = 1f;
		}
		myTaskObjs[3].SetActive(false);
		StartCoroutine(callOutObjs_Now(goStartGameTab, 0f, 0.1f, Vector3.zero, Vector3.zero, black_GoToNextGame));
		nextScoreTaskLabel.gameObject.SetActive(false);
		isGoUIState = false;
		// Only a level's panel advanced curLevel (showStartGameData); a boss's keeps its number, and
		// the level after a boss (showPassBossStartGameData, a multiple of 15) was set, not advanced.
		if (!calScore.isBoss && calScore.curLevel % 15 != 0)
		{
			calScore.curLevel --;
		}
	}
	
	public void startGame()
	{	
		// Starts the level when infinite energy is flagged or energy is above zero; otherwise the
		// energy offer depends on the operator, as in againThisLevel.
		if (mGoDa.pullIntData(KeyType.ENERGY_INFINITE) != 0 || mGoDa.pullIntData(KeyType.ENERGY) > 0)
		{
			StartCoroutine(goBigEnegryNow());
		}
		else if (DontDestroyObj.ddo.Operator == 2 || DontDestroyObj.ddo.Operator == 3)
		{
			purchseTheEnegry();
		}
		else
		{
			SendPackage.sp.showEnergyPackage();
		}
	}
	/// <summary>
	/// Shows the energy sprite and waits 0.3 seconds. Then it lets the pre-game purchase panel
	/// settle its coins, if one exists, before loading the level scene.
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
	private void setMyRoot()
	{
		// Only a non-mobile player gets a fixed screen factor of 1.
		if (mGoDa.isMobilePlayer())
		{
		}
		else
		{
			GlobelUICtrl.deleta_X = 1f;
		}
	}
	
	public void showLabelTips(string str)
	{
		// Restarted by name, so the newest text stays up for the full 50 frames.
		StopCoroutine("endShowGameObjectsTips");
		showTipsLabel.gameObject.SetActive(true);
		showTipsLabel.text = str;
		StartCoroutine("endShowGameObjectsTips");
	}
	
	IEnumerator endShowGameObjectsTips()
	{
		for (int i = 0; i < 50; i++)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0f);
		showTipsLabel.gameObject.SetActive(false);
	}
	
	void getTheGoodsHadPurchse()
	{
		// For each saved pre-game choice key, builds its waiting effect. Key 0 is extra time or
		// steps; keys 1 and 2 are tools.
		for (int i = 0; i < 3; i++)
		{
			if (mGoDa.hasKey(PurchseBeforeGame.key_hadChooseTheTools[i]))
			{
				showTheGoodsHadPurchseGet(i);
			}
		}
	}
	void showTheGoodsHadPurchseGet(int index)
	{
		switch (index)
		{
		case 0:
			addMyStepAndTime();
			break;
		case 1:
			addMyToolsNumbers(index);
			break;
		case 2:
			addMyToolsNumbers(index);
			break;
		}
	}
	/// <summary>
	/// Copies the time or step icon and the fly effect. The effect is placed at (240,350) under the
	/// center panel and the icon at its origin. Setting Transform.parent keeps the world position,
	/// so the icon stays there after moving under the counter.
	/// </summary>
	void addMyStepAndTime()
	{
		
		if (calScore.isTime)
		{
			objsgetNeed = NGUITools.AddChild(timeObj.transform.parent.gameObject, addTimeObjs.transform.FindChild("shijian").gameObject);
			timeOrStepAddObjs = NGUITools.AddChild(timeObj.transform.parent.gameObject, effectOfGetPurchsebefore);
			parentNeed = timeObj.transform;
		}
		else
		{
			objsgetNeed = NGUITools.AddChild(stepObj.transform.parent.gameObject, addStepObjs.transform.FindChild("bushu").gameObject);
			timeOrStepAddObjs = NGUITools.AddChild(stepObj.transform.parent.gameObject, effectOfGetPurchsebefore);
			parentNeed = stepObj.transform;
		}
		timeOrStepAddObjs.transform.parent = centerParentPanel;
		timeOrStepAddObjs.transform.localScale = Vector3.zero;
		timeOrStepAddObjs.transform.localPosition = Vector3.zero + new Vector3(240f, 350f, 0f);
		objsgetNeed.transform.parent = timeOrStepAddObjs.transform;
		objsgetNeed.transform.localPosition = Vector3.zero;
		objsgetNeed.transform.parent = parentNeed;
		timeOrStepAddObjs.transform.parent = parentNeed.parent;
		objsgetNeed.GetComponent<UITexture>().SetDimensions(80, 80);
		iTween.ScaleTo(objsgetNeed, iTween.Hash("scale", Vector3.one * 1.2f, "time", 1f, "ignoreTimeScale", true, "islocal", true, "easetype", mItweeMethod));
		effectBefore[0] = timeOrStepAddObjs;
		objs_LookBefore[0] = objsgetNeed;
	}
	/// <summary>
	/// Acts only if the icon was built. It removes the saved key so the bonus is not given twice,
	/// adds the bonus after 1.7 seconds, hides the icon at 0.3 seconds, and flies the effect after
	/// 0.5 seconds.
	/// </summary>
	void flyToTheTImeOfStep()
	{
		if (objs_LookBefore[0] != null)
		{
			effectBefore[0].SetActive(true);
			mGoDa.deleteKey(PurchseBeforeGame.key_hadChooseTheTools[0]);
			StartCoroutine(addMyNUmbers(1.7f));
			StartCoroutine(hideTheObj(objs_LookBefore[0],0.5f));
			StartCoroutine(moveToTheTargetAndFalseOnTheEnd(effectBefore[0], 1f, stepObj.transform.localPosition, true, 0.5f));
			
		}
		else
		{
			return;
		}
	}
	IEnumerator hideTheObj(GameObject obj, float time)
	{
		// Hides the object 0.2 seconds before the given time.
		yield return new WaitForSeconds(time - 0.2f);
		obj.SetActive(false);
	}
	
	/// <summary>
	/// Choice 1 uses slot 1 and button 1 at x=170. Choice 2 uses slot 2 and button 4 at x=100. The
	/// copied button icon, with its first child hidden, grows from zero to full size in 1 second,
	/// ignoring the time scale.
	/// </summary>
	void addMyToolsNumbers(int index)
	{
		if (index == 1)
		{
			hengshu = 1;
		}
		else
		{
			hengshu = 2;
			index = 4;
		}
		tools_Index = index == 4 ? 0 : 1;
		toolsAddObjs = NGUITools.AddChild(centerParentPanel.transform.gameObject, effectOfGetPurchsebefore);
		objsgetNeed = NGUITools.AddChild(centerParentPanel.transform.gameObject, myToolsBUtton[index].tweenTarget.gameObject);
		if (objsgetNeed.transform.childCount > 0)
		{
			objsgetNeed.transform.GetChild(0).gameObject.SetActive(false);
		}
		TweenColor.Begin(objsgetNeed.gameObject, 0f, Color.white);
		toolsAddObjs.transform.localPosition = Vector3.zero + new Vector3(100f + 70 * tools_Index, 350f, 0f);
		toolsAddObjs.transform.localScale = Vector3.one;
		objsgetNeed.transform.localPosition = Vector3.zero + new Vector3(100f+ 70 * tools_Index, 350f, 0f);
		objsgetNeed.transform.localScale = Vector3.zero;
		objsgetNeed.GetComponent<UISprite>().SetDimensions(50, 50);
		iTween.ScaleTo(objsgetNeed, iTween.Hash("scale", Vector3.one, "time", 1f, "ignoreTimeScale", true, "islocal", true, "easetype", mItweeMethod, "delay", 0f));
		toolsAddObjs.layer = LayerMask.NameToLayer("UI");
		effectBefore[hengshu] = toolsAddObjs;
		objs_LookBefore[hengshu] = objsgetNeed;
	}
	/// <summary>
	/// The first tool keeps its random target in infoHadGet, and a later tool picks again until its
	/// position differs. After 1.7 seconds startChange runs with 1 for slot 1 and 0 for slot 2.
	/// Slot 1 flies after 0.3 seconds and slot 2 after 0.1 seconds.
	/// </summary>
	void flyToToolsNow(int i)
	{
		if (infoHadGet == null)
		{
		ca = calScore.calControl.useTools.randJewelOrHV();
		infoHadGet = ca;
		}
		else
		{
		ca = myChangeIF(calScore.calControl.useTools.randJewelOrHV());
		}
		if (effectBefore[i] != null)
		{
			UnityEngine.Debug.Log("}}}}}}}}}}}}}}}}}}}}}}}}}}}}}}}}");
			effectBefore[i].SetActive(true);
			
			mGoDa.deleteKey(PurchseBeforeGame.key_hadChooseTheTools[i]);
			StartCoroutine(addToolsNumbers((i == 1 ? 1 : 0), 1.7f, ca));
			StartCoroutine(hideTheObj(objs_LookBefore[i],0.5f));
			StartCoroutine(moveToTheTargetAndFalseOnTheEnd(effectBefore[i], 1f,getThePosOfSpace(ca.pos), false, 0.5f - 0.2f *i));
		}
		else
		{
			return;
		}
	}
	/// <summary>
	/// 交换或者宝石道案
	/// </summary>
	/// <param name="ChInFo"></param>
	/// <returns></returns>
	ChangeInfo myChangeIF(ChangeInfo ChInFo)
	{
		if (infoHadGet == null)
		{
			return calScore.calControl.useTools.randJewelOrHV();
		}
		else
		{
			if (infoHadGet.pos == ChInFo.pos)
			{
				return myChangeIF(calScore.calControl.useTools.randJewelOrHV());
			}
			else
			{
				return ChInFo;
			}
		}
	}
	
	/// <summary>
	/// Takes the screen point of a board position seen by Camera.main and returns the same viewport
	/// point in mCamera's world space, so the effect lands where the cell appears.
	/// </summary>
	Vector3 getThePosOfSpace(Vector3 pos)
	{
		Vector3 viewPortPoint = Camera.main.WorldToViewportPoint(pos);
		Vector3 realPos = mCamera.ViewportToWorldPoint(viewPortPoint);
		return realPos;
	}
	/// <summary>
	/// Deactivation waits time + 0.5 seconds from the call, whatever the delay. For example time 1
	/// and delay 0.5 end the move and deactivate the object both at 1.5 seconds.
	/// </summary>
	IEnumerator moveToTheTargetAndFalseOnTheEnd(GameObject obj, float time,Vector3 pos, bool isLoacl, float timeDelay)
	{
		iTween.MoveTo(obj, iTween.Hash("position", pos, "time", time, "islocal", isLoacl, "easetype", mItweeMethod, "delay", timeDelay));
		yield return new WaitForSeconds(time + 0.5f);
		obj.SetActive(false);
	}
	
	/// <summary>
	/// The pre-game bonus adds 15 seconds on timed levels and 5 moves otherwise, then refreshes
	/// both labels.
	/// </summary>
	IEnumerator addMyNUmbers(float time)
	{
		yield return new WaitForSeconds(time);
		if (calScore.isTime)
		{
			calScore.totalTime += 15;
		}
		else
		{
			calScore.totalMoveCount += 5;
		}
		myTime.text = new TimeSpan(0,0,calScore.totalTime).ToString().Remove(0, 3);
		myStep.text = calScore.totalMoveCount.ToString();
	}
	
	IEnumerator addToolsNumbers(int index, float time, ChangeInfo ch)
	{
		yield return new WaitForSeconds(time);
		calScore.calControl.useTools.startChange(index, ch.i, ch.j);
	}
	
	/// <summary>
	/// 是否有购买
	/// </summary>
	/// <returns></returns>
	int isHasPurchse()
	{
		if (mGoDa.hasKey(PurchseBeforeGame.key_hadChooseTheTools[0]))
		{
			timesPur = 1;
		}
		if (mGoDa.hasKey(PurchseBeforeGame.key_hadChooseTheTools[1]))
		{
			timesPur = 2;
		}
		if (mGoDa.hasKey(PurchseBeforeGame.key_hadChooseTheTools[2]))
		{
			timesPur = 3;
		}
		return timesPur;
	}
	void flyTheGetBefore()
	{
		// Flies each saved pre-game choice to its target; each fly removes its key.
		for (int i = 0; i < 3; i++)
		{
			if (mGoDa.hasKey(PurchseBeforeGame.key_hadChooseTheTools[i]))
			{
				flyTheGoodsHadPurchseGet(i);
			}
		}
	}
	 void flyTheGoodsHadPurchseGet(int index)
	{
		switch (index)
		{
		case 0:
			flyToTheTImeOfStep();
			break;
		case 1:
			flyToToolsNow(index);
			break;
		case 2:
			flyToToolsNow(index);
			break;
		}
	}
	
}
