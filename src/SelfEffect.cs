/*
 * After half a second, enables the UIButton and pulses the object's scale until stop is called.
 */
using UnityEngine;

public class SelfEffect : MonoBehaviour 
{
	public Transform myTran;
	bool isMove;
	
	Vector3 scale;

	public float speed = 1.0f;
	public float scale_p = 0.5f;

	void Start()
	{
		Invoke("canClick",0.5f);
	}

	void Update()
	{
		if(isMove)
		{
			// With scale_p 0.5 the factor swings between 1 and 0.5 of the scale captured in
			// canClick.
			myTran.localScale = scale * (1 - Mathf.PingPong(Time.time * speed,scale_p));
		}
	}

	void canClick()
	{
		if(myTran == null)
		{
			myTran = transform;
		}
		scale = transform.localScale;
		isMove = true;
		myTran.gameObject.GetComponent<UIButton>().enabled = true;
	}

	public void stop()
	{
		isMove = false;
	}
}
