/*
 * Draws a 100 by 100 "start" button centred on the screen size read at Start; clicking it loads
 * the scene "xiao3".
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	float x;
	float y;
	float scale_x;
	float scale_y;

	string scene_name = "xiao3";


	void Start () {
		x = Screen.width;
		y = Screen.height;
		scale_x = 100;
		scale_y = 100;

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI()
	{
		if(GUI.Button(new Rect((x-scale_x)*0.5f,(y-scale_y)*0.5f,scale_x,scale_y),"start"))
		{
			Application.LoadLevel(scene_name);
		}
	}
}
