/*
 * Moves an element to a target with spring easing over 90% of the given time, hiding its renderer
 * while it is above CalControl.maxHeight. It hands off to CalSelf.endMoving when done. A zero time
 * snaps it there instead.
 */
using UnityEngine;
using System.Collections;

public class SelfMoveing : MonoBehaviour 
{
	bool isMove = false;
	CalSelf cs;
	Transform myTransform;
	bool isVisible=true;

	ParameterLerp plerp = new ParameterLerp();
	
	void Update()
	{
		if(isMove)
		{
			if(plerp.useTime < plerp.totalTime)
			{
				plerp.useTime += Time.deltaTime;
				plerp.useTime = Mathf.Clamp(plerp.useTime,0,plerp.totalTime);
				plerp.lerpTime = plerp.useTime / plerp.totalTime;
				plerp.x = iTweenLerp.spring(plerp.old_vec3.x,plerp.new_vec3.x,plerp.lerpTime);
				plerp.y = iTweenLerp.spring(plerp.old_vec3.y,plerp.new_vec3.y,plerp.lerpTime);
				myTransform.position = new Vector3(plerp.x,plerp.y,plerp.z);
				// Shows the renderer once the element has come down to maxHeight.
				if(!isVisible && plerp.y <= CalControl.maxHeight)
				{
					cs.myRenderer.enabled = true;	
					isVisible = true;
				}
			}
			else
			{
				isMove = false;
				this.enabled = false;
				StartCoroutine(endMoving());
			}
		}
	}

	public void moveTo(Vector3 pos,float t)
	{
		if(myTransform == null)
		{
			myTransform = transform;
			cs = GetComponent<CalSelf>();
		}
		if(t == 0)
		{
			this.enabled = false;
			myTransform.position = pos;
			cs.myRenderer.enabled = true;
			return;
		}
		isMove = true;
		
		plerp.useTime = 0;
	
		plerp.old_vec3 = myTransform.position;
		plerp.new_vec3 = pos;
		// E.g. t = 0.5 gives a 0.45 s move.
		plerp.totalTime = t*0.9f;
		this.enabled = true;
		if(plerp.old_vec3.y > CalControl.maxHeight)
		{
			isVisible = false;
		}

		if(!isVisible)
		{
			cs.myRenderer.enabled = false;
		}
		else
		{
			cs.myRenderer.enabled = true;
		}
	}

	IEnumerator endMoving()
	{
		yield return new WaitForSeconds(0.01f);
		// The short wait lets a new moveTo, which re-enables the component, cancel the handoff;
		// two object names also skip it.
		if(this.enabled || name == "234")
			yield break;

		if(name == "123")
		{
			name = "missing";
			yield break;
		}
		cs.endMoving();
	}
}
