/*
 * Plays a looping hop animation on label and cat objects while the parent loading panel is shown.
 * startAnimation records the start positions once, activates the parent and starts two endless
 * coroutines. Each coroutine launches a one-shot startMove hop on its next item every time_up*0.5
 * s for labels or every time_up s for cats. stopAnimation stops all coroutines, snaps the items
 * back to their recorded positions and hides the parent.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public GameObject[] cat_textures;

	public GameObject[] loading_label;

	Vector3[] oldPos_Label;
	Vector3[] oldPos_Cat;

	private float time_up=0.2f;

	bool isInit = false;

	void init()
	{
		// Positions are captured only on the first call, so a later restart never records an item
		// caught mid-hop.
		if(isInit)
		{
			return;
		}
		isInit = true;


		if(loading_label!=null)
		{
			oldPos_Label = new Vector3[loading_label.Length];
			for(int i=0;i<loading_label.Length;i++)
			{
				oldPos_Label[i] = loading_label[i].transform.localPosition;
			}
		}


		if(cat_textures!=null)
		{
			oldPos_Cat = new Vector3[cat_textures.Length];
			for(int i=0;i<cat_textures.Length;i++)
			{
				// Cats are laid out in a row 140 apart, starting at x -200 and y -50; three cats
				// land at -200, -60 and 80.
				cat_textures[i].transform.localPosition = new Vector3(-200,-50,0)+Vector3.right*i*140;
				oldPos_Cat[i] = cat_textures[i].transform.localPosition;
			}
		}
	}

	public void startAnimation()
	{
		init();
		transform.parent.gameObject.SetActive(true);
		StartCoroutine("startLoadingLabel");
		StartCoroutine("startLoadingCatTexture");
	}


	public void stopAnimation()
	{
		// Stopping the coroutines can leave items mid-hop, so setOld puts them back before hiding.
		StopAllCoroutines();
		setOld();
		transform.parent.gameObject.SetActive(false);
	}

	void setOld()
	{
		if(loading_label!=null)
		{
			for(int i=0;i<loading_label.Length;i++)
			{
				loading_label[i].transform.localPosition = oldPos_Label[i];
			}
		}


		if(cat_textures!=null)
		{
			for(int i=0;i<cat_textures.Length;i++)
			{
				cat_textures[i].transform.localPosition = new Vector3(-200,-50,0)+Vector3.right*i*140;
			}
		}
	}

	IEnumerator startLoadingLabel()
	{
		
		while(true)
		{
			for(int i=0;i<loading_label.Length;i++)
			{
				StartCoroutine(startMove(loading_label[i],oldPos_Label[i],new Vector3(0,50,0),1));
				yield return new WaitForSeconds(time_up*0.5f);
				yield return null;
			}
			
		}
	}

	IEnumerator startLoadingCatTexture()
	{

		while(true)
		{
			for(int i=0;i<cat_textures.Length;i++)
			{
				StartCoroutine(startMove(cat_textures[i],oldPos_Cat[i],new Vector3(0,50,0),1.5f));
				yield return new WaitForSeconds(time_up*1.0f);
				yield return null;
			}
		}
	}


	/// <summary>
	/// On the first pass the item eases to pos+upDis over time_up*p. On the second pass it eases
	/// back to pos, then the coroutine exits. With p = 1 and time_up = 0.2, that is 0.2 s up and
	/// 0.2 s down, each followed by one extra frame.
	/// </summary>
	IEnumerator startMove(GameObject g,Vector3 pos , Vector3 upDis,float p)
	{
		bool isFirst = true;
		while(true)
		{
			iTween.MoveTo(g,iTween.Hash("position",pos+ (isFirst?upDis:Vector3.zero),"easeType",iTween.EaseType.easeOutSine,"islocal",true,"time",time_up*p));
			yield return new WaitForSeconds(time_up*p);
			yield return null;
			if(isFirst)
			{
				isFirst = !isFirst;
			}else
			{
				break;
			}
		}
	}


}
