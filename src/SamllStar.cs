/*
 * After a 3 s delay, once a second while the score reports the game started, moves the particle
 * emitter onto a random filled, non-obstacle board cell and emits.
 */
using UnityEngine;
using System.Collections;

public class SamllStar : MonoBehaviour 
{
	ParticleEmitter particleEmitter_star;	
	CalControl calControl;
	CalScore calScore = CalScore.GetInstance;

	Transform myTransform;

	float waitTime = 1.0f;//为每次发射间隔

	IEnumerator  Start () 
	{
		yield return new WaitForSeconds(3);
		StartCoroutine(Emit());
	}

	IEnumerator Emit()
	{
		particleEmitter_star = particleEmitter;
		if(calControl == null)
		{
			calControl = Camera.main.GetComponent<CalControl>();
		}
		if(calControl == null)
		{
			yield break;
		}
		myTransform = transform;

		while(true)
		{
			
			yield return new WaitForSeconds(waitTime);
			if(calScore.isStart)
			{
				startEmit();
			}
		}
	}

	void startEmit()
	{
		// The int Random.Range excludes its upper bound, so the column is 0..M-1 and the row
		// start_N..N-1. An empty or obstacle cell skips this tick without retrying.
		int tempColum = Random.Range(0,calControl.M);
		int tempRow = Random.Range(calControl.start_N,calControl.N);
		if(calControl.elements_self[tempColum,tempRow] != null && calControl.isObstacles[tempColum,tempRow] == false)
		{
			myTransform.position = calControl.elementPos[tempColum,tempRow] - new Vector3(0,0,2.5f);
			particleEmitter_star.Emit();
		}
	}
}
