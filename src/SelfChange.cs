/*
 * Makes a board element cycle through a list of element kinds. setFirst builds the list from its
 * current tag plus random distinct kinds. Each changeElement shakes the element, switches it to
 * the next kind's material and tag, then has CalControl judge removals at its cell. isChanging
 * keeps a second change from starting while one runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelfChange : MonoBehaviour {
	
	int which = 0;//目前最下面
	public int i,j;
	public List<int> tags_index = new List<int>();
	public CalControl calControl;
	public CalSelf  calSelf;
	
	float changeTime = 0.3f;

	SpecialDataInfo spet = SpecialDataInfo.GetInstance;
	CalScore calScore = CalScore.GetInstance;
	CalData calData = CalData.GetInstance;
	
	bool isChanging = false;

	public void init(CalControl calc,CalSelf cs)
	{
		this.calControl = calc;
		this.calSelf = cs;
	}

	public void changeElement()
	{
		StartCoroutine(changeWay());
	}

	IEnumerator changeWay()
	{
		if(isChanging)
			yield break;
		isChanging = true;
		if(calSelf == null)
		{
			calControl = calScore.calControl;
			calSelf = GetComponent<CalSelf>();
		}
		i = calSelf.i;
		j = calSelf.j;
		if(calControl.elements_self[i,j] != null)
		{
			calSelf.clearSelectElement();
			iTween.ShakeScale(calControl.elements_self[i,j].gameObject,Vector3.one * 0.25f,changeTime);
			yield return new WaitForSeconds(changeTime);
			// Re-read the cell after the wait, since the element may have moved during it.
			i = calSelf.i;j = calSelf.j;
			if(calControl.elements_self[i,j] != null)
			{
				iTween.ShakeScale(calControl.elements_self[i,j].gameObject,Vector3.one * 0.25f,changeTime);
				which ++;
				// Wraps to the start: with three kinds and which at 2, it becomes 3 and resets to
				// 0.
				which = which >= tags_index.Count ? 0 : which;
				int temp = tags_index[which];
				calSelf.index_element = temp;
				calSelf.myRenderer.material = calControl.pool.resourcesMats[temp];
				calControl.elements_self[i,j].tag = spet.elements_6_tag[temp];
				yield return null;
				calControl.judgeRemoveElementAll(i,j);
			}
		}
		isChanging = false;
	}

	public void setFirst()
	{
		if(calSelf == null)
		{
			calControl = Camera.main.GetComponent<CalControl>();
			calSelf = GetComponent<CalSelf>();
		}
		tags_index.Clear();
		for(int i=1;i<7;i++)
		{
			if(tag == spet.elements_6_tag[i])
			{
				tags_index.Add(i);
				break;
			}
		}
		int tempC1 = calScore.task_changeSelf_int[0];
		int tempC2 = calScore.task_changeSelf_int[1];
		// The upper bound gets +1 because the int Random.Range excludes it. E.g. bounds 2 and 3
		// give 2 or 3 kinds in total, the current one included.
		int r = Random.Range(tempC1,tempC2 + 1);
		for(int k=0;k<r-1;k++)
		{
			int temp = calData.setRandomNumber(calControl.level);
			// Redraws until an unlisted kind appears, so the level's random pool must offer at
			// least r distinct kinds.
			while(tags_index.Contains(temp))
			{
				temp = calData.setRandomNumber(calControl.level);
			}
			tags_index.Add(temp);
		}
		which = 0;
	}

	void OnDisable () 
	{
		StopAllCoroutines();
		// A change stopped here is over, so the next changeElement starts one.
		isChanging = false;
	}
}
