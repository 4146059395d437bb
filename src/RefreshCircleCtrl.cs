/*
 * Rotates LoopObjs about z by a further -30 degrees every 0.03 seconds, from enable until disable.
 */
using UnityEngine;
using System.Collections;

public class RefreshCircleCtrl : MonoBehaviour {
		public Transform LoopObjs;
		void OnEnable(){
				StartCoroutine ("runLoop");
		}
		void OnDisable(){
				StopCoroutine ("runLoop");
		}
	IEnumerator runLoop ()
	{
		int i = 0;
		while (true) {
					i++;
					LoopObjs.rotation=Quaternion.Euler(new Vector3(0,0,-30*i));
						yield return new WaitForSeconds (0.03f);
				}
		}

}
