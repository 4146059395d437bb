using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The state of the level being played: which level, its row, its limits, tasks, score and the
/// flags the interface and the board read.
/// </summary>
public class CalScore
{
	private static CalScore calScore;

	public GameUICtrl gameUICtrl;
	public CalControl calControl;
	public CalCondition calCondition;

	/// <summary>
	/// The row setTasks read for curLevel.
	/// </summary>
	public LvlInfo lvlInfo;

	public int integral;
	public int[] integral_123 = new int[3];
	public int totalTime;
	public int totalMoveCount;
	/// <summary>
	/// Zero-based level index, or the area number on a boss level.
	/// </summary>
	public int curLevel;
	/// <summary>
	/// Levels passed, saved as "MaxLevel"; level MaxLevel is the highest one open.
	/// </summary>
	public int MaxLevel;
	public int starNumber;

	public List<string> task_key_list = new List<string>();
	/// <summary>
	/// Task key to the count still to clear; a key leaves once its count reaches 0.
	/// </summary>
	public Hashtable taskHashNew = new Hashtable();
	public string taskExplain;
	/// <summary>
	/// Colour-changing tiles: fewest and most colours a tile cycles through, the rounds between
	/// productions and the tiles made each time (column bianse, "2|3|3|2").
	/// </summary>
	public int[] task_changeSelf_int = new int[4];

	public string key_red = "red";
	public string key_orange = "orange";
	public string key_yellow = "yellow";
	public string key_green = "green";
	public string key_cyan = "cyan";
	public string key_blue = "blue";

	/// <summary>
	/// Seconds it takes one energy point to come back.
	/// </summary>
	public int time_energy = 600;

	public bool isBoss;
	public bool isStart;
	public bool isGetResult;
	public bool isLose;
	public bool isWin;
	public bool isTime;
	public bool isIntegralTask;
	public bool isFindTarget;
	public bool isProZhaDan;
	public bool isMobilePlatform;

	private CalScore()
	{
	}

	public static CalScore GetInstance
	{
		get
		{
			if (calScore == null)
			{
				calScore = new CalScore();
			}
			return calScore;
		}
	}

	/// <summary>
	/// Reads the row of curLevel (the boss table when isBoss) and sets the limit, the tasks and the
	/// star scores from it, with the score and the result flags back at their start.
	/// </summary>
	public void setTasks()
	{
		CSVDataInfo csv = CSVDataInfo.GetInstance;
		lvlInfo = isBoss ? csv.readBossData() : csv.readNoramlData();

		// limitCondition is "step:25" or "time:90".
		string[] limit = lvlInfo.limitCondition.Split(':');
		isTime = limit[0] == "time";
		totalTime = isTime ? int.Parse(limit[1]) : 0;
		totalMoveCount = isTime ? 0 : int.Parse(limit[1]);

		integral_123[0] = lvlInfo.RequireIntegral;
		integral_123[1] = lvlInfo.RequireIntegral2;
		integral_123[2] = lvlInfo.RequireIntegral3;

		task_key_list.Clear();
		taskHashNew.Clear();
		string[] keys = new string[]{key_red, key_orange, key_yellow, key_green, key_cyan, key_blue};
		int[] counts = new int[]{lvlInfo.red, lvlInfo.orange, lvlInfo.yellow, lvlInfo.green, lvlInfo.cyan, lvlInfo.blue};
		for (int k = 0; k < keys.Length; k++)
		{
			if (counts[k] > 0)
			{
				task_key_list.Add(keys[k]);
				taskHashNew.Add(keys[k], counts[k]);
			}
		}
		// task is the kind of goal: "color" (the colour counts), "jifen" (the one-star score) or
		// "find" (bring the target down).
		isIntegralTask = lvlInfo.task == "jifen";
		isFindTarget = lvlInfo.task == "find";
		isProZhaDan = !string.IsNullOrEmpty(lvlInfo.zhadan);

		for (int k = 0; k < task_changeSelf_int.Length; k++)
		{
			task_changeSelf_int[k] = 0;
		}
		if (!string.IsNullOrEmpty(lvlInfo.bianse))
		{
			string[] change = lvlInfo.bianse.Split('|');
			for (int k = 0; k < change.Length && k < task_changeSelf_int.Length; k++)
			{
				task_changeSelf_int[k] = int.Parse(change[k]);
			}
		}
		taskExplain = lvlInfo.LevelInfo;

		integral = 0;
		starNumber = 0;
		isStart = false;
		isGetResult = false;
		isLose = false;
		isWin = false;
	}

	/// <summary>
	/// One more of key cleared: its count goes down, the key leaves at 0, and the counter on screen
	/// follows. Keys that are no task are left alone.
	/// </summary>
	public void HashAdd(Hashtable hash, string key)
	{
		if (!hash.ContainsKey(key))
		{
			return;
		}
		int left = (int)hash[key] - 1;
		if (left <= 0)
		{
			hash.Remove(key);
		}
		else
		{
			hash[key] = left;
		}
		if (gameUICtrl != null && hash == taskHashNew)
		{
			gameUICtrl.updateOneTaskData(key);
		}
	}
}
