using UnityEngine;
using System.Collections;

/// <summary>
/// The end of a level: the win with its stars and saved progress, the continue offer when the
/// moves, the seconds or a bomb's turns run out, the loss, and the energy a level costs.
/// </summary>
public class WinOrLost : MonoBehaviour
{
	[HideInInspector]
	public CalControl calControl;

	CalScore calScore = CalScore.GetInstance;
	GlobeData_UI gdu = GlobeData_UI.GetInstance;

	bool isEnergyChanged = false;
	bool isPackageOffered = false;
	/// <summary>
	/// This play was won; kept here, since the next level's panel sets CalScore's flags back.
	/// </summary>
	bool isWon = false;

	public void winGame()
	{
		calScore.isStart = false;
		calScore.isGetResult = true;
		calScore.isWin = true;
		isWon = true;
		StartCoroutine(win());
	}

	IEnumerator win()
	{
		// A level won has at least its first star.
		calScore.starNumber = calScore.starNumber < 1 ? 1 : calScore.starNumber;
		if (calScore.isBoss)
		{
			gdu.addMyBossDatasInList_BOSS(calScore.starNumber, calScore.integral);
		}
		else
		{
			gdu.addMyDatasInList(calScore.starNumber, calScore.integral);
			calScore.MaxLevel = gdu.getInt("MaxLevel", 0);
			if (calScore.curLevel + 1 > calScore.MaxLevel)
			{
				calScore.MaxLevel = calScore.curLevel + 1;
				gdu.setInt("MaxLevel", calScore.MaxLevel);
			}
		}
		UmengStatistics.FinishLevel((calScore.curLevel + 1).ToString());
		calControl.soundControl.playWinGame();
		yield return new WaitForSeconds(0.5f);
		calScore.gameUICtrl.winOrLoseShow(true);
	}

	/// <summary>
	/// Offers to go on for coins: kind 0 when the moves or seconds ran out, 1 when a bomb went off.
	/// </summary>
	public void offerContinue(int kind)
	{
		calScore.isStart = false;
		calScore.isGetResult = true;
		calScore.isLose = true;
		calScore.gameUICtrl.showPurchesOnLose(kind);
		if (GuidetNoviceFreeContinue.gnfc != null)
		{
			GuidetNoviceFreeContinue.gnfc.leadContinue();
		}
	}

	/// <summary>
	/// The continue offer was let go: the level is lost.
	/// </summary>
	IEnumerator loseGame()
	{
		calScore.isStart = false;
		calScore.isGetResult = true;
		calScore.isLose = true;
		calControl.soundControl.playLoseGame();
		UmengStatistics.FailLevel((calScore.curLevel + 1).ToString());
		yield return new WaitForSeconds(0.5f);
		calScore.gameUICtrl.winOrLoseShow(false);
	}

	/// <summary>
	/// Leaving or replaying a level not won costs one energy point, once a play; infinite energy
	/// costs nothing.
	/// </summary>
	public void changeEnergy()
	{
		if (isEnergyChanged || isWon || gdu.pullIntData(KeyType.ENERGY_INFINITE) != 0)
		{
			return;
		}
		isEnergyChanged = true;
		gdu.changeIntData(KeyType.ENERGY, -1);
	}

	/// <summary>
	/// When the panel of a lost level opens, the big tools package is offered, once a play, where
	/// SendPackage offers it: operators 2 and 3 have no tuhao package.
	/// </summary>
	public void getToolsPackage()
	{
		if (calScore.isLose && !calScore.isWin && !isPackageOffered && SendPackage.sp != null
			&& DontDestroyObj.ddo.Operator != 2 && DontDestroyObj.ddo.Operator != 3)
		{
			isPackageOffered = true;
			SendPackage.sp.showTuHao();
		}
	}
}
