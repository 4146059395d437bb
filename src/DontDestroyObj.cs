/*
 * Keeps one object alive across scene loads that runs the background music, the screen-sleep timer
 * and a regenerating energy counter. Update counts the counter down once per real-time second;
 * when it reaches zero it changes ENERGY through gdu, refreshes any open UI and restarts from
 * calS.time_energy, until ENERGY reaches gdu's default value. Pausing or quitting saves the clock
 * ticks and the seconds left. On resume, setIn credits the time away by the local clock in
 * getTime, then, when online, by a network time that a CheckNetWorkTime component fetches. While
 * play continues in level xiao3, the energy cap is one lower.
 */
using UnityEngine;
using System.Collections;
using System;

public class DontDestroyObj : MonoBehaviour {

    #region CET6-Score
    /// <summary>
    /// Points to the first instance created; Awake destroys any later copy, so this stays the only
    /// live instance.
    /// </summary>
    public static DontDestroyObj ddo;
    /// <summary>
    /// Static, so it outlives scene reloads; once set, every later copy of this object destroys
    /// itself in Awake.
    /// </summary>
    static bool isExist = false;

    /// <summary>
    /// calS supplies time_energy, the seconds per energy point, and the game-scene UI; gdu reads
    /// and writes the saved data.
    /// </summary>
    CalScore calS = CalScore.GetInstance;
    GlobeData_UI gdu = GlobeData_UI.GetInstance;
    GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

    static int count_pause;
    AudioClip aclicp = null;
    /// <summary>
    /// Real-time deadline for the next one-second tick in Update.
    /// </summary>
    float time_cutDown; //用于计算剩余体力的时间
    /// <summary>
    /// Seconds left until the next energy point; it is shown as a countdown and saved on pause.
    /// </summary>
    int time_total;     //用于计算剩余体力的时间

    bool isStart;              //判断自动增加体力是否满足增加条件
    public int Operator;    //2：中国电信   1：中国移动   0：中国联通

    readonly string key_newAPK = "new apk";
    #endregion
    void Awake()
    {
        if (isExist)
        {
            Destroy(gameObject);
            return;
        }
        // The flag is set before DontDestroyOnLoad so that a copy placed in a later scene sees it
        // at once in its own Awake.
        isExist = true;
        ddo = this;
        DontDestroyOnLoad(gameObject);

        // On Android, the first launch that lacks the marker key wipes every PlayerPrefs entry and
        // then writes the marker, so the wipe happens only once.
        if (!gdu.hasKey(key_newAPK) && Application.platform == RuntimePlatform.Android)
        {
            //如果是安卓平台，没有删除原用户数据的标记
            PlayerPrefs.DeleteAll();
            gdu.setInt(key_newAPK, 1);
        }
    }
    void Start()
    {
        Operator = 2;
        // Starts the countdown at a full interval; setIn later replaces it with a value based on
        // saved time.
        time_total = calS.time_energy;
        // delayExecution runs 0.2 seconds later, after the other objects' Start methods have run.
        Invoke("delayExecution", 0.2f);
    }

    /// <summary>
    /// Seconds without input before changeNormal hands the sleep timeout back to the system; set in
    /// the inspector.
    /// </summary>
    [SerializeField] private float time = 60.0f;

    void delayExecution()
    {
        Screen.sleepTimeout = -1; // SleepTimeout.NeverSleep;
        StartCoroutine("changeNormal");

        Application.targetFrameRate = 60; //设置帧率
        // setIn runs one second later, so the first energy recalculation happens after CSV data
        // and the time check are set up.
        Invoke("setIn", 1f);

        // Caches the scene's music clip, because OnLevelWasLoaded clears audio.clip in xiao3 and
        // restores it from this field afterwards.
        aclicp = audio.clip;
        CSVDataInfo.GetInstance.inIt();
        judgePlatform();                 //判断当前运行的平台

        // Passing true makes checkTime record a local-time stamp at once, even before the network
        // answer arrives.
        checkTime(true);

        if (Application.platform == RuntimePlatform.Android)
        {
            DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
            DCAgent.onResume();

            using (AndroidJavaClass unityClass002 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject objActivity002 = unityClass002.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //判断是否更改系统时间
                    ischangeSystemTime = objActivity002.Call<bool>("getChangeData", string.Empty);
                    //是否打开系统声音和音乐
                    Debug.Log(" ================ music");
                    bool ismusic = objActivity002.Call<bool>("setMusic");
                    // Brings the in-game music and sound toggles in line with the system setting
                    // returned by the activity.
                    changeMS(ismusic);
                }
            }
        }
        else
        {
            Debug.Log("Application.platform = " + Application.platform);
        }

    }
    /// <summary>
    /// Keys for saved state: the clock ticks and countdown at pause, and the snapshot that the
    /// network check compares against.
    /// </summary>
    string key_time = "OldTime";
    string key_time_left = "OldTimeLeft";
    string key_quitTime = "quitTimeKey";
    string key_oldEnery = "oldEneryCount";
    string key_leftInt = "oldLeft";
    string key_oldTimeEnergyNet = "oldTimeEnergyNet";
    string key_oldTimeEnergyLocal = "oldTimeEnergyLocal";

    void Update()
    {
        // The realtimeSinceStartup check limits each decrement to once per real second, whatever
        // the frame rate or timeScale.
        if (isStart == true && judgeIsStart(false) && time_cutDown < Time.realtimeSinceStartup)
        {
            time_cutDown = Time.realtimeSinceStartup + 1;
            time_total--;
            if (time_total <= 0)
            {
                gdu.changeIntData(KeyType.ENERGY, 1);

                if (gdu.UICtrl != null)
                {
                    gdu.UICtrl.showTheUIData();
                }
                if (calS.gameUICtrl != null)
                {
                    calS.gameUICtrl.showEnegryInGameSence();
                }
                // Charging stops once ENERGY reaches the default value; judgeIsStart and
                // OnLevelWasLoaded turn it on again.
                if (gdu.pullIntData(KeyType.ENERGY) >= gdu.getDefualtData(KeyType.ENERGY))
                {
                    isStart = false;
                }
                time_total = calS.time_energy;

                // After each gained point, the saved network snapshot is cleared and, when online,
                // taken again.
                toCheckInternetTime();
            }
            if (gdu.UICtrl != null)
            {
                // A TimeSpan from seconds formats as hh:mm:ss, so 125 seconds shows as 00:02:05.
                gdu.UICtrl.showEnegryTimeInformation(new TimeSpan(0, 0, time_total).ToString());
            }
            if (calS.gameUICtrl != null)
            {
                calS.gameUICtrl.showTheTimeToAddEnegry(new TimeSpan(0, 0, time_total).ToString());
            }
        }
    }

    void changeMS(bool isMusicOn)
    {
        Debug.Log(" ================ music == isMusicOn = " + isMusicOn);
        // Reads the current toggle states so that the checks below compare against fresh values.
        gdu.getTheMusicAndSoundState();
        // Each toggle is clicked only when its state differs from the target (1 for on, 0 for
        // off), so a toggle already in place is left alone.
        if (isMusicOn)
        {
            if (gdu.MusicState != 1 && gdu.UICtrl != null)
            {
                // Sending OnClick toggles the UI control so the button state matches the system
                // setting. Where the map's controller is missing (the start menu), there is none.
                gdu.UICtrl.myMusic.SendMessage("OnClick");
            }
            if (gdu.SoundState != 1 && gdu.UICtrl != null)
            {
                gdu.UICtrl.mySound.SendMessage("OnClick");
            }
            gdu.setInt("MusicStateInformation", 1);
            gdu.setInt("SoundStateInformation", 1);
        }
        else
        {
            if (gdu.MusicState != 0 && gdu.UICtrl != null)
            {
                gdu.UICtrl.myMusic.SendMessage("OnClick");
            }
            if (gdu.SoundState != 0 && gdu.UICtrl != null)
            {
                gdu.UICtrl.mySound.SendMessage("OnClick");
            }
            gdu.setInt("MusicStateInformation", 0);
            gdu.setInt("SoundStateInformation", 0);
        }
        gdu.getTheMusicAndSoundState();
        // The volume is the stored music state, 1 or 0, so music off plays silently instead of
        // stopping the source.
        changeBgVolume(gdu.getInt("MusicStateInformation", 1));

        audio.loop = true;
        audio.Play();
    }

    /// <summary>
    /// 判断当前运行平台
    /// </summary>
    void judgePlatform()
    {
        // The flag is later read by calS, which uses it for resolution handling on mobile.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.XBOX360)
        {
            calS.isMobilePlatform = true; //移动端比较特殊，需判断屏幕分辨率
        }
        else
        {
            calS.isMobilePlatform = false;
        }
    }

    /// <summary>
    /// Static and starting as StartMenu, so the level checks work before the first OnLevelWasLoaded
    /// call.
    /// </summary>
    static string loadLevelName = "StartMenu";

    void OnLevelWasLoaded(int level)
    {
        loadLevelName = Application.loadedLevelName;

        // xiao3 runs without the background clip; other levels put the cached clip back only if it
        // was cleared, so music already playing is not restarted.
        if (loadLevelName == "xiao3")
        {
            audio.clip = null;
        }
        else if (audio.clip == null)
        {
            Debug.Log("play levelselect music !");

            changeBgVolume(gdu.getInt("MusicStateInformation", 1));
            audio.clip = aclicp;
            audio.loop = true;
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        Debug.Log("loadedLevelname : " + loadLevelName);

        // true selects the level-load rule in judgeIsStart; in xiao3, that lets charging resume
        // from one below the cap.
        isStart = judgeIsStart(true);
    }
    public void changeBgVolume(float v)
    {
        audio.volume = v;
    }

    IEnumerator changeNormal()
    {
        Screen.sleepTimeout = -1; // SleepTimeout.NeverSleep;
        float t = 0;
        // t counts seconds without input; any key press starts the count again from zero.
        while (t < time)
        {
            t += Time.deltaTime;

            //监听屏幕触摸事件
            if (Input.anyKeyDown)
            {
                t = 0;
            }

            yield return null;
        }
        // After time seconds of no input, the system's sleep setting applies until
        // enterSystemSetting sees a key held.
        Screen.sleepTimeout = -2; // SleepTimeout.SystemSetting;
        StartCoroutine("enterSystemSetting");
    }
    IEnumerator enterSystemSetting()
    {
        while (true)
        {
            if (Input.anyKey)
            {
                // Input restores the never-sleep mode and the inactivity count; break ends this
                // coroutine after the new one starts.
                StartCoroutine("changeNormal");
                break;
            }
            yield return null;
        }
    }
    public void setIn_systemSetting()
    {
        // Stops both sleep coroutines so only one changeNormal runs after a resume.
        StopAllCoroutines();
        StartCoroutine("changeNormal");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        count_pause++;
        // pauseStatus tells leaving from returning, so a missed or extra callback (such as the one
        // at startup) does not swap the two.
        if (pauseStatus)
        {
            setOut();
        }
        else
        {
            // The 0.8 second delay gives the resumed app time to settle before setIn reads the
            // clock and the native flag.
            Invoke("setIn", 0.8f);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (pauseStatus)
            {
                DCAgent.onPause();
            }
            else
            {
                DCAgent.onResume();
            }
        }
        else
        {
            Debug.Log("Application.platform = " + Application.platform);
        }
    }
    void setIn()
    {
        Debug.Log("in");

        // Resets the inactivity timer so the screen stays awake after returning.
        setIn_systemSetting();

        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass unityClass002 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject objActivity002 = unityClass002.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //判断是否更改系统时间
                    ischangeSystemTime = objActivity002.Call<bool>("getChangeData", string.Empty);
                }
            }
        }
        else
        {
            Debug.Log("Application.platform = " + Application.platform);
        }
        // The local-clock credit runs first; checkInternetEngryEnter may then overwrite ENERGY
        // from the network time.
        getTime();
        checkInternetEngryEnter();
    }
    void setOut()//设置退出
    {
        Debug.Log("out");
        setTime();
        // The day key stores the same tick value as OnApplicationQuit writes.
        gdu.setString(string_DayOfToday, DateTime.Now.Ticks.ToString());
    }

    bool ischangeSystemTime;
    public void changeSystemTime(string result)
    {
        Debug.Log("changeSystemTime : " + result);
        // The next getTime uses the saved seconds left and ignores the clock gap.
        ischangeSystemTime = true;
    }

    void OnApplicationQuit() //应用退出
    {
        setTime();

        gdu.setString(string_DayOfToday, DateTime.Now.Ticks.ToString());
    }

    void setTime()//设置时间
    {
        long time = DateTime.Now.Ticks;

        gdu.setString(key_time, time.ToString());
        // When ENERGY is below the cap, the running countdown is saved; otherwise a full interval
        // is saved.
        gdu.setInt(key_time_left, judgeIsContinueAdd() ? time_total : calS.time_energy);
    }
    void getTime()//获取体力
    {
        // Resets the countdown first, so the early return leaves a full interval.
        time_total = calS.time_energy;

        if (!judgeIsStart(false))
        {
            Debug.Log("it is not start !");
            return;
        }

        long time_now = DateTime.Now.Ticks;

        if (ischangeSystemTime)
        {
            // With a changed system clock, no energy is credited for the time away; only the saved
            // countdown is restored.
            time_total = gdu.getInt(key_time_left, calS.time_energy);
            ischangeSystemTime = false;
        }
        else
        {
            if (gdu.hasKey(key_time) && judgeIsContinueAdd())
            {
                long time = long.Parse(gdu.getString(key_time)); //上一次的退出时间

                long times = time_now - time;

                // A zero or negative gap, such as a clock set back, credits nothing but still
                // resaves the current time below.
                if (times > 0)
                {
                    TimeSpan ts = new TimeSpan(times);
                    int totalSecond = (int)ts.TotalSeconds; //计算经过的时间  如果比energyTime大，则添加一点体力给玩家
                    Debug.Log("totalSecond : " + totalSecond);

                    // k counts whole intervals passed; with time_energy 300 and 700 seconds away,
                    // k is 2 and the remainder k1 is 100.
                    int k = totalSecond / calS.time_energy;
                    if (k != 0)
                    {
                        if (loadLevelName != "xiao3")
                        {
                            // The conditional binds looser than the sum: when ENERGY plus k stays
                            // under the cap, k is passed; otherwise the gap to the cap. With
                            // ENERGY 3, cap 5 and k 4, it passes 2.
                            gdu.changeIntData(KeyType.ENERGY, gdu.pullIntData(KeyType.ENERGY) +
                                k < gdu.getDefualtData(KeyType.ENERGY) ? k : gdu.getDefualtData(KeyType.ENERGY) - gdu.pullIntData(KeyType.ENERGY));
                        }
                        else
                        {
                            // Same as above, but in xiao3 the gap is to one below the cap.
                            gdu.changeIntData(KeyType.ENERGY, gdu.pullIntData(KeyType.ENERGY) +
                                k < gdu.getDefualtData(KeyType.ENERGY) ? k : gdu.getDefualtData(KeyType.ENERGY) - gdu.pullIntData(KeyType.ENERGY) - 1);
                        }

                        //更新界面数据
                        if (gdu.UICtrl != null)
                        {
                            gdu.UICtrl.showTheUIData();
                        }
                        if (calS.gameUICtrl != null)
                        {
                            calS.gameUICtrl.showEnegryInGameSence();
                        }
                    }

                    //判断体力是否大于上限
                    if (judgeIsContinueAdd())
                    {
                        int k1 = totalSecond % calS.time_energy;
                        // Subtracts the leftover seconds from the saved countdown; saved 80 minus
                        // 100 gives -20, which earns one more point and leaves 300 - 20 = 280
                        // seconds.
                        int timeleft = gdu.getInt(key_time_left, calS.time_energy) - k1;
                        if (timeleft < 0 && judgeIsStart(false))
                        {
                            gdu.changeIntData(KeyType.ENERGY, 1);
                            time_total = calS.time_energy + timeleft;
                            //更新界面数据
                            if (gdu.UICtrl != null)
                            {
                                gdu.UICtrl.showTheUIData();
                            }

                            if (calS.gameUICtrl != null)
                            {
                                calS.gameUICtrl.showEnegryInGameSence();
                            }
                        }
                        else
                        {
                            time_total = (timeleft >= 0 ? timeleft : calS.time_energy);
                        }
                    }
                }
            }
        }

        //保存时间
        gdu.setString(key_time, time_now.ToString());
        // The time and a full interval are saved at once, so a second resume without a pause in
        // between credits only the new gap.
        gdu.setInt(key_time_left, calS.time_energy);

        isStart = judgeIsStart(false);
    }

    /// <summary>
    /// Each network check keeps its own CheckNetWorkTime, added once and reused, so their callbacks
    /// don't replace each other.
    /// </summary>
    CheckNetWorkTime cnwtEnergy2;
    CheckNetWorkTime cnwtEnergy3;

    void checkInternetEngryEnter()
    {
        // Runs only with a snapshot saved by checkInternetEngryQuit and ENERGY_INFINITE at 0.
        if (Application.internetReachability != NetworkReachability.NotReachable && gdu.hasKey(key_quitTime) &&
            gdu.pullIntData(KeyType.ENERGY_INFINITE) == 0)
        {
            if (cnwtEnergy2 == null) cnwtEnergy2 = gameObject.AddComponent<CheckNetWorkTime>();
            // The callback is assigned again on every call before the request starts.
            cnwtEnergy2.succeed = checkInternetEnergySucceed;
            cnwtEnergy2.getNetWorkTime();
        }
    }
    void checkInternetEnergySucceed(long ticks_now)
    {
        //获取当前网络时间
        //获取离开的时间，计算离开了多久
        long ticks_out = long.Parse(gdu.getString(key_quitTime));
        long k = ticks_now - ticks_out;
        TimeSpan ts = new TimeSpan(k);
        int all_second = (int)ts.TotalSeconds;
        // Whole intervals away by network time. C# division truncates toward zero, so a gap of
        // less than one interval backwards still gives 0.
        int v_increase = all_second / calS.time_energy;
        //计算要增加的体力值 = 离开的时间经过的总分钟数计算涨了多少体力
        if (v_increase >= 0)
        {
            //check if game is stay in level 8
            if (loadLevelName != "xiao3")
            {
                // Sets ENERGY outright to the snapshot value plus the gain, up to the cap. With a
                // snapshot of 2, 950 seconds and time_energy 300, this gives 5 when the cap is 5;
                // in xiao3 it gives 4.
                gdu.setInData(KeyType.ENERGY, gdu.getInt(key_oldEnery, 0) + v_increase < gdu.getDefualtData(KeyType.ENERGY) ?
                        gdu.getInt(key_oldEnery, 0) + v_increase : gdu.getDefualtData(KeyType.ENERGY));
            }
            else
            {
                gdu.setInData(KeyType.ENERGY, gdu.getInt(key_oldEnery, 0) + v_increase < gdu.getDefualtData(KeyType.ENERGY) ?
                        gdu.getInt(key_oldEnery, 0) + v_increase : gdu.getDefualtData(KeyType.ENERGY) - 1);
            }
            if (gdu.UICtrl != null)
            {
                gdu.UICtrl.showTheUIData();
            }

            if (calS.gameUICtrl != null)
            {
                calS.gameUICtrl.showEnegryInGameSence();
            }
            isStart = judgeIsStart(false);
        }
        //判断体力是否大于上限
        if (judgeIsContinueAdd() && all_second >= 0)
        {
            int k1 = all_second % calS.time_energy;
            // Uses the countdown saved in the snapshot; here a result of exactly 0 resets to a
            // full interval instead of being kept.
            int timeleft = gdu.getInt(key_leftInt, calS.time_energy) - k1;
            if (timeleft < 0 && judgeIsStart(false))
            {
                gdu.changeIntData(KeyType.ENERGY, 1);
                time_total = calS.time_energy + timeleft;
                //更新界面数据
                if (gdu.UICtrl != null)
                {
                    gdu.UICtrl.showTheUIData();
                }

                if (calS.gameUICtrl != null)
                {
                    calS.gameUICtrl.showEnegryInGameSence();
                }
            }
            else
            {
                time_total = (timeleft > 0 ? timeleft : calS.time_energy);
            }
        }
        // Saves a new snapshot with this network time so the next resume counts from now.
        checkInternetEngryQuit(ticks_now);
    }
    void checkInternetEngryQuit(long ticks)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && judgeIsStart(false))
        {
            gdu.setString(key_quitTime, ticks.ToString());
            gdu.setInt(key_oldEnery, gdu.pullIntData(KeyType.ENERGY));
            // A countdown of 0 is saved as a full interval.
            gdu.setInt(key_leftInt, time_total == 0 ? calS.time_energy : time_total);
        }
    }
    /// <summary>
    /// 每次体力加一时，同步当前网络时间
    /// </summary>
    public void toCheckInternetTime()
    {
        // The old snapshot is deleted first, so an offline player has no snapshot and
        // checkInternetEngryEnter skips until a new one is saved.
        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) == 0 && gdu.hasKey(key_quitTime))
        {
            gdu.deleteKey(key_quitTime);
            gdu.deleteKey(key_oldEnery);
            gdu.deleteKey(key_leftInt);
        }
        if (Application.internetReachability != NetworkReachability.NotReachable && judgeIsStart(false))
        {
            if (cnwtEnergy3 == null) cnwtEnergy3 = gameObject.AddComponent<CheckNetWorkTime>();
            cnwtEnergy3.succeed = checkInternetEngryQuit;
            cnwtEnergy3.getNetWorkTime();
        }
    }
    /// <summary>
    /// 判断当前的体力是否继续增加
    /// </summary>
    /// <returns></returns>
    bool judgeIsContinueAdd()
    {
        // Using >= rather than == also stops charging when ENERGY is above the cap.
        if (gdu.pullIntData(KeyType.ENERGY) >= gdu.getDefualtData(KeyType.ENERGY))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 判断体力增加是否满足增加条件
    /// </summary>
    /// <returns></returns>
    bool judgeIsStart(bool isLoadLevel)
    {
        // With infinite energy set, no timer runs at all.
        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) != 0) return false;

        // Outside xiao3, charging runs whenever ENERGY is below the cap.
        if (loadLevelName != "xiao3")
        {
            return judgeIsContinueAdd();
        }
        else
        {
            //在第8关中的判断方式
            if (isLoadLevel && gdu.pullIntData(KeyType.ENERGY) == gdu.getDefualtData(KeyType.ENERGY))
            {
                //能量满了
                return false;
            }
            // Example with cap 5: on a level load, ENERGY 4 allows charging, but a later check at
            // 4 stops it, so in xiao3 the timer never goes past 4.
            if (!isLoadLevel && gdu.pullIntData(KeyType.ENERGY) == gdu.getDefualtData(KeyType.ENERGY) - 1)
            {
                //能量满了，但允许玩家继续玩
                return false;
            }
            if (gdu.pullIntData(KeyType.ENERGY) < gdu.getDefualtData(KeyType.ENERGY))
            {
                return true;
            }
        }
        return false;
    }
    #region 判断时间是否准确
    CheckNetWorkTime cnwtEnergy1;
    int id = 0;
    bool isCheckTime;

    /// <summary>
    /// 判断时间是否准确
    /// 记录玩家这一次开始游戏的时间
    /// 如果可以获取网络时间，记录这一次游戏的网络时间
    /// 如果不能获取网路的时间，记录玩家的系统本地时间
    /// 判断系统时间是否被更改
    /// </summary>
    public void checkTime(bool isct)
    {
        // Runs only when ENERGY_INFINITE is 1; otherwise nothing is stored.
        if (gdu.pullIntData(KeyType.ENERGY_INFINITE) == 1)
        {
            // isCheckTime decides, in both callbacks, which of the keys below gets written.
            isCheckTime = isct;
            if (isCheckTime) noneNetwork();
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (cnwtEnergy1 == null) cnwtEnergy1 = gameObject.AddComponent<CheckNetWorkTime>();
                cnwtEnergy1.succeed = checkTimeSucceed;
                cnwtEnergy1.fail = checkTimeFail;
                // Either checkTimeSucceed or checkTimeFail is called when the request ends.
                cnwtEnergy1.getNetWorkTime();
            }
            else
            {
                //无网络连接，返回到开始界面
                Debug.Log("无网络连接！");
                noneNetwork();
            }
        }
    }

    void checkTimeSucceed(long timelong)
    {
        DateTime dt = new DateTime(timelong);

        gdu.setString(stringOfThisTimePlayGame_HasInternet, timelong.ToString());

        //判断购买的体力是否不正常
        if (isCheckTime)
        {
            if (gdu.hasKey(stringOfPurchseenegry_NoInternet))
            {
                // Here TotalDays is negative for any earlier time, even by one tick, so the stored
                // value is replaced only when the network time is earlier.
                if ((new DateTime(timelong) - new DateTime(long.Parse(gdu.getString(stringOfPurchseenegry_NoInternet)))).TotalDays < 0)
                {
                    //当前的网络时间小于上一次记录的时间
                    gdu.setString(stringOfPurchseenegry_NoInternet, timelong.ToString());
                }
            }
            else
            {
                //如果在离线前没购买过体力，则判断这一次的系统时间是否修改了
                gdu.setString(stringOfThisTimePlayGame_NoInternet, DateTime.Now.Ticks.ToString());
            }
        }
        else
        {
            // The first network time after a check with isct false is kept, and later ones leave
            // it alone.
            if (!gdu.hasKey(stringOfPurchseenegry_HasInternet))
            {
                gdu.setString(stringOfPurchseenegry_HasInternet, timelong.ToString());
            }
        }
    }
    void checkTimeFail(string error)
    {
        Debug.Log("error : " + error);
        noneNetwork();
    }

    void noneNetwork()
    {
        if (gdu.hasKey(stringOfThisTimePlayGame_NoInternet))
        {
            // TotalDays is positive for any later time, so the stamp moves forward on each call
            // and never moves back.
            if ((DateTime.Now - new DateTime(long.Parse(gdu.getString(stringOfThisTimePlayGame_NoInternet)))).TotalDays > 0)
            {
                gdu.setString(stringOfThisTimePlayGame_NoInternet, DateTime.Now.Ticks.ToString());
            }
        }
        else
        {
            gdu.setString(stringOfThisTimePlayGame_NoInternet, DateTime.Now.Ticks.ToString());
        }

        if (isCheckTime)
        {

        }
        else
        {
            // Records the local time once, when a check with isct false cannot reach the network.
            if (!gdu.hasKey(stringOfPurchseenegry_NoInternet))
            {
                gdu.setString(stringOfPurchseenegry_NoInternet, DateTime.Now.Ticks.ToString());
            }
        }
    }

    /// <summary>
    /// 玩家点击直接退出
    /// </summary>
    public void quitGame(string s)
    {
        // The string argument is ignored.
        Application.Quit();
    }


    public static string stringOfPurchseenegry_NoInternet = "Key_GetMyEnegryTime_INFINITE_NoInternet";
    public static string stringOfPurchseenegry_HasInternet = "Key_GetMyEnegryTime_INFINITE_HasInternet";
    public static string stringOfThisTimePlayGame_HasInternet = "Key_PlayGameTime_HasInternet";
    public static string stringOfThisTimePlayGame_NoInternet = "Key_PlayGameTime_NoInternet";

    public static string string_DayOfToday = "dayOfTodayUseEnegry";
    #endregion

    #region 支付方式

    public void getPay(string codeId)
    {
    }
    public void setChannel(string cha)
    {
        // int.Parse throws a FormatException if cha is not a whole number.
        GlobeData_UI.payMethods_ID = int.Parse(cha);
    }
    #endregion
}
