using UnityEngine;
using System.Collections;

/// <summary>
/// Counts the seconds of a timed level, warns when few moves or seconds are left, and decides
/// whether the level is won or its limit ran out.
/// </summary>
public class CalCondition : MonoBehaviour
{
	/// <summary>
	/// The few-moves-left warning.
	/// </summary>
	public WarnAnimation animS;

	CalScore calScore = CalScore.GetInstance;

	float second = 0;

	void Awake()
	{
		calScore.calCondition = this;
	}

	void Update()
	{
		if (!calScore.isStart || !calScore.isTime || calScore.totalTime <= 0)
		{
			return;
		}
		second += Time.deltaTime;
		if (second < 1)
		{
			return;
		}
		second -= 1;
		calScore.totalTime--;
		calScore.gameUICtrl.updateTimeOrStepData();
		if (calScore.totalTime == 15)
		{
			warnFewLeft();
		}
		else if (calScore.totalTime > 0 && calScore.totalTime <= 5)
		{
			calScore.calControl.soundControl.playRemindTime();
		}
		if (calScore.totalTime <= 0)
		{
			StartCoroutine(endOfTime());
		}
	}

	IEnumerator endOfTime()
	{
		while (calScore.calControl.isLinking_Remove)
		{
			yield return null;
		}
		checkTask();
	}

	/// <summary>
	/// Five moves or fifteen seconds left: the warning, the tense music and a tool suggested.
	/// </summary>
	public void warnFewLeft()
	{
		animS.startAnimation(true, 1f, 1, 2f);
		calScore.calControl.soundControl.playBG_Limit(GlobeData_UI.GetInstance.getInt("MusicStateInformation", 1), true);
		calScore.gameUICtrl.useWhichOneChooseOfTools();
	}

	/// <summary>
	/// Every task done wins (a score level once its moves or seconds are over); the limit run out
	/// with tasks left offers the continue.
	/// </summary>
	public void checkTask()
	{
		if (calScore.isGetResult)
		{
			return;
		}
		if (isWon())
		{
			calScore.calControl.winOrLost.winGame();
		}
		else if (isOver())
		{
			calScore.calControl.winOrLost.offerContinue(0);
		}
	}

	bool isOver()
	{
		return calScore.isTime ? calScore.totalTime <= 0 : calScore.totalMoveCount <= 0;
	}

	/// <summary>
	/// Every task done (a score level once its moves or seconds are over).
	/// </summary>
	public bool isWon()
	{
		bool isDone = calScore.taskHashNew.Count == 0
			&& (!calScore.isIntegralTask || calScore.integral >= calScore.integral_123[0])
			&& (!calScore.isFindTarget || calScore.calControl.findTarget.isFound());
		return isDone && (!calScore.isIntegralTask || isOver());
	}
}
