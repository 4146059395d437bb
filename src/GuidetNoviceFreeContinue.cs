/*
 * Shows a "free continue" tip at most once per saved profile. Showing it is gated by whether the
 * key "freeContinue" exists in GlobeData_UI. `leadContinue` rearranges widgets borrowed from a
 * `GuidetNovice` instance. `close` writes the key, so every later call of either method returns at
 * once. `skip` only acts after `leadContinue` has actually shown the tip.
 */
using UnityEngine;

public class GuidetNoviceFreeContinue : MonoBehaviour {

	public static GuidetNoviceFreeContinue gnfc;
	private bool isCheck;
	public PlayUISpritAnimation puisa;
	public GuidetNovice gdn;
	
	private string key_freec = "freeContinue";
	private GlobeData_UI gdu = GlobeData_UI.GetInstance;

	void Start()
	{
		gnfc = this;
	}

	public void leadContinue()
	{
		if (gdu.hasKey(key_freec)) {
			return;
		}
		// Set only after the key check passes, so `skip` does nothing unless the tip was really
		// shown.
		isCheck = true;
		gdn.label_guidet.text = CSVDataInfo.GetInstance.TextInfosLanguage[86];
		puisa.transform.localPosition = new Vector3(40,-70,0);
		puisa.gameObject.SetActive(true);
		puisa.play(PlayUISpritAnimation.PlayMode.LOOP_ROTATE);
		gdn.g_guiadet.transform.parent = gdn.guidet_parent_top_c_b[0];
		gdn.g_guiadet.transform.localPosition = new Vector3(0,-170,0);

		gdn.g_guiadet.SetActive(true);
		gdn.skipButton.SetActive(true);
		gdn.bg_2.SetActive(false);
		gdn.bg.SetActive(true);

		gdn.skipButton.transform.localPosition = new Vector3(-180,-70,0);
		gdn.label_guidet.SetDimensions(330,172);
		gdn.label_guidet.transform.localPosition = new Vector3(80,0,0);
		// Hides the first three `tex_shows` entries; that array must have at least three.
		for (int i = 0; i < 3; i++) {
			gdn.tex_shows[i].gameObject.SetActive(false);
		}
	}
	public void close()
	{
		if (gdu.hasKey(key_freec)) {
			return;
		}
		// Only the key's presence is tested by `hasKey`, so the stored value 0 does not matter.
		gdu.setInt(key_freec,0);
		gdn.g_guiadet.SetActive(false);
		gdn.skipButton.SetActive(false);
		puisa.gameObject.SetActive(false);
	}
	public void skip()
	{
		if (!isCheck) {
			return;
		}
		close();
		gdu.setInt(key_freec,0);
	}
}
