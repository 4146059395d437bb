/*
 * Flies small effects from board positions to a fixed spot at the top-left of camera_. getPos
 * computes that spot, posSelf, from a SelfAnchor and moves this object there. Start calls getPos,
 * and every other method reads posSelf, so getPos must run first. produce and produceAngel convert
 * a point seen by camearScene into camera_ world space and move a spawned object along a
 * three-point curve from getPathThree toward posSelf. produce also picks a sprite from the colour
 * tag and counts that colour in CalScore's task table. getIn and getOut slide this object in from,
 * or out to, 0.4 units left of posSelf.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JewelFuntion : MonoBehaviour {

	public Camera camera_;
	public Camera camearScene;

	public SpriteRenderer mySpriRend;

	public Sprite[] elementSprites;

	public SpriteRenderer spr_pre;
	public GameObject angel_pre;
	public GameObject eff_xi;

	[HideInInspector]
	public Vector3 posSelf;

	SelfAnchor sa;

	static Dictionary<string ,int> ia;

	CalScore calS = CalScore.GetInstance;

	void Start () 
	{
		// Added at runtime, unless getPos ran before Start and added its own anchor instead.
		if(sa==null) sa = gameObject.AddComponent<SelfAnchor>();
		getPos();
	}

	public void getPos()
	{
		if(sa==null)
		{
			sa = gameObject.AddComponent<SelfAnchor>();
		}
		// The anchor is shifted 0.07 right and 0.13 down so the object sits just inside the
		// corner.
		posSelf = sa.getAnchor(SelfAnchor.Fashion.LEFT_TOP,camera_)+new Vector3(0.07f,-0.13f,0);
		
		this.transform.position = posSelf;
	}

	public void produceAngel(Vector3 target ,float t)
	{
		// The scene camera projects the point to the screen and camera_ projects it back out.
		// ScreenToWorldPoint treats the screen point's z, its depth from camearScene, as depth
		// from camera_.
		Vector3 pos_Mou =  camearScene.WorldToScreenPoint(target);
		Vector3 pos_Ngw = camera_.ScreenToWorldPoint(pos_Mou);

		GameObject angel = (GameObject)Instantiate(angel_pre,new Vector3(pos_Ngw.x+0.1f,pos_Ngw.y,posSelf.z-0.5f),angel_pre.transform.rotation);
		angel.transform.parent = transform;

		iTween.MoveTo(angel,iTween.Hash("path",getPathThree(new Vector3(pos_Ngw.x,pos_Ngw.y,posSelf.z-0.5f),posSelf -new Vector3(0.2f,0,0),0.2f,0.3f),"easeType",iTween.EaseType.linear,"time",t,"delay",0.2f));


		// The angel lives for the move time, plus the 0.2 s delay before the move, plus another
		// 0.3 s.
		Destroy(angel,t+0.5f);
	}


	public void produce( Vector3 target,string tag_ ,float t)
	{


		// Any other tag leaves index at -1, so nothing is counted and nothing is spawned.
		int index = -1;
		switch(tag_)
		{
			case "Red": index = 0;        calS.HashAdd(calS.taskHashNew,calS.key_red); break;
			case "Orange": index =1;      calS.HashAdd(calS.taskHashNew,calS.key_orange); break;
			case "Yellow": index = 2;     calS.HashAdd(calS.taskHashNew,calS.key_yellow); break;
			case "Green": index = 3;      calS.HashAdd(calS.taskHashNew,calS.key_green); break;
			case "Cyan": index = 4;       calS.HashAdd(calS.taskHashNew,calS.key_cyan); break;
			case "Blue": index = 5;       calS.HashAdd(calS.taskHashNew,calS.key_blue); break;
		}
		if(index!=-1)
		{
			Vector3 pos_Mou =   camearScene.WorldToScreenPoint(target);
			Vector3 pos_Ngw = camera_.ScreenToWorldPoint(pos_Mou);
			SpriteRenderer spr =(SpriteRenderer) Instantiate(spr_pre,new Vector3(pos_Ngw.x,pos_Ngw.y,posSelf.z-0.5f),spr_pre.transform.rotation);
			spr.sprite = elementSprites[index];

			iTween.MoveTo(spr.gameObject,iTween.Hash("path",getPathThree(new Vector3(pos_Ngw.x,pos_Ngw.y,posSelf.z-0.5f),posSelf + new Vector3(0.05f,0,-1),0.4f,0.3f),"easeType",iTween.EaseType.linear,"time",t));
			iTween.ColorTo(spr.gameObject,iTween.Hash("color",new Color(1,1,1,0),"time",t));
			iTween.ScaleTo(spr.gameObject,Vector3.one*0.08f,t*1.2f);
			Destroy(spr.gameObject,t);
			
		}
		
	}

	public IEnumerator getIn()
	{
		transform.position = posSelf;
		iTween.MoveFrom(gameObject,posSelf+new Vector3(-0.4f,0,0),0.5f);
		yield return null;
		eff_xi.SetActive(true);
		mySpriRend.enabled = true;
	}

	public IEnumerator getOut()
	{
		transform.position = posSelf;
		iTween.MoveTo(gameObject,posSelf+new Vector3(-0.4f,0,0),0.5f);
		yield return new WaitForSeconds(0.5f);
		eff_xi.SetActive(false);
		mySpriRend.enabled = false;
	}


	/// <summary>
	/// The middle point is offset along the line by distance*w_p, and sideways by distance*h_p
	/// toward (1,1,1) made perpendicular to the line. Example: start (0,0,0), end (1,0,0), w_p 0.4
	/// and h_p 0.3 give a middle point of (0.4, 0.21, 0.21).
	/// </summary>
	public Vector3[] getPathThree(Vector3 pos_start,Vector3 pos_end,float w_p ,float h_p)
	{
		Vector3[] path = new Vector3[3];
		Vector3 x = Vector3.Normalize(pos_end - pos_start);
		Vector3 y = Vector3.one;
		Vector3.OrthoNormalize(ref x, ref y);
		float wid = Vector3.Distance(pos_end, pos_start) * w_p;
		float hei = Vector3.Distance(pos_end, pos_start) * h_p;
		x *= wid;
		y *= hei;
		path [0] = pos_start;
		path [1] = pos_start + y + x;
		path [2] = pos_end;
		return path;
	}

}
