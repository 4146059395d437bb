/*
 * Runs the map-scene tutorial as a step machine. `lt` picks the sequence, `index_count` is the
 * next step, and `handPos` holds per-step positions whose length is the step count. Each `lead`
 * coroutine hides every guide widget, waits a frame, shows the current step and then increments
 * `index_count`. Once `index_count` reaches `handPos.Length`, it instead saves a completion value
 * in GlobeData_UI. `init` chooses the sequence from saved keys such as "MaxLevel". Steps then
 * advance from any key press in `Update`, from the public `lead*` methods, or from the delayed
 * `delayLead` callback.
 */
using UnityEngine;
using System.Collections;

public class GuidetNoviceMap : MonoBehaviour {
	/// <summary>
	/// Each non-NULL value selects a case in `lead`; with NULL no case matches, so `lead` only
	/// hides the widgets and advances the counter.
	/// </summary>
	public enum LeadType
	{
		NULL, START, TASK, SGIN, LEVEL_15
	}
	public LeadType lt = LeadType.START;

	public GameObject transparentCollider;
	public GuidetNoviceBlack gnb;
	public UIScrollView uisView;
	public Transform[] guidetGParents;
	public Transform[] shopGuidetParents;
	public GameObject handG;
	public GameObject handG_Scene;
	public GameObject guidetG;
	public UILabel showLabel;
	public Transform levelOne;
	public GameObject TextureToolsExplain;
	public Transform topRight;
	/// <summary>
	/// Stays null until `init` or `leadShop` picks a sequence; while it is null, `lead` exits at
	/// once.
	/// </summary>
	private Vector3[] handPos;
	private int index_count;
	private bool isCheck;
	private bool isBreakOut;
	/// <summary>
	/// When set, any key press advances a step and `breakOut` drops guidance instead of scheduling
	/// a restart.
	/// </summary>
	private bool isCorssThreeLevel;

	public GameObject everyDayButton;
	public UILabel labelAny;

	public static GuidetNoviceMap gNM;
	
	private GlobeData_UI gdu = GlobeData_UI.GetInstance;
	public static string key_firstEnterMap = "EnterMapFirst";
	public static string key_firstEnterMap2 = "EnterMapFirst2";
	public static string key_firstEnterMap3 = "EnterMapFirst3";
	public static string key_level_15 = "key_level_15";
	public static int levelShop = 10;
	void Awake()
	{
		gNM = this;
		init();
	}

	private bool isFree;
	private bool isSure;
	private bool isSkip;
	private bool isWaiting;
	private bool isDelay;
	void Update()
	{
		// For LEVEL_15 at step 4, a key press schedules `delayLead` 0.2 s later, and `isDelay`
		// stops a second press from scheduling another one while the first is pending.
		if (Input.anyKeyDown) {
			if (isCorssThreeLevel && !isWaiting) {
				StartCoroutine(lead());
			}
			if (lt == LeadType.LEVEL_15 && index_count == 4) {
				if (isDelay) {
					return;
				}
				Invoke("delayLead",0.2f);
				isDelay = true;
			}
		}
		// After `breakOut`, the sequence restarts from step 0 via `init` once `CameraStopNums` (a
		// counter that `InputESC.setTrue` increments) is back to 0.
		if (isBreakOut && gdu.CameraStopNums == 0 && lt != LeadType.LEVEL_15) {
			isBreakOut = false;
			init();
		}
	}

	/// <summary>
	/// A fresh profile (no "EnterMapFirst", "MaxLevel" or "guidetN") gets the three-step START
	/// sequence, begun at once. At MaxLevel 10 with no `key_level_15`, LEVEL_15 is only prepared,
	/// for `leadShopFirst` to start. With the key present but not 2, it jumps to index 4, which
	/// equals `handPos.Length` (4), so `lead` just records completion.
	/// </summary>
	private void init()
	{
		index_count = 0;
		if (!gdu.hasKey(key_firstEnterMap) && !gdu.hasKey("MaxLevel") && !gdu.hasKey("guidetN")) {
			handPos = new Vector3[]{new Vector3(0,0,0), new Vector3(-100,18,0)	, new Vector3(35,-280,0)};
			isCheck = true;
			lt = LeadType.START;
			StartCoroutine(lead());
		} else {
			// The MaxLevel 5 and 6 branches are empty, leaving `isCheck` false.
			if (gdu.getInt("MaxLevel",1) == 5 && !gdu.hasKey(key_firstEnterMap2)) {
			} else if (gdu.getInt("MaxLevel",1) == 6 && !gdu.hasKey(key_firstEnterMap3)) {
			} else if (gdu.getInt("MaxLevel",1) == levelShop) {
				if (!gdu.hasKey(key_level_15)) {
						lt = LeadType.LEVEL_15;
					handPos = new Vector3[]{new Vector3(0,-40,-1),new Vector3(173,-290,-1), new Vector3(40,-200,-1), new Vector3(0,0,-1)};
						isCheck = true;
				} else if (gdu.getInt(key_level_15, 0) != 2) {
						lt = LeadType.LEVEL_15;
						index_count = 4;
					handPos = new Vector3[]{new Vector3(0,-40,-1),new Vector3(173,-290,-1), new Vector3(40,-200,-1), new Vector3(0,0,-1)};
						isCheck = true;
				StartCoroutine(lead());
				}
			}
		}
		// Runs after the branch above, so any existing `key_level_15` becomes 2 in the same frame,
		// before a just-started `lead` resumes past its first yield.
		if (gdu.hasKey (key_level_15)) {
			gdu.setInt(key_level_15, 2);
		}
		// With nothing to guide, disabling the component stops `Update` from polling input.
		if (!isCheck) {
			Debug.Log("None leading");
			enabled = false;
		}
	}
	/// <summary>
	/// Invoke target; a `skip` in the 0.2 s gap cancels the step but still clears `isDelay`.
	/// </summary>
	private void delayLead()
	{
		if (isSkip) {
			isDelay = false;
			return;
		}
		
		StartCoroutine(lead());
		isDelay = false;
	}

	/// <summary>
	/// Also writes 3 to `key_firstEnterMap3`, which makes `leadSgin` return early from then on.
	/// </summary>
	public bool judgeIsOpenSign()
	{
		if (gdu.hasKey(key_firstEnterMap3) || gdu.getInt("MaxLevel",1) > 6) {
			gdu.setInt(key_firstEnterMap3,3);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Also re-enables the scroll view that LEVEL_15 step 1 disables, so every step and every skip
	/// restores scrolling first.
	/// </summary>
	public void setUnActiveStart()
	{
		guidetG.SetActive(false);
		handG.SetActive(false);
		handG_Scene.SetActive(false);
		gnb.gameObject.SetActive(false);
		uisView.enabled = true;
		transparentCollider.SetActive(false);
		labelAny.gameObject.SetActive(false);
		if (TextureToolsExplain != null) {

			TextureToolsExplain.SetActive(false);
		}
	}

	public void leadStart()
	{
		if (gdu.hasKey(key_firstEnterMap) || gdu.hasKey("MaxLevel") || gdu.hasKey("guidetN")) {
			return;
		}
		if (!isCheck || isBreakOut) {
			return;
		}
		StartCoroutine(lead());
	}
	public void leadSgin()
	{
		if (gdu.getInt(key_firstEnterMap3,0) == 3) {
			return;
		}
		if (!isCheck) {
			return;
		}
		StartCoroutine(lead());
	}
	public void leadShopFirst()
	{
		if (!gdu.hasKey(key_level_15)) {
			StartCoroutine(lead());
		}
	}

	/// <summary>
	/// Outside MaxLevel 10 with no key saved, this starts LEVEL_15 directly at step 1, skipping
	/// step 0. It writes key value 3 and re-enables the component; otherwise the sequence must
	/// already be active per `judgeIsLeadShop`.
	/// </summary>
	public void leadShop()
	{
		if (!gdu.hasKey(key_level_15) && gdu.getInt("MaxLevel",1) != levelShop) {
			gdu.setInt(key_level_15, 3);
			lt = LeadType.LEVEL_15;
				handPos = new Vector3[]{new Vector3(0,-40,-1),new Vector3(173,-300,-1), new Vector3(40,-200,-1), new Vector3(0,0,-1)};
					isCheck = true;
				index_count = 1;
				enabled = true;
		} else {
			if (!judgeIsLeadShop()) {
				return;
			}
		}
		StartCoroutine(lead());
	}
	public void leadShopFree()
	{
		// `isFree` and `isSure` make these one-shot for the component's lifetime.
		if (isFree || !judgeIsLeadShop()) {
			return;
		}
		isFree = true;
		StartCoroutine(lead());
	}
	public void leadShopSure()
	{
		if (isSure || !judgeIsLeadShop()) {
			return;
		}
		isSure = true;
		setUnActiveStart();
		// Places the hand in world space near `topRight` without calling `lead`, so `index_count`
		// is not advanced.
		handG.transform.position = topRight.position + new Vector3(-0.08f,-0.2f,-0.1f);
		handG.SetActive(true);
	}

	private bool judgeIsLeadShop()
	{
		// Value 2 marks the shop sequence finished; otherwise it must be the active LEVEL_15
		// sequence with `isCheck` set.
		if (gdu.hasKey(key_level_15) && gdu.getInt(key_level_15, 0) == 2) {
			return false;
		} else {
			if (!isCheck || lt != LeadType.LEVEL_15) {
				return false;
			}
		}

		return true;
	}

	public IEnumerator lead()
	{
		Debug.Log("index ; " + index_count);
		if (handPos == null) {
			yield break;
		}

		bool isBreak = false;
		// Example: START has 3 positions, so the fourth call (`index_count` 3) takes the
		// completion path instead of showing a step.
		if (handPos.Length <= index_count) {
			isBreak = true;
		}
		//当前场景的新手引导关闭
		setUnActiveStart();
		// Lets the hidden state last one frame before the next step's widgets are shown.
		yield return null;
		switch (lt) {
		case LeadType.START:
			if (isBreak) {
				gdu.setInt(key_firstEnterMap,1);
				yield break;
			}
			if (index_count == 1) {
				yield return new WaitForSeconds(0.5f);
			}
			if (index_count == 0) {
				handG_Scene.transform.localPosition = handPos[index_count];
				handG_Scene.transform.localScale = Vector3.one * 1.2f;
				handG_Scene.SetActive(true);
			} else if (index_count == 1) {
				handG_Scene.transform.position = levelOne.position + new Vector3(10, -30, -1);
				handG_Scene.transform.localScale = Vector3.one * 0.5f;
				handG_Scene.SetActive(true);
			} else {
				// `getOffset` shifts the hand for screens whose aspect differs from 9:16.
				handG.transform.localPosition = handPos[index_count] + getOffset(new Vector3(0,-200,0),Screen.width,Screen.height,9,16);
				handG.SetActive(true);
			}
			break;
		case LeadType.TASK:
			if (isBreak) {
				gdu.setInt(key_firstEnterMap2,2);
				gdu.UICtrl.callSevenDayTaskButton();
				isCheck = false;
				enabled = false;
				yield break;
			}
			if (index_count == 0) {
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[45];
				setBlack();
				gnb.transform.parent = transform;
			}
			guidetG.transform.localPosition = handPos[index_count];
			guidetG.SetActive(true);
			break;
		case LeadType.SGIN:
			if (isBreak) {
				gdu.setInt(key_firstEnterMap3,3);
				yield break;
			}
			handG.transform.localPosition = handPos[index_count] + getOffset(new Vector3(0,-200,0),Screen.width,Screen.height,9,16);
			handG.SetActive(true);
			break;
		case LeadType.LEVEL_15:
			// Without a "MaxLevel" key, the component shuts down. Otherwise `lt` becomes NULL, so
			// later calls take no sequence branch while the component stays enabled.
			if (isBreak) {
				gdu.setInt(key_level_15, 2);
				if (!gdu.hasKey("MaxLevel") ){
					isCheck = false;
					enabled = false;
				} else {
					lt = LeadType.NULL;
				}
				yield break;
			}
			// Step 0 writes 1 here and then 3 below, so it ends with 3, which `judgeIsLeadShop`
			// still treats as unfinished.
			if (index_count == 0) {
				transparentCollider.SetActive(false);
				gdu.setInt(key_level_15, 1);
			}
			if (index_count == 0) {
				guidetG.transform.parent = guidetGParents[1].transform;
				handG.transform.parent = shopGuidetParents[0].transform;
				gnb.transform.parent = shopGuidetParents[0].transform;
				gnb.transform.localPosition = new Vector3(0,3,0);
				gnb.showBlack(new Vector3[]{
					new Vector3(0,79,-1),new Vector3(0,-81,0), new Vector3(-115,5,0), new Vector3(75,-1,0)
				}, new Vector2[]{new Vector2(1536,1000),new Vector2(1536,1536), new Vector2(1536,144),new Vector2(1536,160)});
				gdu.setInt(key_level_15, 3);
			} else if (index_count == 1) {
				guidetG.transform.parent = guidetGParents[0].transform;
				handG.transform.parent = transform;
				gnb.transform.parent = shopGuidetParents[1].transform;
				gnb.transform.localPosition = Vector3.zero;
				gnb.showBlack(new Vector3[]{
					new Vector3(0,-46,-1),new Vector3(0,-310,0), new Vector3(16,-178,0), new Vector3(235,-178,0)
				}, new Vector2[]{new Vector2(1536,1536),new Vector2(1536,1536), new Vector2(1536,264),new Vector2(1536,264)});
				// Map scrolling stays off during this step until the next `setUnActiveStart`.
				uisView.enabled = false;
			} else if (index_count == 2) {
				guidetG.transform.parent = guidetGParents[0].transform;
				handG.transform.parent = transform;
			}
			// Steps 0 and 1 use text entries 83 and 84; step 3 uses 85 plus `setBlack`; step 2
			// keeps the previous text.
			if (index_count <= 1) {
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[83 + index_count];
			} else if (index_count == 3) {
				showLabel.text = CSVDataInfo.GetInstance.TextInfosLanguage[85];
				setBlack();
			}
			if (index_count != 3) {
				handG.transform.localPosition = handPos[index_count];
				handG.SetActive(true);
			} else {
				if (TextureToolsExplain != null) {
					TextureToolsExplain.SetActive(true);
				}
			}
			
			if (index_count != 2 && index_count != 3) {
				guidetG.transform.localPosition = new Vector3(0,-210,0);
				guidetG.SetActive(true);
			}
			
			break;
		}
		index_count++;
	}

	/// <summary>
	/// Moves the four mask pieces far below their parent (y -1000 and -2000) and shows the
	/// `labelAny` prompt.
	/// </summary>
	private void setBlack()
	{
		gnb.transform.parent = shopGuidetParents[0].transform;
		gnb.transform.localPosition = Vector3.zero;
		gnb.showBlack(new Vector3[]{
			new Vector3(0,-1000,-1),new Vector3(0,-2000,0), new Vector3(235,-2000,0), new Vector3(235,-2000,0)
		}, new Vector2[]{new Vector2(1536,1536),new Vector2(1536,1536), new Vector2(1536,264),new Vector2(1536,264)});
		setLabelAny();
	}
	private void setLabelAny()
	{
		labelAny.text = CSVDataInfo.GetInstance.TextInfosLanguage[87];
		labelAny.transform.localScale = Vector3.one * 2;
		labelAny.transform.localPosition = new Vector3(-150,100,0);
		labelAny.gameObject.SetActive(true);
	}

	/// <summary>
	/// Saves the running sequence's completion value. `isSkip` makes a pending `delayLead` do
	/// nothing. The component is disabled only when a "MaxLevel" key exists.
	/// </summary>
	public void skip()
	{
		setUnActiveStart();
		isSkip = true;
		if (lt == LeadType.START) {
			gdu.setInt(key_firstEnterMap,1);
		} else if (lt == LeadType.TASK) {
			gdu.setInt(key_firstEnterMap2,2);
		}else if (lt == LeadType.SGIN) {
			gdu.setInt(key_firstEnterMap3,3);
		} else if (lt == LeadType.LEVEL_15) {
			gdu.UICtrl.cancleTheGuideOfShopPurchse();
			gdu.setInt(key_level_15, 2);
			lt = LeadType.NULL;
		}
		
		if (gdu.hasKey("MaxLevel")) {
			isCheck = false;
			enabled = false;
		}
	}

	/// <summary>
	/// Ignored for LEVEL_15; otherwise hides the hands and guide and flags `Update` to restart
	/// through `init`.
	/// </summary>
	public void breakOut()
	{
		if (!isCheck || lt == LeadType.LEVEL_15) {
			return;
		}
		guidetG.SetActive(false);
		handG.SetActive(false);
		handG_Scene.SetActive(false);
		if (isCorssThreeLevel) {
			isCheck = false;
			return;
		}
		isBreakOut = true;
	}


	/// <summary>
	/// Scales the offset by (actual aspect ÷ 9:16 aspect − 1). At 1080×1920 the factor is 0, so
	/// there is no shift. At 1080×2160 it is 0.5 ÷ 0.5625 − 1 ≈ −0.111, turning (0, −200, 0) into
	/// about (0, 22, 0).
	/// </summary>
	private Vector3 getOffset(Vector3 offset, float w,float h,float sw,float sh)
	{
		return offset * ((w / h) / (sw / sh) - 1);
	}
}
