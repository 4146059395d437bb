using UnityEngine;

/// <summary>
/// Debug keys: c wipes all saved data, v takes a screenshot, p pauses in the editor, and l clears
/// guidetN so the first-visit tutorial can run again.
/// </summary>
public class InputKeyEvent : MonoBehaviour {
	public string capTName = "1.png";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("c")) {
			PlayerPrefs.DeleteAll();
		}
		if (Input.GetKeyDown ("v")) {
			// The CaptureScreenshot folder must already exist, and each capture overwrites
			// capTName.
			Application.CaptureScreenshot(Application.dataPath + "/CaptureScreenshot/" + capTName);
		}
		if (Input.GetKeyDown ("p")) {
			Debug.Break();
		}
		if (Input.GetKeyDown ("l")) {
			GlobeData_UI.GetInstance.deleteKey("guidetN");
		}
	}
}
