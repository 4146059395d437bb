/*
 * Runs one server request at a time and routes its reply to the caller that asked for it. Each
 * connect method refuses while connectResult is not NULL, records its caller and ConnectType, and
 * calls toConnetSever. toConnetSever clears old replies, starts the checkeSocketIsOver coroutine
 * and runs SocketClass.run on a new thread to connect. SocketClass reports back through delegates
 * that init wires once: setResult_Connect either sends the typed request or sets ERROR, and each
 * result handler stores its reply and sets SCUCCESSFUL. The coroutine waits while the state is
 * CONNECTING, answers the caller from the stored reply and resets the state to NULL.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System;

public class ConnectServer : MonoBehaviour
{
    /// <summary>
    /// Chooses both the request that setResult_Connect sends and the branch of checkeSocketIsOver
    /// that handles the reply.
    /// </summary>
    public ConnectType connectType;
    [HideInInspector]
    public ConnectResult connectResult;


    /// <summary>
    /// Static request fields; version goes out with every request type.
    /// </summary>
    public static string version = "1.0.0";
    /// <summary>
    /// Replaced in toConnetSever by the device id stored in GlobeData_UI.
    /// </summary>
    public static string actorFlag = "flag";
    /// <summary>
    /// Holds the last code passed to connectCode, which setResult_Connect sends.
    /// </summary>
    public static string code = "code";
    public static string key_dayIndex = "dayIndex";
    /// <summary>
    /// Set by connectTaskToday and sent with that request.
    /// </summary>
    public static long taskId = 1;
    /// <summary>
    /// GlobeData_UI key for the task list, stored as taskId,finished pairs joined by '|'.
    /// </summary>
    public static string key_task_id = "itemids";
    public static string key_task_oldTime = "taskOldTime";

    private RewardInEveryDayCtrl riedc;
    private RewardCode rcode;
    private SevenTask sTask;
    private SetTheShopDataInItems taskToday;
    private Announcement annoucement;
    private Thread socketThread;
    /// <summary>
    /// Lets init wire the SocketClass delegates only once.
    /// </summary>
    private bool isFirst = false;

    private SignInfo signInfo;
    private CodeInfo codeInfo;
    private TaskInfo taskinfo;
    private TaskTodayInfo taskTodayInfo;
    private AnnouncementInfo announcementInfo;

    private GlobeData_UI gdu = GlobeData_UI.GetInstance;
    /// <summary>
    /// A single SocketClass serves every request; sc.init reconfigures it before each run.
    /// </summary>
    private SocketClass sc = new SocketClass();

    /// <summary>
    /// Every connect method has the same shape: refuse while a request is running, keep the caller
    /// for the coroutine's answer, set the type, then start.
    /// </summary>
    public void connectSign(RewardInEveryDayCtrl ried)
    {
        if (connectResult != ConnectResult.NULL)
        {
            Debug.Log("it is connecting !");
            return;
        }
        riedc = ried;
        connectType = ConnectType.SIGN;

        toConnetSever();
    }

    public void connectCode(string codeStr, RewardCode rc)
    {
        if (connectResult != ConnectResult.NULL)
        {
            Debug.Log("it is connecting !");
            return;
        }
        connectType = ConnectType.CODE;
        rcode = rc;
        code = codeStr;

        toConnetSever();
    }

    public void connectTask(SevenTask st)
    {
        if (connectResult != ConnectResult.NULL)
        {
            Debug.Log("it is connecting !");
            return;
        }
        sTask = st;
        connectType = ConnectType.TASK;

        toConnetSever();
    }

    public void connectTaskToday(SevenTask st, long taskId_, SetTheShopDataInItems ttd)
    {
        if (connectResult != ConnectResult.NULL)
        {
            Debug.Log("it is connecting !");
            return;
        }
        sTask = st;
        taskToday = ttd;
        // Overwrites the static taskId that the request reads.
        taskId = taskId_;
        connectType = ConnectType.TASKTODAY;

        toConnetSever();
    }

    public void connectAnnouncement(Announcement at)
    {
        if (connectResult != ConnectResult.NULL)
        {
            Debug.Log("it is connecting !");
            return;
        }
        annoucement = at;
        connectType = ConnectType.ANNOUNCEMENT;

        toConnetSever();
    }

    /// <summary>
    /// Only a request still in CONNECTING can be broken off. The thread is aborted, and the
    /// coroutine is stopped by name, which works because it was started by name. The state then
    /// returns to NULL, so no caller is answered.
    /// </summary>
    public void breakOutConnect()
    {
        if (socketThread != null && connectResult == ConnectResult.CONNECTING)
        {
            Debug.Log("break out the connect !");
            socketThread.Abort();
            StopCoroutine("checkeSocketIsOver");
            connectResult = ConnectResult.NULL;
            return;
        }
        else
        {
            Debug.Log("it has connected !");
        }
    }

    void init()
    {
        if (isFirst) return;
        isFirst = true;
        sc.connectEvent = new SocketClass.ConnectEvent(setResult_Connect);
        sc.signEvent = new SocketClass.SignEvent(setResult_Sign);
        sc.codeEvent = new SocketClass.CodeEvent(setResult_Code);
        sc.taskEvent = new SocketClass.TaskEvent(setResult_task);
        sc.taskTodayEvent = new SocketClass.TaskTodayEvent(setResult_taskToday);
        sc.announcementEvent = new SocketClass.AnnouncementEvent(announcementE);
    }

    void toConnetSever()
    {
        // Set before the coroutine starts, so its first check waits instead of finishing at once.
        connectResult = ConnectResult.CONNECTING;
        // The previous replies are dropped before connecting, so a failed connect leaves them null.
        signInfo = null;
        codeInfo = null;
        taskinfo = null;
        taskTodayInfo = null;
        announcementInfo = null;
        StartCoroutine("checkeSocketIsOver");
        // The device id lives under a key made by DataEncryption.GetMd5_16. A 30-character random
        // string is created the first time and reused on later requests.
        string ActorFlag = DataEncryption.GetMd5_16("actorFlag");
        if (!gdu.hasKey(ActorFlag))
        {
            gdu.setString(ActorFlag, new RandomString().random(StringType.LOW_UP_NUMBER, 30));
        }
        actorFlag = gdu.getString(ActorFlag);

        // Wires the delegates before the thread starts, so they exist when SocketClass reports.
        init();
        // This first run on the new thread only connects; the typed request follows in
        // setResult_Connect.
        sc.init(ConnectType.CONNECT);
        socketThread = new Thread(sc.run);
        socketThread.Start();
    }

    /// <summary>
    /// On failure, ERROR ends the coroutine's wait with every reply still null, so the caller gets
    /// the failure path. For ANNOUNCEMENT that means showAnnouncement(null), which returns at once.
    /// On success the request for connectType is set up, with the code or taskId where that type
    /// needs it, and sc.run is called directly from this handler.
    /// </summary>
    void setResult_Connect(bool isSuccessfull, string text)
    {
        Debug.Log("connnect isSuccessfull : " + isSuccessfull + " ----------------- text : " + text);
        if (!isSuccessfull)
        {
            connectResult = ConnectResult.ERROR;
            Debug.Log("connect result --- error !");
            return;
        }
        // Does nothing after the first call.
        init();
        if (connectType == ConnectType.SIGN)
        {
            signInfo = null;
            sc.init(version, actorFlag, connectType);
            sc.run();
        }
        else if (connectType == ConnectType.CODE)
        {
            codeInfo = null;
            Debug.Log("code : " + code);
            sc.init(version, actorFlag, code, connectType);
            sc.run();
        }
        else if (connectType == ConnectType.TASK)
        {
            taskinfo = null;
            sc.init(version, actorFlag, connectType);
            sc.run();
        }
        else if (connectType == ConnectType.TASKTODAY)
        {
            taskTodayInfo = null;
            sc.init(version, actorFlag, taskId, connectType);
            sc.run();
        }
        else if (connectType == ConnectType.ANNOUNCEMENT)
        {
            sc.init(version, connectType);
            sc.run();
        }
    }

    /// <summary>
    /// Each result handler stores the reply, null included, and only then marks the request done.
    /// The coroutine reads the reply after that state change.
    /// </summary>
    void setResult_Sign(SignInfo si)
    {
        signInfo = null;
        signInfo = si;
        if (signInfo != null)
        {
            Debug.Log("VersionResult : " + signInfo.VersionResult + "-- UserId : " + signInfo.UserId + "-- SignResult : " + signInfo.SignResult + "-- LastSignTimes : " + signInfo.LastSignTimes + "-- ContinuouSignTimes : " + signInfo.ContinuouSignTimes + "-- TotalSignTimes : " + signInfo.TotalSignTimes);
        }
        Debug.Log("sign is over !");
        connectResult = ConnectResult.SCUCCESSFUL;
    }

    void setResult_Code(CodeInfo ci)
    {
        codeInfo = null;
        codeInfo = ci;
        if (codeInfo != null)
        {
            Debug.Log("VersionResult : " + codeInfo.VersionResult + "-- UserId : " + codeInfo.UserId + "-- CodeResult : " + codeInfo.CodeResult + "-- ItemId : " + codeInfo.ItemId + "-- ItemCount : " + codeInfo.ItemCount);
        }
        connectResult = ConnectResult.SCUCCESSFUL;
    }

    void setResult_task(TaskInfo ti)
    {
        taskinfo = null;
        taskinfo = ti;
        if (taskinfo != null)
        {
            Debug.Log("VersionResult : " + taskinfo.VersionResult + "-- UserId : " + taskinfo.UserId + "-- DayIndex : " + taskinfo.DayIndex + "-- TaskSize : " + taskinfo.TaskSize);
        }

        connectResult = ConnectResult.SCUCCESSFUL;
    }

    void setResult_taskToday(TaskTodayInfo tti)
    {
        taskTodayInfo = null;
        taskTodayInfo = tti;
        if (taskTodayInfo != null)
        {
            Debug.Log("VersionResult : " + taskTodayInfo.VersionResult + "-- UserId : " + taskTodayInfo.UserId + "-- DayIndex : " + taskTodayInfo.DayIndex + "-- TaskId : " + taskTodayInfo.TaskId + "-- Result : " + taskTodayInfo.Result + "-- failreason : " + taskTodayInfo.Failreason);
        }
        connectResult = ConnectResult.SCUCCESSFUL;
    }

    /// <summary>
    /// Logs each announcement along with its creation time, converted by
    /// AboutTimeParameter.getTicksJavaToCsharp and formatted as a date.
    /// </summary>
    void announcementE(AnnouncementInfo ainfo)
    {
        announcementInfo = null;
        announcementInfo = ainfo;
        if (ainfo != null)
        {
            for (int i = 0; i < ainfo.size; i++)
            {
                Debug.Log("context : " + ainfo.annInfos[i].context);
                Debug.Log("timeCreat : " + new DateTime(AboutTimeParameter.getTicksJavaToCsharp(ainfo.annInfos[i].timeCreat)).ToString("yyyy-MM-dd"));

            }
        }
        else
        {
            Debug.Log("none AnnouncementInfo !");
        }
        connectResult = ConnectResult.SCUCCESSFUL;
    }

    /// <summary>
    /// Polls once per frame until the state leaves CONNECTING, then answers the caller for
    /// connectType. Each type takes the same steps. A null reply is a failed request. A
    /// VersionResult other than 1 reports a version failure and opens the update prompt. Otherwise
    /// the type-specific result is handed on. The state returns to NULL only at the very end, so no
    /// new request can start while the answer is being delivered.
    /// </summary>
    IEnumerator checkeSocketIsOver()
    {
        while (connectResult == ConnectResult.CONNECTING)
        {
            yield return null;
        }
        Debug.Log("connect is over !");
        switch (connectType)
        {
            case ConnectType.SIGN:
                // A null reply means the request failed; a failed connect leaves the reply null
                // too, since toConnetSever resets it before connecting.
                if (signInfo == null)
                {
                    riedc.showFailLabe("访问失败，请稍后再试！", true);
                    Debug.Log("访问失败，请稍后再试！");
                }
                else
                {
                    if (signInfo.VersionResult == 1)
                    {
                        Debug.Log("版本验证成功");
                    }
                    else
                    {
                        riedc.showFailLabe("版本验证失败", true);
                        Debug.Log("版本验证失败");
                        if (CheckIsOpenThing.ciot != null)
                        {
                            CheckIsOpenThing.ciot.toUpDateVersion();
                        }
                        // This break leaves the outer switch, so the final reset to NULL still
                        // runs.
                        break;
                    }
                    Debug.Log("UserId : " + signInfo.UserId);
                    // SignResult 1 grants the reward, -1 and -2 report their own failures, and any
                    // other value is only logged.
                    if (signInfo.SignResult == 1)
                    {
                        Debug.Log("签到成功");
                        riedc.getTheReward(signInfo);
                    }
                    else if (signInfo.SignResult == -1)
                    {
                        riedc.showFailLabe("时间限制", true);
                        Debug.Log("时间限制");
                    }
                    else if (signInfo.SignResult == -2)
                    {
                        riedc.showFailLabe("签到过了", true);
                        Debug.Log("签到过了");
                    }
                    Debug.Log("LastSignTimes : " + signInfo.LastSignTimes);
                    Debug.Log("ContinuouSignTimes : " + signInfo.ContinuouSignTimes);
                    Debug.Log("TotalSignTimes : " + signInfo.TotalSignTimes);
                }
                break;
            case ConnectType.CODE:
                if (codeInfo == null)
                {
                    Debug.Log("访问失败，请稍后再试！");
                    rcode.sendFail("访问失败，请稍后再试！");
                }
                else
                {
                    if (codeInfo.VersionResult == 1)
                    {

                        Debug.Log("版本验证成功");
                    }
                    else
                    {
                        rcode.sendFail("版本验证失败");
                        Debug.Log("版本验证失败");
                        if (CheckIsOpenThing.ciot != null)
                        {
                            CheckIsOpenThing.ciot.toUpDateVersion();
                        }
                        break;
                    }

                    Debug.Log("UserId : " + codeInfo.UserId);
                    // CodeResult 1 grants ItemCount of ItemId. Each value from -1 to -6 has its
                    // own failure message, and any other value gets a generic one.
                    switch (codeInfo.CodeResult)
                    {
                        case 1:
                            rcode.sendSucceed(codeInfo.ItemId, codeInfo.ItemCount);
                            Debug.Log("验证码成功");
                            break;
                        case -1:
                            rcode.sendFail("时间限制");
                            Debug.Log("时间限制");
                            break;
                        case -2:
                            rcode.sendFail("被使用过了");
                            Debug.Log("被使用过了");
                            break;
                        case -3:
                            rcode.sendFail("多次使用同一类型激活码");
                            Debug.Log("多次使用同一类型激活码");
                            break;
                        case -4:
                            rcode.sendFail("错误的激活码");
                            Debug.Log("错误的激活码");
                            break;
                        case -5:
                            rcode.sendFail("重试");
                            Debug.Log("重试");
                            break;
                        case -6:
                            rcode.sendFail("此类型兑换码已使用");
                            Debug.Log("此类型兑换码已使用");
                            break;
                        default:
                            rcode.sendFail("未知错误");
                            Debug.Log("未知错误");
                            break;
                    }

                    Debug.Log("ItemId : " + codeInfo.ItemId);
                    Debug.Log("ItemCount : " + codeInfo.ItemCount);
                }
                break;
            case ConnectType.TASK:
                if (taskinfo == null)
                {
                    Debug.Log("访问失败，请稍后再试！");
                    // Every task failure also passes the task list last stored under key_task_id,
                    // except the out-of-date case, which passes an empty string.
                    sTask.failTask("访问失败，请稍后再试！", gdu.getString(key_task_id));
                }
                else
                {
                    if (taskinfo.VersionResult == 1)
                    {
                        Debug.Log("版本验证成功");
                    }
                    else
                    {
                        Debug.Log("版本验证失败");
                        sTask.failTask("版本验证失败", gdu.getString(key_task_id));
                        if (CheckIsOpenThing.ciot != null)
                        {
                            CheckIsOpenThing.ciot.toUpDateVersion();
                        }
                        break;
                    }
                    // dayIndex is set before the task count is checked, so it updates even when
                    // the list is empty.
                    sTask.dayIndex = taskinfo.DayIndex;
                    Debug.Log("UserId : " + taskinfo.UserId);
                    if (taskinfo.TaskSize <= 0)
                    {
                        Debug.Log("任务个数为0");
                        sTask.failTask("任务个数为0", gdu.getString(key_task_id));
                    }
                    else
                    {
                        // Builds taskId,finished pairs joined by '|'; e.g. tasks (3, finished 1)
                        // and (4, finished 0) give 3,1|4,0.
                        string taskidvalue = string.Empty;
                        for (int i = 0; i < taskinfo.TaskSize; i++)
                        {
                            Debug.Log("dayIndex : " + taskinfo.Task[i].dayIndex + " taskId :  " + taskinfo.Task[i].taskId + " finished :  " + taskinfo.Task[i].finished + " startTime : " + taskinfo.Task[i].startTime);
                            if (taskinfo.Task[i].finished == 1)
                            {
                                Debug.Log("此任务已经完成！");
                            }
                            else if (taskinfo.Task[i].finished == 0)
                            {
                                Debug.Log("此任务未完成！");
                            }
                            if (i != taskinfo.TaskSize - 1)
                            {
                                taskidvalue += taskinfo.Task[i].taskId + "," + taskinfo.Task[i].finished + "|";
                            }
                            else
                            {
                                taskidvalue += taskinfo.Task[i].taskId + "," + taskinfo.Task[i].finished;
                            }
                        }
                        // TaskSize is at least 1 here, so the string is never empty, and the list,
                        // the current time and the day index are always stored.
                        if (taskidvalue != string.Empty)
                        {
                            gdu.setString(key_task_id, taskidvalue);
                            // After day 7 the list is still saved, but the caller gets a failure
                            // with an empty list instead of success.
                            if (sTask.dayIndex > 7)
                            {
                                Debug.Log("任务超过7天了！");
                                sTask.failTask("任务已过时！", string.Empty);
                            }
                            else
                            {
                                sTask.succeedTask(taskidvalue);
                            }
                            System.DateTime dt = System.DateTime.Now;
                            string time_now = dt.ToString("yyyy-MM-dd-hh");
                            Debug.Log("time_now : " + time_now);
                            gdu.setString(key_task_oldTime, time_now);
                            gdu.setInt(key_dayIndex, taskinfo.DayIndex);
                        }
                    }
                }
                break;
            case ConnectType.TASKTODAY:
                if (taskTodayInfo == null)
                {
                    Debug.Log("访问失败，请稍后再试！");
                    sTask.failTaskToday("访问失败，请稍后再试！");
                }
                else
                {
                    if (taskTodayInfo.VersionResult == 1)
                    {
                        Debug.Log("版本验证成功");
                    }
                    else
                    {
                        Debug.Log("版本验证失败");
                        sTask.failTaskToday("版本验证失败");

                        if (CheckIsOpenThing.ciot != null)
                        {
                            CheckIsOpenThing.ciot.toUpDateVersion();
                        }
                        break;
                    }
                    // TaskId -1 is checked before DayIndex -1, and both before Result, so each of
                    // these gives its own failure.
                    if (taskTodayInfo.TaskId == -1)
                    {
                        Debug.Log("无此任务");
                        sTask.failTaskToday("无此任务");
                    }
                    else if (taskTodayInfo.DayIndex == -1)
                    {
                        Debug.Log("该任务已经在更早时间内完成");
                        sTask.failTaskToday("该任务已经在更早时间内完成");
                    }
                    else if (taskTodayInfo.Result == 1)
                    {
                        Debug.Log("任务完成成功！");
                        sTask.succeedTaskToday(taskToday);
                    }
                    else
                    {
                        Debug.Log("任务验证失败");
                        // A fail reason brings its own answer below.
                        if (taskTodayInfo.Failreason == 0)
                        {
                            sTask.failTaskToday("任务验证失败");
                        }

                        // A positive value is a number of days and becomes the leading number of
                        // the message; e.g. 3 gives a message that starts with 3.
                        if (taskTodayInfo.Failreason > 0)
                        {
                            Debug.Log(taskTodayInfo.Failreason + "天后才可以进行提交");
                            sTask.failTaskToday("" + taskTodayInfo.Failreason + "天后才可以进行提交");
                        }
                        else if (taskTodayInfo.Failreason < 0)
                        {
                            Debug.Log("任务已过期" + taskTodayInfo.Failreason + "天");
                            // A reply overdue by fewer than 7 days still counts as done: -6
                            // succeeds, while -7 fails with the day count in the message.
                            if (taskTodayInfo.Failreason > -7)
                            {
                                sTask.succeedTaskToday(taskToday);
                            }
                            else
                            {
                                sTask.failTaskToday("任务已过期" + taskTodayInfo.Failreason + "天");
                            }
                        }
                    }
                }
                break;
            case ConnectType.ANNOUNCEMENT:
                // The announcement reply goes to Announcement whether or not it is null;
                // Announcement returns on null.
                annoucement.showAnnouncement(announcementInfo);
                break;
            default:
                break;
        }
        // Reset last, after the caller has been answered, which lets the next connect call
        // through.
        connectResult = ConnectResult.NULL;
    }
}
