/*
 * Runs the self-change task. cutDownCount opens a produce window every countOfFrame calls, and
 * produceOne closes it after produceCount items. startChange fires every registered SelfChange,
 * then checks the board a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelfChangeControl : MonoBehaviour 
{
	CalControl calControl;

	[HideInInspector]
	public bool isProduce = false;
	public List<SelfChange> changeSelf_List = new List<SelfChange>();

	CalScore calScore = CalScore.GetInstance;

	int countOfFrame;
	int produceCount;
	int haveProducedCount;
	int tempCount;

	public void setChangeSelfTask()
	{
		isProduce = false;
		changeSelf_List.Clear ();
		countOfFrame = calScore.task_changeSelf_int[2];
		produceCount = calScore.task_changeSelf_int[3];
	}

	public void cutDownCount()
	{
		tempCount ++;
		if(tempCount >= countOfFrame)
		{
			haveProducedCount = 0;
			tempCount = 0;
			isProduce = true;
		}
	}

	public void produceOne()
	{
		haveProducedCount ++;
		if(haveProducedCount >= produceCount)
		{
			haveProducedCount =0;
			isProduce = false;
		}
	}

	public void startChange()
	{
		StartCoroutine(changeWay());
	}

	IEnumerator changeWay()
	{
		if(calControl == null)
		{
			calControl = Camera.main.GetComponent<CalControl>();
		}
		calControl.stopPrompting();
		yield return null;
		for(int i=0;i<changeSelf_List.Count;i++)
		{
			if(i < changeSelf_List.Count)
			{
				if(changeSelf_List[i] == null)
				{
					// Destroyed entries compare equal to null in Unity. Stepping i back keeps the
					// element shifted into slot i from being skipped.
					changeSelf_List.RemoveAt(i);
					i--;
				}
				else
				{
					changeSelf_List[i].changeElement();
				}
			}
		}
		Invoke("judgeIsRefresh",1);
	}

	void judgeIsRefresh()
	{
		if(calControl.calProcedure.calculateUnableRemove())
		{
			StartCoroutine(calControl.setRefresh(0.5f));
		}
		else
		{
			Debug.Log("dev ....  san xiao is ok ");
		}
	}
}
