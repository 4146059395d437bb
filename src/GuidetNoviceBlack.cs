/*
 * Shows a four-piece mask, made of four UITextures, laid out as two wide panels above and below
 * and two strips between them. `startcreatBackPlane` picks one of several fixed layouts by an
 * index number. `showBlack` applies a layout that the caller supplies. `setMiss` hides the mask.
 * Both layout methods write the position and size of every piece before activating the GameObject,
 * so the mask never appears with a half-applied layout.
 */
using UnityEngine;

//处理新手引导的工具类型
public class ParameterLeadPlayer{
	public string text = string.Empty;
	/// <summary>
	/// Both lists start empty, never null, and each entry is a whole `Vector2` array.
	/// </summary>
	public System.Collections.Generic.List<Vector2[]> oK_list = new System.Collections.Generic.List<Vector2[]>();
	public System.Collections.Generic.List<Vector2[]> light_list = new System.Collections.Generic.List<Vector2[]>();
}

public class GuidetNoviceBlack : MonoBehaviour {
	public UITexture[] uiTexs;
	/// <summary>
	/// Working buffers of four, one slot per texture, so `uiTexs` must hold at least four elements.
	/// </summary>
	private Vector3[] uiTex_pos = new Vector3[4];
	private Vector2[] uiTex_scale = new Vector2[4];
	public void startcreatBackPlane(int index)
	{
		// Indexes outside the listed groups (for example 3) change nothing here, so the loop below
		// re-applies whatever the previous call left in the buffers, or zero vectors on the first
		// call.
		if(index == 0 || index == 6 || index == 7 || index == 8 || index == 10 || index == 16)
		{
			uiTex_pos[0] = new Vector3(0,500,0);
			uiTex_scale[0] = new Vector2(1500,1000);
			uiTex_pos[1] = new Vector3(0,-580,0);
			uiTex_scale[1] = new Vector2(1500,1000);
			uiTex_pos[2] = new Vector3(-605,-40,0);
			uiTex_scale[2] = new Vector2(1000,80);
			uiTex_pos[3] = new Vector3(465,-40,0);
			uiTex_scale[3] = new Vector2(1000,80);
		}
		else if(index == 1 || index == 2 || index == 5)
		{
			uiTex_pos[0] = new Vector3(0,500,0);
			uiTex_scale[0] = new Vector2(1500,1000);
			uiTex_pos[1] = new Vector3(0,-600,0);
			uiTex_scale[1] = new Vector2(1500,1000);
			uiTex_pos[2] = new Vector3(-400,-50,0);
			uiTex_scale[2] = new Vector2(800,100);
			uiTex_pos[3] = new Vector3(400,-50,0);
			uiTex_scale[3] = new Vector2(800,100);
		}
		else if(index == 4)
		{
			uiTex_pos[0] = new Vector3(0,500,0);
			uiTex_scale[0] = new Vector2(1500,1000);
			uiTex_pos[1] = new Vector3(0,-588,0);
			uiTex_scale[1] = new Vector2(1500,1000);
			uiTex_pos[2] = new Vector3(-203,-38,0);
			uiTex_scale[2] = new Vector2(800,100);
			uiTex_pos[3] = new Vector3(726,-38,0);
			uiTex_scale[3] = new Vector2(800,100);
		}
		else if(index == 9)
		{
			uiTex_pos[0] = new Vector3(0,500,0);
			uiTex_scale[0] = new Vector2(1500,1000);
			uiTex_pos[1] = new Vector3(0,-650,0);
			uiTex_scale[1] = new Vector2(1500,1000);
			uiTex_pos[2] = new Vector3(-660,-60,0);
			uiTex_scale[2] = new Vector2(800,120);
			uiTex_pos[3] = new Vector3(295,-60,0);
			uiTex_scale[3] = new Vector2(800,180);
		}
		else if(index == 15)
		{
			// Same shape as the other layouts but shifted far down: the top panel sits at y -330
			// instead of 500.
			uiTex_pos[0] = new Vector3(0,-330,0);
			uiTex_scale[0] = new Vector2(1500,1000);
			uiTex_pos[1] = new Vector3(0,-1460,0);
			uiTex_scale[1] = new Vector2(1500,1000);
			uiTex_pos[2] = new Vector3(-487,-895,0);
			uiTex_scale[2] = new Vector2(800,130);
			uiTex_pos[3] = new Vector3(416,-895,0);
			uiTex_scale[3] = new Vector2(800,130);
		}

		for(int i=0;i<4;i++)
		{
			uiTexs[i].transform.localPosition = uiTex_pos[i];
			// `SetDimensions` takes ints, so the float sizes are truncated, e.g. 1500.0 becomes
			// 1500.
			uiTexs[i].SetDimensions((int)uiTex_scale[i].x,(int)uiTex_scale[i].y);
		}
		gameObject.SetActive(true);
	}
	public void setMiss()
	{
		gameObject.SetActive(false);
	}
	public void showBlack(Vector3[] pos, Vector2[] scales)
	{
		// Arrays with fewer than four entries are rejected with only a log, leaving the mask's
		// current layout and active state untouched.
		if (pos.Length < 4 || scales.Length < 4) {
			Debug.Log("sho black is error ---------- !");
			return;
		}
		// The loop runs to `pos.Length`, so `scales` and `uiTexs` are indexed up to that same
		// count.
		for (int i = 0; i < pos.Length; i++) {
			uiTexs[i].transform.localPosition = pos[i];
			uiTexs[i].SetDimensions((int)scales[i].x,(int)scales[i].y);
		}
		gameObject.SetActive(true);
	}
}
