/*
 * Holds the game's shared UI-side state and helpers behind one lazily created instance. It loads
 * the shop, reward, task and energy tables from CSV, and saves settings, tool counts and per-level
 * stars and scores in encrypted PlayerPrefs entries. It also drives NGUI and iTween popup and star
 * animations, and routes payment requests and payment results. Callers run initializeGameData
 * before reading the table properties, because those lists stay null until loadAllDataInfo fills
 * them. Every saved value goes through hasKey, setString, getInt and their siblings, which encrypt
 * both key and value, so it can only be read back through these same helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlobeData_UI
{
    /// <summary>
    /// Key name tested by getTheFirstCashState through hasKey; only whether an entry exists under
    /// it matters, not what it holds.
    /// </summary>
    public static string firstUseCash = "FirstTimeUseCash";
    /// <summary>
    /// Set true while playGetStarsSound is stepping through the stars and false once the last star
    /// is shown, so other code can tell that the star reveal is still running.
    /// </summary>
    public static bool isStarOutAll = false;
    /// <summary>
    /// Selects the result of payType. Values 0 to 3 map to the four PAYTYPE channels and any other
    /// value to PAY_NOPAY; with 2 the result is PAY_DIANXIN.
    /// </summary>
    public static int payMethods_ID = 2;
    private static int newPlayerGetCoin_ANDROID = 200;
    private static int newPlayerGetCoin_IOS = 200;
    private static int newPlayerGetCoin_WP = 200;
    /// <summary>
    /// Fetched once when the singleton is built. curLevel, isTime, calControl and gameUICtrl are
    /// read through it by the score, button and payment code below.
    /// </summary>
    private CalScore gameData = CalScore.GetInstance;
    private static GlobeData_UI globeData = null;

    /// <summary>
    /// Registries emptied together by clearMyDictionary; the map and level tables declared further
    /// down are not part of that reset.
    /// </summary>
    public Dictionary<int, eff_qipao> myAnimationBox = new Dictionary<int, eff_qipao>();
    public Dictionary<int, eff_qipao> myAnimationShop = new Dictionary<int, eff_qipao>();
    public Dictionary<int, eff_qipao> myAnimationCash = new Dictionary<int, eff_qipao>();
    /// <summary>
    /// Table rows loaded from CSV resources by loadAllDataInfo. Each list stays null until then and
    /// is exposed read-only through a matching property.
    /// </summary>
    List<DataOfWeekTask> dataOfWeekTask;
    List<DataOfStarsReward> starsReward;       //星星奖励的数据
    List<DataOfRewardEvery> rewardOfEveryDay;  //每天奖励的数据
    List<DataOfShop> shopInformation;
    List<DataOfCash> cashInformation;
    List<DataOfBox> boxInformation;
    List<DataOfStepOrTime> stepAndTimesInformation;
    List<DataOfEnegry> purchseEnegryInformation;

    private static int taskNumbers = 0;
    private static int starsRewardTimeClick = 0;
    public Dictionary<int, BoxCollider> myMapButton = new Dictionary<int, BoxCollider>();
    public Dictionary<int, Vector3> myMapColliderBounds = new Dictionary<int, Vector3>();
    public Dictionary<int, RewardInEveryDayCtrl> myRewardInEveryDayCtrl = new Dictionary<int, RewardInEveryDayCtrl>();
    public Dictionary<int, SetTheShopDataInItems> mySetShopDataLists = new Dictionary<int, SetTheShopDataInItems>();
    /// <summary>
    /// Keyed by a zero-based cash item number. getPay_DIANXIN looks up the parsed code number minus
    /// one here for the three cash purchase codes, so entries must be registered under those keys.
    /// </summary>
    public Dictionary<int, SetTheShopDataInItems> mySetCashDataLists = new Dictionary<int, SetTheShopDataInItems>();

    /// <summary>
    /// Music and sound flags, 1 by default. getTheMusicAndSoundState overwrites them from storage,
    /// and the sound flag is also written to NGUITools.soundVolume, where 1 plays and 0 mutes.
    /// </summary>
    private static int musicState = 1;
    private static int soundState = 1;

    private static bool isOpenFirstCash = false;
    private static bool isFirstCash = false;

    public CameraCtrl myCameraCtrl;
    /// <summary>
    /// Ease type shared by every iTween ScaleTo call in the popup coroutines below.
    /// </summary>
    private iTween.EaseType itweenEase = iTween.EaseType.easeOutQuad;
   
    /// <summary>
    /// Set by other code through GloUICtrl and UICtrl; noPayNow shows its tip through UICtrl when
    /// the map scene is loaded.
    /// </summary>
    private static GameObject gloUICtrl;
    private static GlobelUICtrl uiCtrl;

    public AudioClip[] star = new AudioClip[3];
    public AudioClip general;
    public AudioClip callTipsClip;
    /// <summary>
    /// Working strings for isToday, both in yyyy-MM-dd form so that they can be compared as plain
    /// text.
    /// </summary>
    private string day_Now, day_Yesterday;
    /// <summary>
    /// Best stars and scores per ordinary and boss level, indexed by CalScore.curLevel. Each list
    /// is mirrored to storage as a '|' joined string under a key equal to its property name.
    /// </summary>
    private List<int> starsInSignleLevel = new List<int>();
    private List<int> starsInSignleBossLevel = new List<int>();
    private List<int> scoreInSignleLevel = new List<int>();
    private List<int> scoreInSignleBossLevel = new List<int>();
    /// <summary>
    /// Read by canMoveCamera: zero means the camera may not move, and any other value allows it.
    /// </summary>
    private static int cameraStopNums = 0;
    private static bool isClick = false;
    private static Dictionary<int, int> levelStras = new Dictionary<int, int>();
    private static Dictionary<int, int> levelScore = new Dictionary<int, int>();
    private static int currentMap = 0;

    private static int timesOfTheMonth = 0;
    private static int lastSenceNumber = 0;
    /// <summary>
    /// Filled by addLevelTransInList, keyed by the parsed button name; levelPos keeps the world
    /// position each Transform had when it was registered.
    /// </summary>
    private static Dictionary<int, Transform> levelTrans = new Dictionary<int, Transform>();
    private static Dictionary<int, Vector3> levelPos = new Dictionary<int, Vector3>();
    /// <summary>
    /// Scratch buffer for setVector3, which fills it with three floats, saves it and clears it
    /// again so that no values carry over between calls.
    /// </summary>
    private List<float> mVer = new List<float>();
    /// <summary>
    /// Prices read by getPriceOfBuyToolsAndLose: the five tool types sit at indices 0 to 4, and
    /// step loss and time loss at 5 and 6.
    /// </summary>
    private int[] priceONRMB = { 2, 3, 4, 6, 8, 2, 2 };

    /// <summary>
    /// Parallel to defualtIntNums. The int value of a KeyType indexes both arrays, giving the
    /// storage key and the value returned when nothing is stored. For example, entry 6 reads from
    /// "energy" and falls back to 5.
    /// </summary>
    private string[] dataInt_keys ={ "tools_shuanxin", "tools_chuizi", "tools_jiaohuan", "tools_hengshu", "tools_jewel", "money", "energy", "energy_inf" };
    private int[] defualtIntNums ={ 0, 0, 0, 0, 0,0, 5,0};

    #region 实例化


    /// <summary>
    /// Private so that the only instance comes from GetInstance.
    /// </summary>
    private GlobeData_UI()
    {


    }

    /// <summary>
    /// Creates the instance on the first read and returns that same object afterwards; the static
    /// fields are shared no matter which reference is used.
    /// </summary>
    public static GlobeData_UI GetInstance
    {
        get
        {
            if (globeData == null)
            {
                globeData = new GlobeData_UI();
            }
            return globeData;
        }
    }
    #endregion

    public List<DataOfWeekTask> DataOfWeekTask
    {
        get { return dataOfWeekTask; }

    }

    public int TaskNumbers
    {
        get
        {
            return taskNumbers;
        }
        set
        {
            taskNumbers = value;
        }
    }
    public List<DataOfStarsReward> StarsReward
    {
        get
        {
            return starsReward;
        }
    }

    public int StarsRewardTimeClick
    {
        get
        {
            return starsRewardTimeClick;
        }
        set
        {
            starsRewardTimeClick = value;
        }
    }
    public List<DataOfRewardEvery> RewardOfEveryDay
    {
        get
        {
            return rewardOfEveryDay;
        }
    }
    public List<DataOfShop> DataOfShop
    {
        get
        {
            return shopInformation;
        }
    }
    public List<DataOfCash> DataOfCash
    {
        get
        {
            return cashInformation;
        }
    }

    public List<DataOfBox> DataOfBox
    {
        get
        {
            return boxInformation;
        }
    }

    public List<DataOfStepOrTime> StepAndTimesInformation
    {
        get
        {
            return stepAndTimesInformation;
        }
    }

    public List<DataOfEnegry> PurchseEnegryInformation
    {
        get
        {
            return purchseEnegryInformation;
        }
    }

    public int MusicState
    {
        get
        {
            return musicState;
        }
        set
        {
            musicState = value;
        }
    }
    public int SoundState
    {
        get
        {
            return soundState;
        }
        set
        {
            soundState = value;
        }
    }

    public bool IsOpenFirstCash
    {
        get
        {
            return isOpenFirstCash;
        }

        set
        {
            isOpenFirstCash = value;
        }
    }

    public bool IsFirstCash
    {
        get
        {
            return false;
        }

        set
        {
            isFirstCash = false;
        }
    }

    /// <summary>
    /// Uses dataOfWeekTask as the loaded flag because loadAllDataInfo assigns it last. A repeat
    /// call after a full load does nothing, while a load that threw before that assignment is tried
    /// again on the next call.
    /// </summary>
    public void initializeGameData()
    {

        //要初始化的数据放这里
        if (dataOfWeekTask == null)
        {
            loadAllDataInfo();
        }
    }

    void loadAllDataInfo()
    {
        // Each call reads one CSV resource under InformationsOfShopAndReward into a typed row
        // list. The week task table must stay the last one assigned, because initializeGameData
        // relies on it.
        rewardOfEveryDay = CSVReader.LoadCSV<DataOfRewardEvery>("InformationsOfShopAndReward/InformationOfRewardInEveryDay");
        boxInformation = CSVReader.LoadCSV<DataOfBox>("InformationsOfShopAndReward/InformationOfBox");
        shopInformation = CSVReader.LoadCSV<DataOfShop>("InformationsOfShopAndReward/InformationOfShop");
        cashInformation = CSVReader.LoadCSV<DataOfCash>("InformationsOfShopAndReward/InformationOfCash");
        stepAndTimesInformation = CSVReader.LoadCSV<DataOfStepOrTime>("InformationsOfShopAndReward/InformationOfStepAndTime");
        purchseEnegryInformation = CSVReader.LoadCSV<DataOfEnegry>("InformationsOfShopAndReward/InformationOfEnegry");
        starsReward = CSVReader.LoadCSV<DataOfStarsReward>("InformationsOfShopAndReward/informationOfStarsReward");
        dataOfWeekTask = CSVReader.LoadCSV<DataOfWeekTask>("InformationsOfShopAndReward/InformationOfWeekTask");
        // The audio and settings setup runs only after every table has loaded, so it happens once
        // for each successful load.
        beginOnStartGame();
    }

    /// <summary>
    /// Order: stored audio flags first, then the clips from Resources, then the first-cash check.
    /// </summary>
    public void beginOnStartGame()
    {
        getTheMusicAndSoundState();
        getMyAudioClips();
        getTheFirstCashState();
    }

    public void getTheFirstCashState()
    {
        if (!hasKey(firstUseCash))
        {
            IsFirstCash = true;
        }
        else
        {
            IsFirstCash = false;
        }
    }

    /// <summary>
    /// The current static values act as defaults, so on a fresh install both flags stay at 1. The
    /// sound flag is pushed into NGUI's global volume at once.
    /// </summary>
    public void getTheMusicAndSoundState()
    {
        MusicState = getInt("MusicStateInformation", MusicState);
        SoundState = getInt("SoundStateInformation", SoundState);
        NGUITools.soundVolume = SoundState;
    }

    /// <summary>
    /// Mirror of getTheMusicAndSoundState: saves both flags encrypted and applies the sound flag to
    /// NGUI immediately, so a toggle takes effect without a reload.
    /// </summary>
    public void setTheMusicAndSoundState()
    {
        setInt("MusicStateInformation", MusicState);
        setInt("SoundStateInformation", SoundState);
        NGUITools.soundVolume = SoundState;
    }


    /// <summary>
    /// Grows or shrinks parent's children to countNeed, then names child i and its first child "i".
    /// count is taken as the current child count. New children are NGUI clones of child 0, so
    /// parent needs at least one child. Example: count 2 and countNeed 4 clone child 0 twice; count
    /// 5 and countNeed 3 destroy children 3 and 4.
    /// </summary>
    public void changeTheItemsName(int count, Transform parent, int countNeed)
    {
        if (count == countNeed)
        {
            // When the counts already match, it returns before the renaming loop, so existing
            // names are left as they are.
            return;
        }
        else
        {
            if (count < countNeed)
            {
                for (int i = count; i < countNeed; i++)
                {

                    GameObject ob = NGUITools.AddChild(parent.gameObject, parent.GetChild(0).gameObject);
                }
            }
            else
            {
                if (count > countNeed)
                {
                    for (int j = countNeed; j < count; j++)
                    {

                        // Unity defers Destroy to the end of the frame, so the removed children
                        // still hold their indices here. The naming loop below only touches
                        // indices below countNeed, which are the children being kept.
                        UnityEngine.Object.Destroy(parent.GetChild(j).gameObject);

                    }

                }
            }

        }
        for (int i = 0; i < countNeed; i++)
        {
            parent.GetChild(i).name = i.ToString();
            parent.GetChild(i).GetChild(0).name = i.ToString();

        }
    }

    public GameObject GloUICtrl
    {
        get
        {
            return gloUICtrl;
        }
        set
        {
            gloUICtrl = value;
        }
    }
    public GlobelUICtrl UICtrl
    {
        get
        {
            return uiCtrl;
        }
        set
        {
            uiCtrl = value;
        }
    }

    /// <summary>
    /// Only the Windows editor counts as non-mobile; every other platform, other editors included,
    /// returns true.
    /// </summary>
    public bool isMobilePlayer()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 是否需要开启酷贴.
    /// </summary>
    /// <returns><c>true</c>, if open about kt was ised, <c>false</c> otherwise.</returns>
    public bool isOpenAboutKTPLAY()
    {
        return true;
    }

    //判断是否是同一天
    public bool isToday()
    {
        // Today's date is compared as text with the sign date stored under
        // MenuUICtrl.hadSignToday, which matches only if that date was stored in the same
        // yyyy-MM-dd form. When nothing is stored, the fallback is yesterday's date, so a first
        // run answers false.
        day_Now = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (hasKey(MenuUICtrl.hadSignToday))
        {
            day_Yesterday = getString(MenuUICtrl.hadSignToday);
        }
        else
        {
            day_Yesterday = System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        }

        if (day_Now == day_Yesterday)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 在加载时清掉以往加载过的Button或其它物件.
    /// </summary>
    public void clearMyDictionary()
    {
        // Clears only the animation registries and the shop, cash and daily-reward registries. Map
        // buttons, collider bounds and the level transform tables survive.
        myAnimationBox.Clear();
        myAnimationShop.Clear();
        myAnimationCash.Clear();
        myRewardInEveryDayCtrl.Clear();

        mySetShopDataLists.Clear();
        mySetCashDataLists.Clear();
    }


    /// <summary>
    /// Spreads the children along the step vector (pos_X, pos_Y), centred on the middle child, and
    /// names each child by its offset. Example: 5 children get offsets -2 to 2, so child 0 sits at
    /// (-2*pos_X, -2*pos_Y). With 4 children the offsets are -2 to 1, because count / 2 is integer
    /// division.
    /// </summary>
    public void setBackGroundPos(Transform mtrans, float pos_X, float pos_Y)
    {
        int count = mtrans.childCount;
        int tempCount;
        for (int i = 0; i < count; i++)
        {
            tempCount = i - (count / 2);
            mtrans.GetChild(i).localPosition = new Vector3(pos_X, pos_Y, 0) * tempCount;
            mtrans.GetChild(i).name = tempCount.ToString();
        }
    }


    /// <summary>
    /// 调用动画
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="scale"></param>
    /// <param name="time"></param>
    /// <param name="rotationFrom"></param>
    /// <param name="rotationTo"></param>
    /// <param name="mSprite"></param>
    /// <returns></returns>
    public IEnumerator callMyTabelOnTheOrigin(GameObject obj, float scale, float time, Vector3 rotationFrom, Vector3 rotationTo, UISprite mSprite)
    {
        // Buttons are disabled before the one-frame wait so the popup cannot be clicked during
        // setup. They are turned back on right after the tweens start, not when the tweens finish.
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }
        yield return new WaitForEndOfFrame();
        // The inner content, the first grandchild of obj, is scaled by GlobelUICtrl.deleta_X times
        // 0.8. The backdrop sprite starts almost transparent at 20 times its size.
        obj.transform.GetChild(0).GetChild(0).localScale = new Vector3(1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;
        mSprite.alpha = 0.01f;
        mSprite.transform.localScale = Vector3.one * 20;
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true, "time", time, "islocal", true, "easetype", itweenEase));
        UITweener.Method tempMethod = UITweener.Method.EaseOut;
        // TweenAlpha fades to an alpha equal to scale over scale * time seconds. Example: scale 1
        // with time 0.3 fades in over 0.3 s, while scale 0 sets alpha 0 with zero duration and
        // hides the sprite at once.
        TweenAlpha.Begin(mSprite.gameObject, scale * time, scale);
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }
    /// <summary>
    /// Same open-or-close sequence, except the inner content is not rescaled and the backdrop
    /// starts at normal size.
    /// </summary>
    public IEnumerator callMyTabelOnTheOrigin(GameObject obj, float scale, float time, UISprite mSprite)
    {
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }
        yield return new WaitForEndOfFrame();
        mSprite.alpha = 0.01f;
        mSprite.transform.localScale = Vector3.one;
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true, "time", time, "islocal", true, "easetype", itweenEase));
        UITweener.Method tempMethod = UITweener.Method.EaseOut;
        TweenAlpha.Begin(mSprite.gameObject, scale * time, scale);
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }

    /// <summary>
    /// Instead of tweening, this version turns obj on only when scale is exactly 1 and off for any
    /// other value, after the same content rescale.
    /// </summary>
    public IEnumerator callMyTabelOnTheOrigin_Cash(GameObject obj, float scale, float time, UISprite mSprite)
    {
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }
        yield return new WaitForEndOfFrame();
        obj.transform.GetChild(0).GetChild(0).localScale = new Vector3(1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;
        obj.SetActive(scale == 1 ? true : false);
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }
    /// <summary>
    /// Same steps as the first overload, but every UIButton under obj stays disabled afterwards;
    /// openTheButtonsTrue re-enables the buttons under an object after a delay.
    /// </summary>
    public IEnumerator callMyTabelOnTheOrigin_WinOrLose(GameObject obj, float scale, float time, Vector3 rotationFrom, Vector3 rotationTo, UISprite mSprite)
    {
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;
        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = false;
        }
        yield return new WaitForEndOfFrame();
        obj.transform.GetChild(0).GetChild(0).localScale = new Vector3(1, 1, 1) * GlobelUICtrl.deleta_X * 0.8f;
        mSprite.alpha = 0.01f;
        mSprite.transform.localScale = Vector3.one * 20;
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(scale, scale, 1), "ignoreTimeScale", true, "time", time, "islocal", true, "easetype", itweenEase));
        UITweener.Method tempMethod = UITweener.Method.EaseOut;
        TweenAlpha.Begin(mSprite.gameObject, scale * time, scale);
    }

    //还原炸弹时钱够，可用状态
    public IEnumerator openTheButtonsTrue(GameObject obj, float delay)
    {
        // After the delay, it calls getToolsPackage on the win-or-lose controller. Only then does
        // it turn the buttons back on and force each one into its Normal state.
        yield return new WaitForSeconds(delay);
        gameData.calControl.winOrLost.getToolsPackage();
        UIButton[] myButtons = obj.GetComponentsInChildren<UIButton>();
        int countButtons = myButtons.Length;

        for (int i = 0; i < countButtons; i++)
        {
            myButtons[i].enabled = true;
            myButtons[i].SetState(UIButtonColor.State.Normal, true);
        }
    }


    #region 音乐的播放


    public void playSound(AudioClip clip)
    {
        NGUITools.PlaySound(clip);
    }
    public void getMyAudioClips()
    {
        // Clips come from Resources/Music. The star array needs all three clips, because
        // playGetStarsSound plays star[i] for each star it reveals.
        general = Resources.Load("Music/general") as AudioClip;
        callTipsClip = Resources.Load("Music/appear") as AudioClip;
        star[0] = Resources.Load("Music/star1") as AudioClip;
        star[1] = Resources.Load("Music/star2") as AudioClip;
        star[2] = Resources.Load("Music/star3") as AudioClip;
    }


    /// <summary>
    /// Reveals the first index stars one at a time. Each star starts at five times its size,
    /// becomes opaque after 0.1 s, shrinks to normal over 0.2 s while its own clip plays, and then
    /// its backing sprite is hidden. index must not exceed 3 or the length of either array. Three
    /// stars take about 0.9 s.
    /// </summary>
    public IEnumerator playGetStarsSound(UISprite[] myStar, int index, UISprite[] myStBack)
    {
        isStarOutAll = true;
        for (int i = 0; i < index; i++)
        {
            myStar[i].transform.localScale = Vector3.one * 5;
            yield return new WaitForSeconds(0.1f);
            myStar[i].alpha = 1;
            iTween.ScaleTo(myStar[i].gameObject, iTween.Hash("scale", Vector3.one, "ignoreTimeScale", true, "time", 0.2f, "islocal", true));
            playSound(star[i]);
            yield return new WaitForSeconds(0.2f);
            myStBack[i].alpha = 0;
        }
        isStarOutAll = false;
    }
    #endregion


    /// <summary>
    /// Resets the sprite to pixel-perfect, then locks its aspect ratio on the chosen axis: xOrY 0
    /// bases the ratio on width, and any other value on height. The chosen axis gets sizex and the
    /// other gets 0. Example: xOrY 0 with sizex 120 calls SetDimensions(120, 0).
    /// </summary>
    public void changeTheSpriteSize(UISprite mySprite, int xOrY,int sizex)
    {
        mySprite.MakePixelPerfect();
        mySprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        mySprite.MakePixelPerfect();
        mySprite.keepAspectRatio = xOrY == 0 ? UIWidget.AspectRatioSource.BasedOnWidth : UIWidget.AspectRatioSource.BasedOnHeight;
        mySprite.MakePixelPerfect();
        int temp = mySprite.keepAspectRatio == UIWidget.AspectRatioSource.BasedOnWidth ? 0 : 1;
        mySprite.SetDimensions(sizex * (1 - temp), sizex * temp);
    }

    #region 关于相机是否可以移动
    /// <summary>
    /// 停止状态次数
    /// </summary>
    public int CameraStopNums
    {
        get
        {
            return cameraStopNums;
        }

        set
        {
            cameraStopNums = value;
        }
    }

    /// <summary>
    /// Answers false only while CameraStopNums is zero.
    /// </summary>
    public bool canMoveCamera()
    {
        if (CameraStopNums == 0)
        {
            return false;
        }
        else
            return true;
    }

    public bool IsClick
    {
        get
        {
            return isClick;
        }

        set
        {
            isClick = value;
        }
    }
    #endregion

    #region 记录所有星星和分数
    public List<int> StarsInSignleLevel
    {
        get
        {
            return starsInSignleLevel;
        }

        set
        {
            starsInSignleLevel = value;
        }
    }
    public List<int> StarsInSignleBossLevel
    {
        get
        {
            return starsInSignleBossLevel;
        }

        set
        {
            starsInSignleBossLevel = value;
        }
    }

    public Dictionary<int, int> LevelStras
    {
        get
        {
            return levelStras;
        }

        set
        {
            levelStras = value;
        }
    }
    public List<int> ScoreInSignleLevel
    {
        get
        {
            return scoreInSignleLevel;
        }

        set
        {
            scoreInSignleLevel = value;
        }
    }
    public List<int> ScoreInSignleBossLevel
    {
        get
        {
            return scoreInSignleBossLevel;
        }

        set
        {
            scoreInSignleBossLevel = value;
        }
    }
    public Dictionary<int, int> LevelScore
    {
        get
        {
            return levelScore;
        }

        set
        {
            levelScore = value;
        }
    }

    /// <summary>
    /// Each list is replaced only if its key exists. getDatasFromList returns null when the first
    /// piece of the stored text is empty, and the list property is then set to null.
    /// </summary>
    public void getDatasOfSignleLevel()
    {
        if (hasKey("StarsInSignleLevel"))
        {
            StarsInSignleLevel = getDatasFromList<int>("StarsInSignleLevel");
        }
        if (hasKey("ScoreInSignleLevel"))
        {
            ScoreInSignleLevel = getDatasFromList<int>("ScoreInSignleLevel");
        }

        if (hasKey("StarsInSignleBossLevel"))
        {
            StarsInSignleBossLevel = getDatasFromList<int>("StarsInSignleBossLevel");
        }
        if (hasKey("ScoreInSignleBossLevel"))
        {
            ScoreInSignleBossLevel = getDatasFromList<int>("ScoreInSignleBossLevel");
        }
    }

    /// <summary>
    /// Keeps the best result for CalScore.curLevel. If the list is too short, the value is
    /// appended, so it lands at index curLevel only when the list length already equals curLevel.
    /// Otherwise a strictly better value overwrites the old one. Example: stored stars [3, 1] with
    /// curLevel 1: a new 2 replaces the 1 and saves; a new 1 changes and writes nothing.
    /// </summary>
    public void addMyDatasInList(int stars, int score)
    {
        if (StarsInSignleLevel.Count <= gameData.curLevel)
        {
            StarsInSignleLevel.Add(stars);
            setDatasInList<int>("StarsInSignleLevel", this.StarsInSignleLevel);
        }
        else
        {
            if (StarsInSignleLevel[gameData.curLevel] < stars)
            {
                StarsInSignleLevel[gameData.curLevel] = stars;
                setDatasInList<int>("StarsInSignleLevel", StarsInSignleLevel);
            }
        }

        // Scores are checked separately from stars, so a run can raise the saved score while the
        // saved star count stays the same.
        if (ScoreInSignleLevel.Count <= gameData.curLevel)
        {
            ScoreInSignleLevel.Add(score);
            setDatasInList<int>("ScoreInSignleLevel", ScoreInSignleLevel);
        }
        else
        {

            if (ScoreInSignleLevel[gameData.curLevel] < score)
            {
                ScoreInSignleLevel[gameData.curLevel] = score;
                setDatasInList<int>("ScoreInSignleLevel", ScoreInSignleLevel);
            }
        }
    }
    //boss
    public void addMyBossDatasInList_BOSS(int stars, int score)
    {
        if (StarsInSignleBossLevel.Count <= gameData.curLevel)
        {
            StarsInSignleBossLevel.Add(stars);
            setDatasInList<int>("StarsInSignleBossLevel", this.StarsInSignleBossLevel);
        }
        else
        {
            if (StarsInSignleBossLevel[gameData.curLevel] < stars)
            {
                StarsInSignleBossLevel[gameData.curLevel] = stars;
                setDatasInList<int>("StarsInSignleBossLevel", StarsInSignleBossLevel);
            }
        }

        if (ScoreInSignleBossLevel.Count <= gameData.curLevel)
        {
            ScoreInSignleBossLevel.Add(score);
            setDatasInList<int>("ScoreInSignleBossLevel", ScoreInSignleBossLevel);
        }
        else
        {

            if (ScoreInSignleBossLevel[gameData.curLevel] < score)
            {
                ScoreInSignleBossLevel[gameData.curLevel] = score;
                setDatasInList<int>("ScoreInSignleBossLevel", ScoreInSignleBossLevel);
            }
        }
    }


    /// <summary>
    /// // 统计所得星星数.
    /// </summary>
    /// <returns></returns>
    public int getAllTheStars()
    {
        // Refreshes the lists from any saved entries first, then adds up the stars of ordinary and
        // boss levels.
        getDatasOfSignleLevel();
        int count = starsInSignleLevel.Count; 
        int countBoss = starsInSignleBossLevel.Count;
        int allStars = 0;
        int allStarOfTask = 0;
        int allStarOfBoss=0;
        for (int i = 0; i < count; i++)
        {
            allStarOfTask += starsInSignleLevel[i];
            
        }
        for (int i = 0; i < countBoss; i++)
        {
            allStarOfBoss += starsInSignleBossLevel[i];

        }
        allStars = allStarOfTask + allStarOfBoss;
        return allStars;
    }
    /// <summary>
    /// 统计所得的所有分数
    /// </summary>
    /// <returns></returns>
    public int getAllTheScore()
    {
        // Adds into long values so that many large level scores cannot overflow while summing,
        // then reports the total in thousands. Example: level scores 1500 and 2600 plus a boss
        // score of 900 give 5000, returned as 5.
        getDatasOfSignleLevel();
        int count = ScoreInSignleLevel.Count;
        int countBoss = ScoreInSignleBossLevel.Count;
        long allScore = 0;
        long allScoreOfTask = 0;
        long allScoreBoss = 0;
        for (int i = 0; i < count; i++)
        {
           allScoreOfTask+= ScoreInSignleLevel[i];
        }
        for (int i = 0; i < countBoss; i++)
        {
            allScoreBoss += ScoreInSignleBossLevel[i];
        }
        allScore = allScoreOfTask + allScoreBoss;
        // Integer division drops the remainder, so any total under 1000 reports 0. A result still
        // above int.MaxValue is clamped on the next line.
        allScore = allScore/1000;
        int value = allScore > 2147483647 ? 2147483647 : (int)allScore;
        return value;//防止内存溢出
    }
    #endregion

    #region 当前地图和地图锚点
    public int CurrentMap
    {
        get
        {
            return currentMap;
        }

        set
        {
            currentMap = value;
        }
    }


    public int TimesOfTheMonth
    {
        get
        {
            return timesOfTheMonth;
        }
        set
        {
            timesOfTheMonth = value;
        }
    }
    public int LastSenceNumber
    {
        get
        {
            return lastSenceNumber;
        }
        set
        {
            lastSenceNumber = value;
        }
    }
    public Dictionary<int, Transform> LevelTrans
    {
        get
        {
            return levelTrans;
        }

        set
        {
            levelTrans = value;
        }
    }
    public Dictionary<int, Vector3> LevelPos
    {
        get
        {
            return levelPos;
        }

        set
        {
            levelPos = value;
        }
    }

    /// <summary>
    /// 按下建获得名字 更具名字将类型添加.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="mTran"></param>
    public void addLevelTransInList(string name, Transform mTran)
    {
        // name must be a plain integer, or int.Parse throws. The first Transform registered under
        // a number wins, and later ones with the same name are ignored.
        int parName = int.Parse(name);
        if (LevelTrans.ContainsKey(parName))
        {

        }
        else
        {
            LevelTrans.Add(parName, mTran);
            LevelPos.Add(parName, mTran.position);
        }
    }

    /// <summary>
    /// 正圆轨迹.
    /// </summary>
    /// <param name="N"></param>
    /// <param name="n"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    public float getMyAxisY(float N, float n, float r)
    {
        // Point n of N, spaced evenly around a circle of radius r at angle 2πn/N radians;
        // getMyAxisX gives the matching X. Example: N 4 and n 1 give X 0 and Y r.
        return Mathf.Sin(n * 3.1415926f * 2 / N) * r;
    }
    public float getMyAxisX(float N, float n, float r)
    {
        return Mathf.Cos(n * 3.1415926f * 2 / N) * r;
    }

    /// <summary>
    ///  斜轨迹.
    /// </summary>
    /// <param name="N"></param>
    /// <param name="n"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    public float getMyAxis_Y(float N, float n, float r)
    {

        // The angle between (70, 20) and (-27, -70) is about 127 degrees, roughly 2.22 radians.
        // Atan(-70 / -27) plus π is about 4.34 radians, the direction of (-27, -70). So n 0 points
        // along (-27, -70), and n equal to N reaches about 6.56 radians, the direction of (70,
        // 20), along an arc of radius r.
        Vector3 ver1 = new Vector3(70, 20, 0);
        Vector3 ver2 = new Vector3(-27, -70, 0);
        float angle = Vector3.Angle(ver1, ver2) / 180f * 3.1415926f;
        float cos = Mathf.Atan(ver2.y / ver2.x);
        return Mathf.Sin(n * angle / N + cos + 3.1415926f) * r;
    }
    public float getMyAxis_X(float N, float n, float r)
    {
        // Same arc as getMyAxis_Y, giving the X coordinate for the same n.
        Vector3 ver1 = new Vector3(70, 20, 0);
        Vector3 ver2 = new Vector3(-27, -70, 0);
        float angle = Vector3.Angle(ver1, ver2) / 180f * 3.1415926f;
        float cos = Mathf.Atan(ver2.y / ver2.x);
        return Mathf.Cos(n * angle / N + cos + 3.1415926f) * r;
    }
    /// <summary>
    /// 生成动画
    /// </summary>
    /// <param name="ver"></param>
    /// <param name="addX"></param>
    /// <param name="addY"></param>
    /// <param name="addZ"></param>
    /// <returns></returns>
    public AnimationCurve getMyAnimationCurveX(Vector3 ver, float addX, float addY, float addZ)
    {
        // X curve over 0.8 s: it starts at ver.x + addX, reaches ver.x at 0.4 s and returns to
        // ver.x + addX at 0.8 s.
        AnimationCurve tempCurve = new AnimationCurve();
        tempCurve.AddKey(0, ver.x + addX);
        tempCurve.AddKey(0.4f, ver.x);
        tempCurve.AddKey(0.8f, ver.x + addX);
        return tempCurve;
    }
    /// <summary>
    /// Creates the animation.
    /// </summary>
    /// <param name="mtran">每个按钮</param>
    /// <param name="ver">大小</param>
    /// <param name="_x">每个方向放大或缩小的值</param>
    /// <param name="_y">每个方向放大或缩小的值</param>
    public void addAnimation(Transform mtran, Vector3 ver, float _x, float _y)
    {
        // Builds a 2 s squash-and-stretch on localScale. X swells to ver.x * (1 + 1/_x) three
        // times, while Y alternately shrinks to ver.y * (1 - 1/_y) and grows to ver.y * (1 +
        // 1/_y). Example: _x 10 gives width peaks of 1.1 times. _x and _y must be nonzero.
        if (mtran != null)
        {
            AnimationCurve Xcurve = new AnimationCurve();
            AnimationCurve Ycurve = new AnimationCurve();
            Xcurve.AddKey(0, ver.x);
            Xcurve.AddKey(0.2f, ver.x * (1 + 1 / _x));
            Xcurve.AddKey(0.6f, ver.x);
            Xcurve.AddKey(1, ver.x * (1 + 1 / _x));
            Xcurve.AddKey(1.4f, ver.x);
            Xcurve.AddKey(1.8f, ver.x * (1 + 1 / _x));
            Xcurve.AddKey(2, ver.x);


            Ycurve.AddKey(0, ver.y);
            Ycurve.AddKey(0.2f, ver.y * (1 - 1 / _y));
            Ycurve.AddKey(0.6f, ver.y * (1 + 1 / _y));
            Ycurve.AddKey(1, ver.y * (1 - 1 / _y));
            Ycurve.AddKey(1.4f, ver.y * (1 + 1 / _y));
            Ycurve.AddKey(1.8f, ver.y * (1 - 1 / _y));
            Ycurve.AddKey(2, ver.y);


            AnimationClip tempClip = new AnimationClip();
            tempClip.SetCurve("", typeof(Transform), "localScale.x", Xcurve);
            tempClip.SetCurve("", typeof(Transform), "localScale.y", Ycurve);
            // The clip is added under the name "asd" and started with PlayQueued, so it plays
            // after whatever the legacy Animation component is already playing. mtran needs that
            // component.
            mtran.animation.AddClip(tempClip, "asd");
            mtran.animation.wrapMode = WrapMode.Once;
            mtran.animation.PlayQueued("asd");
        }
    }

    /// <summary>
    /// Moves localPosition X and Y from 0 to ver over 0.5 s, using the same clip name and queueing;
    /// Z is not animated.
    /// </summary>
    public void addPosAnimation(Transform mtran, Vector3 ver)
    {
        if (mtran != null)
        {
            AnimationCurve Xcurve = new AnimationCurve();
            AnimationCurve Ycurve = new AnimationCurve();
            Xcurve.AddKey(0, 0);
            Xcurve.AddKey(0.5f, ver.x);

            Ycurve.AddKey(0, 0);
            Ycurve.AddKey(0.5f, ver.y);


            AnimationClip tempClip = new AnimationClip();
            tempClip.SetCurve("", typeof(Transform), "localPosition.x", Xcurve);
            tempClip.SetCurve("", typeof(Transform), "localPosition.y", Ycurve);
            mtran.animation.AddClip(tempClip, "asd");
            mtran.animation.wrapMode = WrapMode.Once;
            mtran.animation.PlayQueued("asd");
        }
    }
    #endregion

    #region 1,添加逗号;2,是否包含键值; 3,删除键值对; 设置某个键值对String,获取某个键值Int,并且关于文字加密的转换.
    /// <summary>
    /// Formats a number with thousands commas through getTargetString; for example, 1234567 becomes
    /// "1,234,567".
    /// </summary>
    public string addCommaInString(long str)
    {

        return getTargetString(str.ToString());
    }
    /// <summary>
    /// The name is DES-encrypted with the fixed key string before the lookup, so an entry written
    /// through raw PlayerPrefs under the plain name is not found.
    /// </summary>
    public bool hasKey(string key)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        return PlayerPrefs.HasKey(tempKeys);
    }
    public void deleteKey(string key)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        PlayerPrefs.DeleteKey(tempKeys);
    }

    /// <summary>
    /// Both the name and the value are encrypted, and the result is stored as a PlayerPrefs string.
    /// </summary>
    public void setString(string key, string values)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        string tempValues = DataEncryption.EncryptDES(values, "KEY_HERE");
        PlayerPrefs.SetString(tempKeys, tempValues);
    }
    /// <summary>
    /// Counterpart of setString. Callers that care about a missing entry check hasKey first, as
    /// isToday does.
    /// </summary>
    public string getString(string key)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        string tempValues = PlayerPrefs.GetString(tempKeys);
        return DataEncryption.DecryptDES(tempValues, "KEY_HERE");
    }
    /// <summary>
    /// The integer is stored as encrypted text, not with PlayerPrefs.SetInt, so only getInt can
    /// read it back.
    /// </summary>
    public void setInt(string key, int values)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        string tempValues = DataEncryption.EncryptDES(values + "", "KEY_HERE");
        PlayerPrefs.SetString(tempKeys, tempValues);
    }
    /// <summary>
    /// Returns defaultInt when the entry is missing or its decrypted text does not parse as an int.
    /// </summary>
    public int getInt(string key, int defaultInt)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        if (PlayerPrefs.HasKey(tempKeys))
        {
            string tempValues = PlayerPrefs.GetString(tempKeys);
            string tempStr = DataEncryption.DecryptDES(tempValues, "KEY_HERE");
            try
            {
                return int.Parse(tempStr);
            }
            catch
            {
                return defaultInt;
            }
        }
        else
            return defaultInt;
    }
    public void setFloat(string key, float values)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        string tempValues = DataEncryption.EncryptDES(values + "", "KEY_HERE");
        PlayerPrefs.SetString(tempKeys, tempValues);
    }
    /// <summary>
    /// Same pattern as getInt for floats, falling back to defaultFloat when the entry is missing or
    /// cannot be parsed.
    /// </summary>
    public float getFloat(string key, float defaultFloat)
    {
        string tempKeys = DataEncryption.EncryptDES(key, "KEY_HERE");
        if (PlayerPrefs.HasKey(tempKeys))
        {
            string tempValues = PlayerPrefs.GetString(tempKeys);
            string tempStr = DataEncryption.DecryptDES(tempValues, "KEY_HERE");
            try
            {
                return float.Parse(tempStr);
            }
            catch
            {
                return defaultFloat;
            }
        }
        else
            return defaultFloat;
    }

    /// <summary>
    /// Saves the vector as the '|' joined list "x|y|z" under key, through setDatasInList.
    /// </summary>
    public void setVector3(string key, Vector3 ver)
    {
        mVer.Add(ver.x);
        mVer.Add(ver.y);
        mVer.Add(ver.z);
        this.setDatasInList<float>(key, this.mVer);
        mVer.Clear();
    }
    public Vector3 getVector3(string key, Vector3 mV)
    {
        if (this.hasKey(key))
        {
            List<float> mMVer = getDatasFromList<float>(key);
            return new Vector3(getFloat(key, mMVer[0]), getFloat(key, mMVer[1]), getFloat(key, mMVer[2]));
        }
        else
        {
            return mV;
        }
    }


    /// <summary>
    /// 设置list中数据.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public bool setDatasInList<T>(string key, List<T> list)
    {
        // An empty list returns false and writes nothing, so whatever was stored under key before
        // is kept. Otherwise the items are joined by '|'; for example, [3, 2, 1] is stored as
        // "3|2|1".
        if (list.Count == 0)
        {
            return false;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        for (int i = 0; i < list.Count - 1; i++)
        {
            sb.Append(list[i]).Append("|");
        }
        sb.Append(list[list.Count - 1]);

        try
        {
            // Any exception during encryption or storage becomes a false return instead of
            // reaching the caller.
            setString(key, sb.ToString());
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取list中的数据.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    public List<T> getDatasFromList<T>(string key)
    {
        List<T> mList = new List<T>();
        // Splits the decrypted text on '|'. An empty first piece, as for an empty stored string,
        // returns null rather than an empty list, so callers must handle null. Empty pieces
        // further along are skipped.
        string[] strs = this.getString(key).Split("|"[0]);
        if (strs[0] == "")
            return null;
        T temp;
        temp = default(T);
        for (int i = 0; i < strs.Length; ++i)
        {
            if (!strs[i].Equals(String.Empty))
            {
                try
                {
                    // If conversion fails, the error is logged but temp keeps its previous value.
                    // The last good item, or default(T) for the first one, is therefore still
                    // added.
                    temp = (T)Convert.ChangeType(strs[i], typeof(T));
                }
                catch
                {
                    Debug.LogError("This  is " + typeof(T).Name.ToLower());
                }

                try
                {
                    mList.Add(temp);
                }
                catch
                {
                    Debug.LogError("Type  wrong!");
                }

            }
        }
        return mList;
    }

    /// <summary>
    /// 添加目标字符串中的逗号.
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public string getTargetString(string target)
    {
        // Walks the characters from the right, inserting ',' after every third one, then reverses
        // the result. Example: "1234567" builds "765,432,1" and reverses it to "1,234,567".
        string tempStr = String.Empty;
        int count = 0;
        for (int i = target.Length - 1; i >= 0; i--)
        {
            if (count % 3 == 0 && count != 0)
            {
                tempStr += ",";
            }
            tempStr += target[i];
            count++;
        }
        string targetStr = string.Empty;
        for (int i = tempStr.Length - 1; i >= 0; i--)
        {
            targetStr += tempStr[i];
        }
        return targetStr;

    }

    /// <summary>
    /// 字符串中是否有非数字字符.
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public bool isStringCotainsNumber(string str)
    {
        // Returns true as soon as one character fails char.IsNumber, and false when every
        // character passes, which includes an empty string.
        int count = str.Length;
        for (int i = 0; i < count; i++)
        {
            if (!char.IsNumber(str[i]))
                return true;
        }
        return false;
    }
    /// <summary>
    /// 获取工具的Key
    /// </summary>
    /// <param name="kt"></param>
    /// <returns></returns>
    public string setTheKeyOfTools(KeyType kt)
    {
        // Maps each of the five tool types to its statistics key; any other KeyType gives an empty
        // string.
        if (kt == KeyType.TOOLS_CHUIZI)
        {
            return UmengStatistics.tools_chuizi;
        }
        else
            if (kt == KeyType.TOOLS_SHUAXIN)
        {
            return UmengStatistics.tools_shuaxin;
        }
        else
                if (kt == KeyType.TOOLS_JIAOHUAN)
        {
            return UmengStatistics.tools_jiaohuan;
        }
        else
                    if (kt == KeyType.TOOLS_HENGSHU)
        {
            return UmengStatistics.tools_shandian;
        }
        else
            if (kt == KeyType.TOOLS_JEWEL)
        {
            return UmengStatistics.tools_jewel;
        }
        else
            return string.Empty;
    }

    #endregion

    #region Pay
    /// <summary>
    /// Passes price and cashAdd on to choseTheMethodToPay, which sends them to sendPay_DIANXIN
    /// whatever payMethods_ID holds.
    /// </summary>
    public void sendPayAsk(int index, int price, int cashAdd)
    {
        choseTheMethodToPay(price, cashAdd);
    }


    /// <summary>
    /// 选择支付方式
    /// </summary>
    /// <param name="price"></param>
    private void choseTheMethodToPay(int price, int coin)
    {
        sendPay_DIANXIN(price, coin);
    }

    private void sendPay_MM(int price)
    {
    }
    private void sendPay_LIANTONG(int price)
    {
    }

    /// <summary>
    /// 支付平台是电信
    /// </summary>
    /// <param name="price"></param>
    private void sendPay_DIANXIN(int price, int coin)
    {
        // Only prices 2, 6 and 18 open a payment dialog, each with its own code, and that same
        // number is passed on as the amount. Any other price returns without doing anything.
        switch (price)
        {
            case 2:
                SendPackage.sp.nbtM.showMoneyInfo(2, coin, CodeID.codeId_001);
                break;
            case 6:
                SendPackage.sp.nbtM.showMoneyInfo(6, coin, CodeID.codeId_002);
                break;
            case 18:
                SendPackage.sp.nbtM.showMoneyInfo(18, coin, CodeID.codeId_003);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置工具购买请求的CodeID
    /// 通过不同的Key码获取相应的Code
    /// </summary>
    /// <param name="kt"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public string setThePayCodeOfTools(KeyType kt, int num)
    {
        // The three tools with two pack sizes accept num 1 or 2. Any other num drops out of the
        // inner switch and returns empty. The two remaining tools ignore num, and step loss and
        // time loss share one code.
        switch (kt)
        {
            case KeyType.TOOLS_SHUAXIN:
                switch (num)
                {
                    case 1:
                        return CodeID.codeId_004;
                    case 2:
                        return CodeID.codeId_005;
                }
                break;
            case KeyType.TOOLS_CHUIZI:
                switch (num)
                {
                    case 1:
                        return CodeID.codeId_006;
                    case 2:
                        return CodeID.codeId_007;
                }
                break;
            case KeyType.TOOLS_HENGSHU:
                switch (num)
                {
                    case 1:
                        return CodeID.codeId_008;
                    case 2:
                        return CodeID.codeId_009;
                }
                break;
            case KeyType.TOOLS_JEWEL:
                return CodeID.codeId_010;
            case KeyType.TOOLS_JIAOHUAN:
                return CodeID.codeId_011;
            case KeyType.LoseStep:

                return CodeID.codeId_012;
            case KeyType.LoseTime:
                return CodeID.codeId_012;
            default:
                return string.Empty;
        }
        return string.Empty;
    }

    /// <summary>
    /// 取得工具的具体实现
    /// </summary>
    /// <param name="codeid"></param>
    public void getMyToolsNow(string codeid)
    {
        // Each purchase code adds its count, 1 or 2, to the stored tool total, tells the game UI,
        // and reports the price and amount to statistics. A code that matches none of them changes
        // nothing. It needs CalScore.GetInstance.gameUICtrl, so getPay_DIANXIN calls it only in
        // the in-game scene.
        if (codeid.Equals(CodeID.codeId_004))
        {
            changeIntData(KeyType.TOOLS_SHUAXIN, 1);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_SHUAXIN, 1);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_SHUAXIN), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN));
        }
        else
            if (codeid.Equals(CodeID.codeId_005))
        {
            changeIntData(KeyType.TOOLS_SHUAXIN, 2);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_SHUAXIN, 2);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_SHUAXIN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_SHUAXIN), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN)+1);
        }
        else
                if (codeid.Equals(CodeID.codeId_006))
        {
            changeIntData(KeyType.TOOLS_CHUIZI, 1);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_CHUIZI, 1);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_CHUIZI), getPriceOfBuyToolsAndLose(KeyType.TOOLS_CHUIZI), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN));
        }
        else
            if (codeid.Equals(CodeID.codeId_007))
        {
            changeIntData(KeyType.TOOLS_CHUIZI, 2);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_CHUIZI, 2);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_CHUIZI), getPriceOfBuyToolsAndLose(KeyType.TOOLS_CHUIZI), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN)+1);
        }
        else
                    if (codeid.Equals(CodeID.codeId_008))
        {
            changeIntData(KeyType.TOOLS_HENGSHU, 1);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_HENGSHU, 1);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_HENGSHU), getPriceOfBuyToolsAndLose(KeyType.TOOLS_HENGSHU), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN));
        }
        else
            if (codeid.Equals(CodeID.codeId_009))
        {
            changeIntData(KeyType.TOOLS_HENGSHU, 2);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_HENGSHU, 2);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_HENGSHU), getPriceOfBuyToolsAndLose(KeyType.TOOLS_HENGSHU), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN)+1);
        }
        else
                        if (codeid.Equals(CodeID.codeId_010))
        {
            changeIntData(KeyType.TOOLS_JEWEL, 1);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_JEWEL, 1);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_JEWEL), getPriceOfBuyToolsAndLose(KeyType.TOOLS_JEWEL), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN));
        }
        else
                            if (codeid.Equals(CodeID.codeId_011))
        {
            changeIntData(KeyType.TOOLS_JIAOHUAN, 1);
            CalScore.GetInstance.gameUICtrl.getToolsPurchseObjs(KeyType.TOOLS_JIAOHUAN, 1);
            UmengStatistics.PayToolsUseRMB(setTheKeyOfTools(KeyType.TOOLS_JIAOHUAN), getPriceOfBuyToolsAndLose(KeyType.TOOLS_JIAOHUAN), getNumbersOfThisMax(KeyType.TOOLS_SHUAXIN));
        }
    }

    /// <summary>
    /// 取得工具或失败情况对应在CSV中的下标
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int getIndexOfToolsInCSV(KeyType key)
    {
        // CSV row index for each tool, spaced three apart from 0 to 12; any other KeyType returns
        // -1.
        switch (key)
        {
            case KeyType.TOOLS_CHUIZI:
                return 3;

            case KeyType.TOOLS_SHUAXIN:
                return 0;

            case KeyType.TOOLS_HENGSHU:
                return 6;

            case KeyType.TOOLS_JIAOHUAN:
                return 9;

            case KeyType.TOOLS_JEWEL:
                return 12;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 获取购买工具的价格
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int getPriceOfBuyToolsAndLose(KeyType key)
    {
        // Picks from priceONRMB; for example, TOOLS_CHUIZI returns priceONRMB[1], which is 3.
        // Unknown types cost 1.
        switch (key)
        {
            case KeyType.TOOLS_CHUIZI:
                return priceONRMB[1];
            case KeyType.TOOLS_SHUAXIN:
                return priceONRMB[0];
            case KeyType.TOOLS_HENGSHU:
                return priceONRMB[2];
            case KeyType.TOOLS_JIAOHUAN:
                return priceONRMB[3];
            case KeyType.TOOLS_JEWEL:
                return priceONRMB[4];
            case KeyType.LoseStep:
                return priceONRMB[5];
            case KeyType.LoseTime:
                return priceONRMB[6];
            default:
                return 1;
        }
    }
    /// <summary>
    /// 取得工具的数量
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int getNumbersOfThisMax(KeyType key)
    {
        // Every case, including the default, returns 1.
        int num = 1;
        switch (key)
        {

            case KeyType.TOOLS_CHUIZI:
                return num;

            case KeyType.TOOLS_SHUAXIN:
                return num;

            case KeyType.TOOLS_HENGSHU:
                return num;

            case KeyType.TOOLS_JIAOHUAN:
                return 1;

            case KeyType.TOOLS_JEWEL:
                return 1;
            case KeyType.LoseStep:
                return 1;
            case KeyType.LoseTime:
                return 1;
            default:
                return 1;
        }
    }

    /// <summary>
    /// 取得平台反馈MM.
    /// </summary>
    public void getPay_MM(string codeId)
    {
    }
    /// <summary>
    /// 取得平台反馈LIANTONG.
    /// </summary>
    public void getPay_LIANTONG(string codeId)
    {
    }
    /// <summary>
    /// 取得平台反馈DIANXIN.
    /// </summary>
    public void getPay_DIANXIN(string codeId)
    {
        // codeId must be one leading character followed by digits, because int.Parse runs on the
        // remainder before any comparison is made. For the three cash codes, that number minus one
        // selects the entry in mySetCashDataLists.
        if (!string.IsNullOrEmpty(codeId))
        {
            int length = codeId.Length;
            int tempNum = 1;
            int index = int.Parse(codeId.Remove(0, tempNum));
            if (codeId.Equals(CodeID.codeId_001) || codeId.Equals(CodeID.codeId_002) || codeId.Equals(CodeID.codeId_003))
            {

                if (mySetCashDataLists[index - 1] != null)
                {
                    mySetCashDataLists[index - 1].getPayNow();
                }
            }
            else
                if (Application.loadedLevelName == "xiao3")
                {
                    if (codeId.Equals(CodeID.codeId_012))
                    {
                        if (CalScore.GetInstance.isTime == false)
                        {
                            UmengStatistics.PayToolsUseRMB("步数", getPriceOfBuyToolsAndLose(KeyType.LoseStep), 1);
                        }
                        else
                        {
                            UmengStatistics.PayToolsUseRMB("时间", getPriceOfBuyToolsAndLose(KeyType.LoseTime), 1);
                        }
                        CalScore.GetInstance.gameUICtrl.continueAfterPayForMyGame();
                    }
                    else
                    {
                        getMyToolsNow(codeId);
                    }
                }
                else
                {
                    Debug.Log("区域错误");
                }
        }
        else
        {
            Debug.Log("返回为空");
        }
        // Runs on every path that does not throw, including empty and wrong-scene results, so any
        // payment panels on SendPackage.sp get closed.
        if (SendPackage.sp != null)
        {
            if (SendPackage.sp.nbt != null)
            {
                SendPackage.sp.nbt.closeSucceed();
            }
            if (SendPackage.sp.nbtM != null)
            {
                SendPackage.sp.nbtM.closeSucceed();
            }

        }
    }

    /// <summary>
    /// Shows the not-open tip through UICtrl on the map scene or through the in-game UI in "xiao3";
    /// in any other scene it does nothing.
    /// </summary>
    public void noPayNow()
    {
        if (Application.loadedLevelName == "LevelSelectMap")
        {
            UICtrl.showLabelTips("封测版本暂未开通充值", 1.5f);
        }
        else
            if (Application.loadedLevelName == "xiao3")
            {
                gameData.gameUICtrl.showLabelTips("封测版本暂未开通充值");
            }
    }


    public PAYTYPE PayType
    {
        get
        {
            return payType();
        }
    }

    //获取支付类型
    public static PAYTYPE payType()
    {
        // With payMethods_ID at its initial value of 2, this returns PAY_DIANXIN.
        switch (payMethods_ID)
        {
            case 0://MM支付
                return PAYTYPE.PAY_MEIMEI;

            case 1://联通支付
                return PAYTYPE.PAY_LIANTONG;

            case 2://电信支付
                return PAYTYPE.PAY_DIANXIN;

            case 3://移动支付
                return PAYTYPE.PAY_YIDONG;

            default:
                return PAYTYPE.PAY_NOPAY;

        }
    }


    //获取手机的类型
    public int getTheMobileType()
    {
        return 1;
    }
    #endregion

    #region PlayStart 巨大币礼品
    /// <summary>
    /// Returns the Android amount on every platform; the iOS and WP fields are not read here.
    /// </summary>
    public static int newPlayerGift_Money
    {
        get
        {
            return newPlayerGetCoin_ANDROID;
        }

    }

    public int pullIntData(KeyType kt)
    {
        // The enum's int value indexes dataInt_keys and defualtIntNums, so only KeyType values 0
        // to 7 work here; a larger value throws IndexOutOfRangeException.
        int index = (int)kt;
        int temp = getInt(dataInt_keys[index], defualtIntNums[index]);
        return temp; 
    }
    public void changeIntData(KeyType kt,int num)
    {
        int index = (int)kt;
        int temp = getInt(dataInt_keys[index], defualtIntNums[index]);
        // Clamps at zero: a stored 3 plus -5 stores 0, and a stored 3 plus 2 stores 5.
        temp = temp + num > 0 ? temp + num : 0;
        setInt(dataInt_keys[index], temp);

    }
    /// <summary>
    /// Overwrites the stored value directly, with no clamping and no read of the old value.
    /// </summary>
    public void setInData(KeyType kt, int value_)
    {
        int index = (int)kt;
        setInt(dataInt_keys[index], value_);
    }
    /// <summary>
    /// Same as the KeyType overload but takes the array index directly, so index must be 0 to 7.
    /// </summary>
    public void changeIntData(int index, int num)
    {
        int temp = getInt(dataInt_keys[index], defualtIntNums[index]);
        temp = temp + num > 0 ? temp + num : 0;
        setInt(dataInt_keys[index], temp);

    }
    /// <summary>
    /// Returns the fallback used when nothing is stored; for example, 5 for the KeyType whose value
    /// is 6.
    /// </summary>
    public int getDefualtData(KeyType kt)
    {
        return defualtIntNums[(int)kt];
    }
    #endregion
}
