using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bomb tiles with turns (element 59, column zhadan "count|turns"): each move takes a turn from
/// every bomb, a bomb cleared in a line is gone, and one at 0 goes off and ends the level unless
/// the player buys more turns.
/// </summary>
public class ProZhaDan : MonoBehaviour
{
	[HideInInspector]
	public CalControl calControl;

	CalScore calScore = CalScore.GetInstance;
	SpecialDataInfo spet = SpecialDataInfo.GetInstance;

	int boughtCount = 0;

	/// <summary>
	/// Turns plain tiles drawn at random into the level's bombs.
	/// </summary>
	public void setUp()
	{
		if (!calScore.isProZhaDan)
		{
			return;
		}
		string[] zhadan = calScore.lvlInfo.zhadan.Split('|');
		int count = int.Parse(zhadan[0]);
		int turns = int.Parse(zhadan[1]);
		for (int k = 0; k < count; k++)
		{
			ChangeInfo ci = calControl.useTools.randJewelOrHV();
			if (ci == null)
			{
				return;
			}
			CalSelf cs = calControl.elements_self[ci.i, ci.j];
			calControl.pool.setElement(cs, spet.zhaDan_index, cs.tag);
			cs.boomCount = turns;
		}
	}

	List<CalSelf> bombs()
	{
		List<CalSelf> list = new List<CalSelf>();
		for (int i = 0; i < calControl.M; i++)
		{
			for (int j = calControl.start_N; j < calControl.N; j++)
			{
				CalSelf cs = calControl.elements_self[i, j];
				if (cs != null && cs.index_element == spet.zhaDan_index)
				{
					list.Add(cs);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// One turn off every bomb; true when one went off, which offers the bomb-turn continue.
	/// </summary>
	public bool cutDown()
	{
		if (!calScore.isProZhaDan)
		{
			return false;
		}
		bool isBoom = false;
		List<CalSelf> list = bombs();
		for (int k = 0; k < list.Count; k++)
		{
			list[k].boomCount--;
			isBoom |= list[k].boomCount <= 0;
		}
		if (isBoom)
		{
			calControl.soundControl.playZhaDan_Boom();
			calControl.winOrLost.offerContinue(1);
		}
		return isBoom;
	}

	/// <summary>
	/// Turns bought after a loss: 5 more for every bomb the first seven times, 15 after that.
	/// </summary>
	public void buyBoomCountContinue()
	{
		int add = boughtCount < 7 ? 5 : 15;
		boughtCount++;
		List<CalSelf> list = bombs();
		for (int k = 0; k < list.Count; k++)
		{
			list[k].boomCount += add;
		}
	}
}
