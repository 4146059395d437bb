/*
 * Blinks the texture after delay seconds, switching alpha between 0 and 1 every duration seconds
 * until target goes inactive. Each enable restarts the blink.
 */
using UnityEngine;
using System.Collections;

public class MyTextureAniamtion : MonoBehaviour
{
		public GameObject target;
		public float delay;
		public float duration = 0.2f;
		private UITexture mTex;

		void OnEnable ()
		{
				mTex = GetComponent<UITexture> ();
				StartCoroutine ("playAnimation");
		}
	
		IEnumerator playAnimation ()
		{
				int i = 0;
				yield return new WaitForSeconds (delay);
				while (target.activeSelf) {
						mTex.alpha = i;
						i++;
						if (i == 2) {
								i = 0;
						}
						yield return new WaitForSeconds (duration);
				}
		}
}
