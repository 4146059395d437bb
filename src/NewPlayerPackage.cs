/*
 * Places three package slots, with 1 at top left, 2 at top right and 0 below, shows them and moves
 * the OK button down. The array needs at least three entries.
 */
using UnityEngine;

public class NewPlayerPackage : MonoBehaviour {

	public Transform[] packeages;

	public GameObject button_ok;


	public UILabel conntext;

	public void getTools(int level)
	{
		if(packeages==null || packeages.Length==0)
		{
			Debug.LogWarning("tools  packages==== error !");
			return;
		}


		packeages[1].localPosition = new Vector3(-112,60,0);
		packeages[0].localPosition = new Vector3(0,-51,0);
		packeages[2].localPosition = new Vector3(104,60,0);

		for(int i=0;i<3;i++)
		{
			packeages[i].gameObject.SetActive(true);
		}

		button_ok.transform.localPosition = new Vector3(0,-309,0);
	}
}
