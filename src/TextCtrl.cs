/*
 * On every enable, loads the text table and sets this object's label to the entry at index.
 */
using UnityEngine;

public class TextCtrl : MonoBehaviour {

	UILabel myLabel;

	public int index;


	private CSVDataInfo chinese = CSVDataInfo.GetInstance;

	// Use this for initialization
	void OnEnable () {
		chinese.loadTextInfo ();

        myLabel = transform.GetComponent<UILabel>();

        myLabel.text = chinese.TextInfosLanguage[index];
	}
}
