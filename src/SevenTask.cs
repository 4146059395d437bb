/*
 * Keeps isFinished, read from a "taskId,finished|..." list, as the state every row is drawn from.
 * succeedTask and failTask both redraw all rows from such a list; with no network, failTask gets
 * the list last saved under ConnectServer.key_task_id. submitTheTask checks today's task on the
 * device before handing it to ConnectServer, and succeedTaskToday grants the reward, marks the
 * task done in isFinished and in the saved list, then redraws its row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The seven-day task panel. The server's list ("taskId,finished|...") gives each task's state;
/// InformationOfWeekTask gives its day, text, the levels to pass and the reward, shown on the row
/// of its day. Only today's task (dayIndex) can be submitted, once its levels are passed; the
/// reward is granted when the server accepts it.
/// </summary>
public class SevenTask : MonoBehaviour
{
    /// <summary>
    /// Today's day, counted from 1; rows and items are read at dayIndex - 1.
    /// </summary>
    public int dayIndex;
    public GameObject taskObjs;
    public UILabel tipsLabel;
    public UILabel[] dayLabels = new UILabel[7];
    public UISprite[] daySprites = new UISprite[7];
    public SetTheShopDataInItems[] dayItems = new SetTheShopDataInItems[7];

    /// <summary>
    /// Task id to finished; a task the last list did not name has no entry, shows no state and
    /// cannot be submitted.
    /// </summary>
    private Dictionary<long, bool> isFinished = new Dictionary<long, bool>();
    private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

    public void openTheTask()
    {
        taskObjs.SetActive(true);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            failTask("请检查网络......", mGoDa.getString(ConnectServer.key_task_id));
            return;
        }
        tipsLabel.text = "请等待......";
        mGoDa.GloUICtrl.GetComponent<ConnectServer>().connectTask(this);
    }

    public void closeTheTask()
    {
        mGoDa.GloUICtrl.GetComponent<ConnectServer>().breakOutConnect();
        taskObjs.SetActive(false);
    }

    public void submitTheTask()
    {
        DataOfWeekTask task = getTheTaskOfDay(dayIndex);
        // A day with no task in the table, or a task the server's list did not name, stops here,
        // before any network check.
        if (task == null || !isFinished.ContainsKey(task.taskId))
        {
            tipsLabel.text = "今天没有可以提交的任务";
            return;
        }
        // Example: with levelNeed 20 and a saved MaxLevel of 15 the task is shown as not yet done;
        // a MaxLevel of 20 passes.
        if (mGoDa.getInt("MaxLevel", 0) < task.levelNeed)
        {
            tipsLabel.text = "任务还没有完成：" + task.taskDescription;
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            tipsLabel.text = "请检查网络......";
            return;
        }
        tipsLabel.text = "请等待......";
        mGoDa.GloUICtrl.GetComponent<ConnectServer>().connectTaskToday(this, task.taskId, dayItems[dayIndex - 1]);
    }

    /// <summary>
    /// list is the last list saved, or empty.
    /// </summary>
    public void failTask(string text, string list)
    {
        showTheTasks(list);
        tipsLabel.text = text;
    }

    public void succeedTask(string list)
    {
        showTheTasks(list);
        tipsLabel.text = "第" + dayIndex + "天";
    }

    public void failTaskToday(string text)
    {
        tipsLabel.text = text;
    }

    public void succeedTaskToday(SetTheShopDataInItems item)
    {
        // The day is the item's place in dayItems plus one, so dayItems[2] gives day 3.
        DataOfWeekTask task = getTheTaskOfDay(Array.IndexOf(dayItems, item) + 1);
        mGoDa.changeIntData((KeyType)task.rewardKey, task.rewardNums);
        mGoDa.UICtrl.showTheUIData();
        isFinished[task.taskId] = true;
        // A bar is put in front so the first entry also matches "|id,0", which becomes "|id,1",
        // and Substring(1) drops the added bar. Example: saved "12,0|13,0" with task 12 becomes
        // "|12,0|13,0", then "|12,1|13,0", saved as "12,1|13,0".
        mGoDa.setString(ConnectServer.key_task_id, ("|" + mGoDa.getString(ConnectServer.key_task_id)).Replace("|" + task.taskId + ",0", "|" + task.taskId + ",1").Substring(1));
        showTheTask(task);
        tipsLabel.text = "任务完成，获得" + RewardCode.getTheNameOfItem((KeyType)task.rewardKey) + " x" + task.rewardNums;
    }

    void showTheTasks(string list)
    {
        // Old states are cleared first, so an empty list leaves every row without a state.
        isFinished.Clear();
        if (!string.IsNullOrEmpty(list))
        {
            foreach (string taskStr in list.Split('|'))
            {
                string[] task = taskStr.Split(',');
                // Any finished value other than "1" counts as not done; a repeated id keeps its
                // last state.
                isFinished[long.Parse(task[0])] = task[1] == "1";
            }
        }
        foreach (DataOfWeekTask task in mGoDa.DataOfWeekTask)
        {
            showTheTask(task);
        }
    }

    void showTheTask(DataOfWeekTask task)
    {
        string state = string.Empty;
        if (isFinished.ContainsKey(task.taskId))
        {
            if (isFinished[task.taskId])
            {
                state = "已完成";
            }
            else if (task.dayIndex == dayIndex)
            {
                state = "今日任务";
            }
            else
            {
                state = "未完成";
            }
        }
        // Rows are placed by the task's own day, which must lie in 1..7 to index the seven rows.
        daySprites[task.dayIndex - 1].spriteName = task.spriteName;
        dayLabels[task.dayIndex - 1].text = "第" + task.dayIndex + "天 " + task.taskDescription + " 奖励" + RewardCode.getTheNameOfItem((KeyType)task.rewardKey) + " x" + task.rewardNums + " " + state;
    }

    DataOfWeekTask getTheTaskOfDay(int day)
    {
        foreach (DataOfWeekTask task in mGoDa.DataOfWeekTask)
        {
            if (task.dayIndex == day)
            {
                return task;
            }
        }
        return null;
    }
}
