using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The five tools on the board. The hammer, the line and the swap wait for the cells they are used
/// on; the shuffle and the jewel act at once. Each use spends one of the tool.
/// </summary>
public class UseTools : MonoBehaviour
{
	[HideInInspector]
	public CalControl calControl;
	[HideInInspector]
	public bool isUsingTools;

	CalScore calScore = CalScore.GetInstance;
	GlobeData_UI gdu = GlobeData_UI.GetInstance;
	SpecialDataInfo spet = SpecialDataInfo.GetInstance;

	KeyType usingKey;

	/// <summary>
	/// The tool's button on the level's tool bar (GameUICtrl's tool arrays).
	/// </summary>
	int buttonIndex(KeyType key)
	{
		switch (key)
		{
		case KeyType.TOOLS_CHUIZI: return 0;
		case KeyType.TOOLS_HENGSHU: return 1;
		case KeyType.TOOLS_JIAOHUAN: return 2;
		case KeyType.TOOLS_SHUAXIN: return 3;
		default: return 4;
		}
	}

	/// <summary>
	/// The zero-based level from which the tool can be used.
	/// </summary>
	int unlockLevel(KeyType key)
	{
		switch (key)
		{
		case KeyType.TOOLS_HENGSHU: return 1;
		case KeyType.TOOLS_JIAOHUAN: return 2;
		case KeyType.TOOLS_JEWEL: return 3;
		default: return 0;
		}
	}

	/// <summary>
	/// Empty when the tool can be used in this level, else why not (the level that opens it).
	/// Every tool is open on a boss level.
	/// </summary>
	public string getToolsLimitExplain(KeyType key)
	{
		if (calScore.isBoss || calScore.curLevel >= unlockLevel(key))
		{
			return string.Empty;
		}
		return (unlockLevel(key) + 1) + CSVDataInfo.GetInstance.TextInfosLanguage[121];
	}

	/// <summary>
	/// Whether the tool could be used right now: the level runs, the board is still and no other
	/// tool is waiting, and the tool is open in this level.
	/// </summary>
	public bool judgeIsCanUseTools(KeyType key)
	{
		return calScore.isStart && !calControl.isLinking_Remove && !isUsingTools && getToolsLimitExplain(key) == string.Empty;
	}

	void begin(KeyType key)
	{
		isUsingTools = true;
		usingKey = key;
		calScore.gameUICtrl.changeTheStateOfUseTools(buttonIndex(key), true);
	}

	/// <summary>
	/// Puts a waiting tool down unused.
	/// </summary>
	public void cancel()
	{
		isUsingTools = false;
		calScore.gameUICtrl.changeTheStateOfUseTools(buttonIndex(usingKey), false);
	}

	/// <summary>
	/// Spends one of the tool in use and puts it down.
	/// </summary>
	public void spend()
	{
		gdu.changeIntData(usingKey, -1);
		UmengStatistics.UseTools(gdu.setTheKeyOfTools(usingKey), 1, 0);
		cancel();
		calScore.gameUICtrl.isToolsCanUse();
	}

	public bool isExchange()
	{
		return isUsingTools && usingKey == KeyType.TOOLS_JIAOHUAN;
	}

	/// <summary>
	/// The hammer: the next tile tapped is cleared.
	/// </summary>
	public void selectMissObs()
	{
		begin(KeyType.TOOLS_CHUIZI);
		calControl.guidetNovice.leadChuizi();
	}

	/// <summary>
	/// The line: the next plain tile tapped becomes a row or column tile.
	/// </summary>
	public void selectHV()
	{
		begin(KeyType.TOOLS_HENGSHU);
	}

	/// <summary>
	/// The swap: the next two neighbours picked change places, with or without a line.
	/// </summary>
	public void selectExchangeTools()
	{
		begin(KeyType.TOOLS_JIAOHUAN);
		calControl.soundControl.playToolsJiaoHuan_Select();
	}

	/// <summary>
	/// The shuffle: the board is shuffled now.
	/// </summary>
	public void selectRefresh()
	{
		begin(KeyType.TOOLS_SHUAXIN);
		spend();
		calControl.soundControl.playToolsRefresh();
		StartCoroutine(calControl.setRefresh(0));
	}

	/// <summary>
	/// The jewel: a plain tile drawn at random becomes a jewel now.
	/// </summary>
	public void changeJewel()
	{
		ChangeInfo ci = randJewelOrHV();
		if (ci == null)
		{
			return;
		}
		begin(KeyType.TOOLS_JEWEL);
		spend();
		calControl.soundControl.playToolsJewel();
		startChange(0, ci.i, ci.j);
	}

	/// <summary>
	/// The tap of a waiting hammer or line on (i,j); false when no such tool waits, or the cell
	/// holds nothing it works on.
	/// </summary>
	public bool useOn(int i, int j)
	{
		CalSelf cs = calControl.elements_self[i, j];
		if (!isUsingTools || cs == null || usingKey == KeyType.TOOLS_JIAOHUAN)
		{
			return false;
		}
		if (usingKey == KeyType.TOOLS_CHUIZI)
		{
			if (cs.effect == Effect.PassWordDoorBody || cs.index_element == spet.find_index_start)
			{
				return false;
			}
			spend();
			calControl.soundControl.playToolsChuiZi();
			if (cs.effect == Effect.PassWordDoor)
			{
				calControl.passWordDoor.clearUpPassWordDoor(i, j);
				StartCoroutine(calControl.toolRemove(new List<CalSelf>()));
			}
			else
			{
				StartCoroutine(calControl.toolRemove(new List<CalSelf>{cs}));
			}
			return true;
		}
		if (cs.index_element < spet.red_index || cs.index_element > spet.blue_index)
		{
			return false;
		}
		spend();
		calControl.soundControl.playToolsBrush();
		startChange(1, i, j);
		return true;
	}

	/// <summary>
	/// A plain colour tile drawn at random, for the jewel or line given by a tool.
	/// </summary>
	public ChangeInfo randJewelOrHV()
	{
		List<CalSelf> plain = new List<CalSelf>();
		for (int i = 0; i < calControl.M; i++)
		{
			for (int j = calControl.start_N; j < calControl.N; j++)
			{
				CalSelf cs = calControl.elements_self[i, j];
				if (cs != null && !calControl.isObstacles[i, j] && cs.index_element >= spet.red_index && cs.index_element <= spet.blue_index)
				{
					plain.Add(cs);
				}
			}
		}
		if (plain.Count == 0)
		{
			return null;
		}
		CalSelf pick = plain[Random.Range(0, plain.Count)];
		ChangeInfo ci = new ChangeInfo();
		ci.i = pick.i;
		ci.j = pick.j;
		ci.pos = calControl.elementPos[pick.i, pick.j];
		return ci;
	}

	/// <summary>
	/// Turns the plain tile at (i,j) into a jewel (kind 0) or a row or column tile of its colour
	/// (kind 1).
	/// </summary>
	public void startChange(int kind, int i, int j)
	{
		CalSelf cs = calControl.elements_self[i, j];
		if (cs == null || cs.index_element < spet.red_index || cs.index_element > spet.blue_index)
		{
			return;
		}
		if (kind == 0)
		{
			calControl.pool.setElement(cs, spet.jewel_index, spet.jewel);
		}
		else
		{
			// Each colour's row tile sits at 7 + 3 * (colour - 1), its column tile right after.
			calControl.pool.setElement(cs, spet.red_H_index + (cs.index_element - 1) * 3 + Random.Range(0, 2), cs.tag);
		}
		iTween.ShakeScale(cs.gameObject, Vector3.one * 0.25f, 0.3f);
	}
}
