using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The target to bring down (element 60): it falls like a tile, steps one row down after each
/// move, and leaves the board from the bottom row, which ends the task.
/// </summary>
public class FindTarget : MonoBehaviour
{
	[HideInInspector]
	public CalControl calControl;
	[HideInInspector]
	public bool isMoving;

	SpecialDataInfo spet = SpecialDataInfo.GetInstance;

	int foundCount = 0;

	CalSelf getTarget()
	{
		for (int i = 0; i < calControl.M; i++)
		{
			for (int j = calControl.start_N; j < calControl.N; j++)
			{
				CalSelf cs = calControl.elements_self[i, j];
				if (cs != null && cs.index_element == spet.find_index_start)
				{
					return cs;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// True once the target has left the board.
	/// </summary>
	public bool isFound()
	{
		return foundCount > 0 && getTarget() == null;
	}

	public void startMove()
	{
		CalSelf target = getTarget();
		if (!isMoving && target != null)
		{
			StartCoroutine(move(target));
		}
	}

	IEnumerator move(CalSelf target)
	{
		isMoving = true;
		int i = target.i, j = target.j;
		if (j == calControl.start_N)
		{
			calControl.jewelFuntion.produceAngel(calControl.elementPos[i, j], 0.8f);
			calControl.soundControl.playCat();
			calControl.calProcedure.destoryElemet(i, j, null);
			foundCount++;
			yield return StartCoroutine(calControl.judgeRefreshAgain_i(new List<int>{i}));
		}
		else
		{
			CalSelf below = calControl.elements_self[i, j - 1];
			if (below != null && !calControl.isObstacles[i, j - 1])
			{
				calControl.moveElement(target, i, j - 1, 0.3f);
				calControl.moveElement(below, i, j, 0.3f);
				yield return new WaitForSeconds(0.3f);
			}
		}
		isMoving = false;
	}
}
