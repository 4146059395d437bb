/*
 * Runs a scripted tutorial on chosen levels. judgeIsGuidetNovice picks a tutorial index from the
 * level number and says whether it should run. startLead shows step 0, and leadNext moves forward
 * one step at a time until setBlackBg finds no step left and calls leadAllEnd. Each plp_list entry
 * is an ordered list of steps, each with a text and optional arrays of grid cells to operate on
 * and to keep lit; every other active cell gets an overlay from the pool. Update advances
 * text-only steps on any key press and animates a hand between a step's cells. The last finished
 * level is saved, so judgeIsGuidetNovice skips levels at or below it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuidetNovice : MonoBehaviour {

	/// <summary>
	/// Shared singletons used throughout: calScore reaches the board through calControl and the
	/// tool buttons through gameUICtrl, csvData supplies texts by index, and gdu reads and writes
	/// keyed saved values.
	/// </summary>
	CalScore calScore                   = CalScore.GetInstance;

	CSVDataInfo csvData                 = CSVDataInfo.GetInstance;

	GlobeData_UI gdu                    = GlobeData_UI.GetInstance;

	/// <summary>
	/// isMove turns on the hand animation in Update, and isLocal picks the local-space ping-pong
	/// over the world-space press-and-drag cycle. startMove sets both, and leadOneEnd clears
	/// isMove.
	/// </summary>
	private bool isMove                 = false;
	private bool isLocal                = false;
	/// <summary>
	/// hand_textures[0] is set when the hand is placed and after each cycle; [1] is set in the
	/// press phase and in local mode.
	/// </summary>
	public      Texture[] hand_textures;
	/// <summary>
	/// Three anchors chosen by setGuidetPos; entry 2 also parents guidetN_Black and ui_hand at
	/// index 15.
	/// </summary>
	public      Transform[] guidet_parent_top_c_b;
	public      Transform topRightPanle;
	public      Transform topLeftPanle;
	public      Transform ui_hand;
	public      Transform scene_hand;
	/// <summary>
	/// Whichever hand (ui_hand or scene_hand) setBlackBg chose for the current step; startMove and
	/// Update move it.
	/// </summary>
	private     Transform tran_target;
	private     int index_hand          = 0;
	/// <summary>
	/// frameCount is the phase of the world-space hand cycle: 0 place and rotate in, 1 press, 2
	/// start drag, 3 dragging. time_TimeStart is when the next phase may run, or the drag start
	/// time during phase 3.
	/// </summary>
	private     int frameCount          = 0;
	private     float time_TimeStart    = 0;
	/// <summary>
	/// leadCount is the position within the current tutorial's step list; startLead resets it to 0
	/// and leadNext advances it.
	/// </summary>
	[HideInInspector]
	public      int leadCount           = 0;
	/// <summary>
	/// Static, so every instance sees the same flag; judgeIsGuidetNovice clears it and init sets
	/// it.
	/// </summary>
	[HideInInspector]
	public      static bool isLeading   = false;

	/// <summary>
	/// One entry per tutorial index, each an ordered list of steps. Start fills it, so it stays
	/// empty until the frame after Start begins.
	/// </summary>
	public List<List<ParameterLeadPlayer>> plp_list = new List<List<ParameterLeadPlayer>>();
	
	/// <summary>
	/// Start and end points of the hand movement, already shifted by startMove's offset.
	/// </summary>
	private Vector3 pos_1 = Vector3.one;
	private Vector3 pos_2 = Vector3.one;

	/// <summary>
	/// Index into plp_list chosen by getLeadIndex; the layout branches in setBlackBg and the
	/// special timings in Update depend on it.
	/// </summary>
	private int index_level = 0;
	public GuidetNoviceBlack guidetN_Black;
	public GameObject g_guiadet;
	public GameObject skipButton;
	/// <summary>
	/// Local offsets paired by position with the three guidet_parent_top_c_b anchors in
	/// setGuidetPos.
	/// </summary>
	private Vector3[] pos_top_center_bottom = new Vector3[3] {
		new Vector3(0,-225,0),
		new Vector3(0,0,0),
		new Vector3(0,200,0)
	};

	public GameObject bg;
	public GameObject bg_2;
	public UILabel label_guidet;
	public UILabel label_clickAny;
	public Texture[] tex_lead;
	public UITexture[] tex_shows;

	public GameObject blackBG;

	/// <summary>
	/// Save key holding the last level whose tutorial was completed.
	/// </summary>
	private string key_guidetN  = "guidetN";

	/// <summary>
	/// True while the shown step waits for any key press in Update to advance.
	/// </summary>
	private bool isLeadingText  = false;

	// Use this for initialization
	IEnumerator Start () {
		// Styles the step label and background, then waits one frame before reading texts from
		// csvData and building the steps. setParmeter turns each null argument into an empty list,
		// so a step with both arrays null is text-only. The order of the Add calls at the end
		// fixes each tutorial index: getLeadIndex(9) returns 15, which is plp_list_15.
		Debug.Log(skipButton.transform.parent.name);
		label_guidet.spacingX = 2;
		label_guidet.spacingY = 15;
		label_guidet.fontSize = 24;
		label_guidet.overflowMethod = UILabel.Overflow.ClampContent;
		//黑底图
		bg.GetComponent<UITexture>().SetDimensions(530, 215);

		yield return null;

		List<ParameterLeadPlayer> plp_list_1 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_1_1 = setParmeter(
			csvData.TextInfosLanguage[108],
			new Vector2[]{ new Vector2(3,4), new Vector2(3,3) },
			new Vector2[]{ new Vector2(4,3), new Vector3(5,3) }
		);
		ParameterLeadPlayer plp_1_2 = setParmeter(
			csvData.TextInfosLanguage[109],
			null,
			null
		);
		plp_list_1.Add (plp_1_1);
		plp_list_1.Add (plp_1_2);

		List<ParameterLeadPlayer> plp_list_2 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_2_1 = setParmeter(
			csvData.TextInfosLanguage[113],
			new Vector2[]{ new Vector2(4,5), new Vector2(4,4) },
			new Vector2[]{ new Vector2(3,4), new Vector2(5,4), new Vector2(6,4) }
		);
		ParameterLeadPlayer plp_2_3 = setParmeter(
			csvData.TextInfosLanguage[114],
			new Vector2[]{new Vector2(6,5), new Vector2(6,4)},
			new Vector2[]{new Vector2(4,4), new Vector2(5,4)}
		);
		ParameterLeadPlayer plp_2_4 = setParmeter(
			csvData.TextInfosLanguage[115],
			null,
			null
		);
		plp_list_2.Add (plp_2_1);
		plp_list_2.Add (plp_2_3);
		plp_list_2.Add (plp_2_4);
		
		List<ParameterLeadPlayer> plp_list_3 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_3_1 = setParmeter(
			csvData.TextInfosLanguage[116],
			new Vector2[]{ new Vector2(4,4), new Vector2(4,3) },
			null
		);
		ParameterLeadPlayer plp_3_2 = setParmeter(
			csvData.TextInfosLanguage[16],
			null,
			null
		);
		plp_list_3.Add (plp_3_1);
		plp_list_3.Add (plp_3_2);

		List<ParameterLeadPlayer> plp_list_4 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_4_1 = setParmeter(
			csvData.TextInfosLanguage[39],
			new Vector2[]{ new Vector2(6,4), new Vector2(6,3) },
			new Vector2[]{ new Vector2(4,3), new Vector3(5,3),
			new Vector2(4,2), new Vector2(5,2), new Vector2(6,2) }
		);
		plp_list_4.Add (plp_4_1);

		// Empty list: at this index setBlackBg sees leadCount 0 >= Count 0 and ends the tutorial
		// at once.
		List<ParameterLeadPlayer> plp_list_5 = new List<ParameterLeadPlayer>();

		List<ParameterLeadPlayer> plp_list_6 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_6_1 = setParmeter(
			csvData.TextInfosLanguage[15],
			new Vector2[]{ new Vector2(4,5), new Vector2(4,4) },
			null
		);
		ParameterLeadPlayer plp_6_2 = setParmeter(
			csvData.TextInfosLanguage[16],
			null,
			null
		);
		plp_list_6.Add (plp_6_1);
		plp_list_6.Add (plp_6_2);

		List<ParameterLeadPlayer> plp_list_8 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_8_1 = setParmeter(
			csvData.TextInfosLanguage[31],
			new Vector2[]{ new Vector2(3,5), new Vector2(3,4) },
			new Vector2[]{ new Vector2(2,4), new Vector2(4,4) }
		);
		ParameterLeadPlayer plp_8_2 = setParmeter(
			csvData.TextInfosLanguage[32],
			null,
			null
		);
		plp_list_8.Add (plp_8_1);
		plp_list_8.Add (plp_8_2);

		List<ParameterLeadPlayer> plp_list_11 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_11_1 = setParmeter(
			csvData.TextInfosLanguage[118],
			new Vector2[]{ new Vector2(4,6), new Vector2(4,5) },
			new Vector2[]{ new Vector2(3,5), new Vector2(5,5), new Vector2(0,4) }
		);
		ParameterLeadPlayer plp_11_2 = setParmeter(
			csvData.TextInfosLanguage[119],
			null,
			null
		);
		plp_list_11.Add (plp_11_1);
		plp_list_11.Add (plp_11_2);

		List<ParameterLeadPlayer> plp_list_13 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_13_1 = setParmeter(
			csvData.TextInfosLanguage[35],
			new Vector2[]{new Vector2(2,4), new Vector2(2,3)},
			new Vector2[]{new Vector2(2,5),new Vector2(2,6), new Vector2(2,7)}
		);
		ParameterLeadPlayer plp_13_2 = setParmeter(
			csvData.TextInfosLanguage[36],
			new Vector2[]{new Vector2(1,0), new Vector2(2,0)},
			new Vector2[]{new Vector2(2,1), new Vector2(3,0), new Vector2(4,0)}
		);
		ParameterLeadPlayer plp_13_3 = setParmeter(
			csvData.TextInfosLanguage[37],
			null,
			null
		);
		plp_list_13.Add (plp_13_1);
		plp_list_13.Add (plp_13_2);
		plp_list_13.Add (plp_13_3);

		List<ParameterLeadPlayer> plp_list_16 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_16_1 = setParmeter(
			csvData.TextInfosLanguage[38],
			null,
			null
		);
		plp_list_16.Add (plp_16_1);

		List<ParameterLeadPlayer> plp_list_21 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_21_1 = setParmeter(
			csvData.TextInfosLanguage[39],
			new Vector2[]{new Vector2(3,8), new Vector2(3,7)},
			new Vector2[]{
				new Vector2(1,7), new Vector2(2,7), new Vector2(1,6), new Vector2(2,6),
				new Vector2(6,6), new Vector2(7,6), new Vector2(1,5), new Vector2(2,5),
				new Vector2(6,5), new Vector2(7,5), new Vector2(1,4), new Vector2(2,4),
				new Vector2(6,4), new Vector2(7,4)
			}
		);
		ParameterLeadPlayer plp_21_2 = setParmeter(
			csvData.TextInfosLanguage[40],
			null,
			null
		);
		plp_list_21.Add (plp_21_1);
		plp_list_21.Add (plp_21_2);

		List<ParameterLeadPlayer> plp_list_23 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_23_1 = setParmeter(
			csvData.TextInfosLanguage[41],
			new Vector2[]{new Vector2(6,7),new Vector2(5,7)},
			new Vector2[]{new Vector2(5,5), new Vector2(5,6),new Vector2(5,8)}
		);
		plp_list_23.Add (plp_23_1);

		List<ParameterLeadPlayer> plp_list_51 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_51_1 = setParmeter(
			csvData.TextInfosLanguage[42],
			null,
			new Vector2[]{
				new Vector2(1,3), new Vector2(3,3), new Vector2(3,5),
				new Vector2(7,3), new Vector2(1,5), new Vector2(5,3),
				new Vector2(5,5), new Vector2(7,5), new Vector2(0,4),
				new Vector2(2,4), new Vector2(4,4), new Vector2(6,4),
				new Vector2(8,4)
			}
		);
		plp_list_51.Add (plp_51_1);

		List<ParameterLeadPlayer> plp_list_102 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_102_1 = setParmeter(
			csvData.TextInfosLanguage[43],
			null,
			new Vector2[]{
				new Vector2(3,3), new Vector2(4,3), new Vector2(5,3),
				new Vector2(3,4), new Vector2(4,4), new Vector2(5,4)
			}
		);
		plp_list_102.Add (plp_102_1);

		List<ParameterLeadPlayer> plp_list_116 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_116_1 = setParmeter(
			csvData.TextInfosLanguage[44],
			new Vector2[]{new Vector2(5,10), new Vector2(4,10)},
			new Vector2[]{
				new Vector2(7,7), new Vector2(4,8), new Vector3(4,9),
				new Vector2(6,7), new Vector2(5,8), new Vector2(6,8)
			}
		);
		plp_list_116.Add(plp_116_1);

		List<ParameterLeadPlayer> plp_list_15 = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_15_1 = setParmeter(
			csvData.TextInfosLanguage[101],
			null,
			null
		);
		ParameterLeadPlayer plp_15_2 = setParmeter(
			csvData.TextInfosLanguage[102],
			new Vector2[]{new Vector2(0,4)},
			null
		);
		plp_list_15.Add(plp_15_1);
		plp_list_15.Add(plp_15_2);

		List<ParameterLeadPlayer> plp_list_5n = new List<ParameterLeadPlayer>();
		ParameterLeadPlayer plp_5n_1 = setParmeter(
			csvData.TextInfosLanguage[120],
			null,
			null
		);
		plp_list_5n.Add(plp_5n_1);

		// Insertion order is the tutorial index. Inserting or removing an entry shifts every later
		// index, so getLeadIndex and the index_level branches in setBlackBg must change with it.
		plp_list.Add(plp_list_1);
		plp_list.Add(plp_list_2);
		plp_list.Add(plp_list_3);
		plp_list.Add(plp_list_4);
		plp_list.Add(plp_list_5);
		plp_list.Add(plp_list_6);
		plp_list.Add(plp_list_8);
		plp_list.Add(plp_list_11);
		plp_list.Add(plp_list_13);
		plp_list.Add(plp_list_16);
		plp_list.Add(plp_list_21);
		plp_list.Add(plp_list_23);
		plp_list.Add(plp_list_51);
		plp_list.Add(plp_list_102);
		plp_list.Add(plp_list_116);
		plp_list.Add(plp_list_15);
		plp_list.Add(plp_list_5n);

	}

	/// <summary>
	/// Does two independent things each frame: it advances a text step on any key press, and it
	/// drives the hand animation.
	/// </summary>
	void Update(){
		// isLeadingText is cleared first because the next step may be an operation step that never
		// sets it again. Leaving it set would let a key press skip that step.
		if(isLeading && isLeadingText && Input.anyKeyDown){
			isLeadingText = false;
			leadNext();
			guidetN_Black.setMiss();
		}

		if(isMove){
			// World-space cycle, one phase per branch. With the default timings the hand is
			// placed, waits 0.25 s, shows the pressed texture for 0.2 s, drags for 1 s and stays
			// hidden for 0.5 s: about 1.95 s per loop.
			if(!isLocal){
				if(time_TimeStart > Time.time)
					return;
				if(frameCount == 0 && time_TimeStart < Time.time){
					//resetMission
					tran_target.parent.position         = pos_1 + new Vector3(0.5f, -0.5f, 0);
					tran_target.position                = pos_1;
					tran_target.parent.eulerAngles      = Vector3.zero;
					// Index 15 waits 0.35 s here and 1.3 s after each cycle; its tap step ends the
					// drag phase at once, as the check further down shows.
					if(index_level == 15){
						time_TimeStart                  = Time.time + 0.35f;
					}else{
						time_TimeStart                  = Time.time + 0.25f;
					}
					frameCount++;
					tran_target.gameObject.SetActive(true);
					iTween.RotateFrom(tran_target.parent.gameObject, new Vector3(0,0,-40), 0.25f);
					return;
				}
				if(frameCount == 1 && time_TimeStart < Time.time){
					tran_target.renderer.material.mainTexture   = hand_textures[1];
					frameCount++;
					time_TimeStart                  = Time.time + 0.2f;
					return;
				}
				if(frameCount == 2){
					//start
					time_TimeStart                  = Time.time;
					frameCount++;
				}
				// PingPong(t, 1) rises from 0 to 1 during the first second, so at t = 0.5 the hand
				// is halfway from pos_1 to pos_2. The check below ends the phase at t = 1, so the
				// return half is never shown.
				tran_target.position = Vector3.Lerp(pos_1, pos_2, Mathf.PingPong( Time.time - time_TimeStart, 1));
				// At index 15 step 1, pos_1 equals pos_2 and this ends the phase on its first
				// frame, which gives a tap instead of a drag.
				if((Time.time - time_TimeStart) >= 1 || (index_level == 15 && 
				                                        leadCount == 1)){
					//重新开始计时 开启等待
					tran_target.position          = pos_1;
					if(index_level == 15){
						time_TimeStart            = Time.time + 1.3f;
					}else{
						time_TimeStart            = Time.time + 0.5f;
					}
					tran_target.gameObject.SetActive(false);
					tran_target.renderer.material.mainTexture = hand_textures[0];
					frameCount = 0;
				}
			}else{
				// Local mode moves continuously on absolute time, with no phases, pauses or
				// texture change.
				tran_target.localPosition = Vector3.Lerp(pos_1, pos_2, Mathf.PingPong( Time.time, 1));
			}
		}
	}

	/// <summary>
	/// Switches the component and the static isLeading flag together. isLeadingText is cleared so a
	/// leftover text step cannot react to keys.
	/// </summary>
	public void init(bool b){
		enabled = b;
		isLeading = b;
		isLeadingText = false;
	}

	public void skipLead(){
		leadAllEnd();
	}

	/// <summary>
	/// Locks the tool buttons while the tutorial runs. At level 9 with no key_lead_tools_chuizi
	/// flag, tool 0 is granted once, enabled and recorded through the statistics call; the flag
	/// stops repeats. Tools 1 to 4, and tool 0 on other levels, are disabled. Colliders are then
	/// turned off and step 0 is shown.
	/// </summary>
	public void startLead(){
		for(int i=0; i < 5; i++){
			if(i == 0 && calScore.calControl.level == 9){
				if(!gdu.hasKey("key_lead_tools_chuizi")){
					gdu.changeIntData(KeyType.TOOLS_CHUIZI, 1);
					calScore.gameUICtrl.isToolsCanUse();
					gdu.setString("key_lead_tools_chuizi", "1");
					calScore.gameUICtrl.changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
					UmengStatistics.getTools(UmengStatistics.tools_chuizi, 1);
				}
			}else{
				calScore.gameUICtrl.changeTheColliderOfTools(i, false, UIButtonColor.State.Disabled);
			}
		}
		//////double 跳过引导假体
		calScore.gameUICtrl.falseTheCollider();

		leadCount                           = 0;
		StartCoroutine(setBlackBg());
	}

	/// <summary>
	/// Tears down one step's display. It stops and hides the hand, hides the panel, skip button,
	/// click label and the three tex_shows slots, calls the pool's inIt_LeadObs and hides blackBG.
	/// It leaves leadCount and isLeading alone, so callers decide what comes next.
	/// </summary>
	public void leadOneEnd(){
		isMove                              = false;
		if(tran_target != null){
			tran_target.gameObject.SetActive(false);
		}
		g_guiadet.SetActive(false);
		skipButton.SetActive(false);
		label_clickAny.gameObject.SetActive(false);
		for(int i=0; i < 3; i++){
			tex_shows[i].gameObject.SetActive(false);
		}
		calScore.calControl.pool.inIt_LeadObs();
		blackBG.SetActive(false);
	}

	/// <summary>
	/// Returns false only during index 7's second step (leadCount 1), the step in which setBlackBg
	/// calls findTarget.startMove after 0.3 s. It returns true in every other case, including when
	/// no tutorial runs.
	/// </summary>
	public bool judgeIsMoveCat(){
		if(isLeading && index_level == 7 && leadCount == 1)
			return false;
		return true;
	}

	/// <summary>
	/// Acts only at index 15: it disables tool 0 again, clears the step and guidetN_Black, then
	/// advances to the next step.
	/// </summary>
	public void leadChuizi(){
		if(isLeading && index_level == 15){
			calScore.gameUICtrl.changeTheColliderOfTools(0, false, UIButtonColor.State.Disabled);
			leadOneEnd();
			guidetN_Black.setMiss();
			leadNext();
		}
	}

	/// <summary>
	/// Resets the hand cycle to phase 0, clears the shown step, then shows the next one. For index
	/// 0 step 1 and index 1 step 2, findCatPosition computes the lit cells from the board at this
	/// moment, because they depend on where element 25 currently is.
	/// </summary>
	public void leadNext(){
		if(tran_target != null){
			frameCount                          = 0;
		}
		leadOneEnd();
		leadCount++;
		if(index_level == 0 && leadCount == 1 ||
		   index_level == 1 && leadCount == 2){
			findCatPosition(index_level);
		}
		StartCoroutine(setBlackBg());
	}

	/// <summary>
	/// Ends the whole tutorial. It saves the current level through guidetSuccessfull, so
	/// judgeIsGuidetNovice returns false for that level later. It then restores all five tool
	/// buttons and the colliders and disables the component.
	/// </summary>
	private void leadAllEnd(){
		leadOneEnd();

		g_guiadet.SetActive(false);
		skipButton.SetActive(false);
		isLeading                           = false;
		enabled                             = false;
		//写入保存
		guidetSuccessfull();
		for(int i=0; i < 5; i++){
			calScore.gameUICtrl.changeTheColliderOfTools(i, true, UIButtonColor.State.Normal);
		}
		calScore.gameUICtrl.trueTheCollider();
		guidetN_Black.setMiss();
		blackBG.SetActive(false);
	}

	/// <summary>
	/// Shows text 87 at a panel-local position at double scale; leadOneEnd hides it again.
	/// </summary>
	private void setLabelAny(Vector3 pos){
		label_clickAny.transform.localPosition  = pos;
		label_clickAny.text                     = csvData.TextInfosLanguage[87];
		label_clickAny.gameObject.SetActive(true);
		label_clickAny.transform.localScale     = Vector3.one * 2;
	}

	/// <summary>
	/// Shows step leadCount of the current tutorial, or ends the tutorial once leadCount passes the
	/// last step; a 2-step list ends when leadCount reaches 2. It first lays out the panel for the
	/// index and step, then picks the interaction. Text steps wait for a key, and some indices hand
	/// off to guidetN_Black and return early. Steps with cells animate scene_hand and cover every
	/// other active cell with an overlay.
	/// </summary>
	private IEnumerator setBlackBg(){
		if(leadCount >= plp_list[index_level].Count){
			leadAllEnd();
			yield break;
		}
		// The text, size and position set here are defaults; the branches below only override
		// layout.
		label_guidet.text                       = plp_list[index_level][leadCount].text;
		label_guidet.SetDimensions(330, 172);
		label_guidet.transform.localPosition    = new Vector3(80,0,0);
		//skip button
		bool isShowSkipButton                   = true;
		//set pos
		if(index_level == 0){
			//set Gidet Pos
			setGuidetPos(0);
			// setGuidetPos(2) overrides the setGuidetPos(0) above, so step 0 of index 0 uses
			// anchor 2.
			if(leadCount == 0){
				setTexture(0, 0, new Vector2(35, 35), new Vector3(-10, 30, 0));
				setTexture(1, 1, new Vector2(35, 35), new Vector3(65, 30, 0));
				//set Gidet Pos
				setGuidetPos(2);
			}
			if(leadCount == 1 || leadCount == 2){
				//set any Pos
				setLabelAny(new Vector3(-200,200,0));
			}
		}else if(index_level == 1){
			//set Gidet Pos
			setGuidetPos(2);
			if(leadCount == 0){
				//setTexture
				setTexture(0, 1, new Vector2(35, 35), new Vector3(34, 27, 0));
			}else if(leadCount == 1){
				setTexture(0, 11, new Vector2(35, 35), new Vector3(195, 46, 0));
			}else if(leadCount == 2){
				//set Gidet Pos
				setGuidetPos(0);
				//set Label any Pos
				setLabelAny(new Vector3(-200,200,0));
			}
		}else if(index_level == 2){
			if(leadCount == 0){
				setTexture(0, 12, new Vector2(35, 35), new Vector3(-9.25f, 27, 0));
				setTexture(1, 13, new Vector2(35, 35), new Vector3(60, 27, 0));
			}else if(leadCount == 1){
				// Full-picture layout: the label grows to 410 x 500, bg_2 replaces bg, and
				// tex_lead[10] is shown at 307 x 185.
				skipButton.transform.localPosition  = new Vector3(0, -280, 0);
				label_guidet.transform.localPosition   = new Vector3(0, 25, 0);
				label_guidet.SetDimensions(410, 500);
				//show texture
				changeShowType(false);
				//setGuidetPos
				setGuidetPos(1);
				setTexture(0, 10, new Vector2(307, 185), 
				           new Vector3(0, 32, 0));
				isShowSkipButton                    = true;
			}else{
				//set Gidet Pos
				setGuidetPos(2);
			}
		}else if(index_level == 3){
			//set Gidet Pos
			setGuidetPos(0);
		}else if(index_level == 4){
			setGuidetPos(0);
			if(leadCount == 1){
				// This shift is relative, but setGuidetPos(0) has just reset the position, so it
				// does not accumulate.
				g_guiadet.transform.localPosition       -= new Vector3(0,50,0);
			}
		}else if(index_level == 5){
			if(leadCount == 1){
				skipButton.transform.localPosition  = new Vector3(0, -280, 0);
				label_guidet.transform.localPosition   = new Vector3(0, 25, 0);
				label_guidet.SetDimensions(410, 500);
				//show texture
				changeShowType(false);
				//setGuidetPos
				setGuidetPos(1);
				setTexture(0, 10, new Vector2(307, 185), 
				           new Vector3(0, 32, 0));
				isShowSkipButton                    = true;
			}else{
				//set Gidet Pos
				setGuidetPos(0);
			}
		}else if(index_level == 6){
			if(leadCount == 0){
				setGuidetPos(2);
			}else{
				setGuidetPos(0);
			}
		}else if(index_level == 7){
			if(leadCount == 0){
				//set Gidet Pos
				setGuidetPos(2);
				//setTexture
				setTexture(0, 0, new Vector2(35, 35), new Vector3(-69, -8, 0));
			}else{
				if(leadCount == 2){
					// Waits 0.1 s before laying out this step; leadOneEnd has already hidden the
					// previous one.
					yield return new WaitForSeconds(0.1f);
				}else if(leadCount == 1){
					setLabelAny(new Vector3(-150,220,0));
				}
				//set Gidet Pos
				setGuidetPos(0);
			}
		}else if(index_level == 8){
			if(leadCount == 0){
				//set Gidet Pos
				setGuidetPos(2);
			}else{
				//set Gidet Pos
				setGuidetPos(1);
			}
		}else if(index_level == 9){
			//set Gidet Pos
			setGuidetPos(1);
		}else if(index_level == 10){
			if(leadCount == 1){
				//set Gidet Pos
				setGuidetPos(1);
			}else{
				//set Gidet Pos
				setGuidetPos(0);
			}
		}else if(index_level == 11){
			//set Gidet Pos
			setGuidetPos(2);
		}else if(index_level == 15){
			if(leadCount == 0){
				// Saves progress as soon as step 0 of index 15 is shown, not only when the
				// tutorial ends.
				guidetSuccessfull();
			}
			if(leadCount == 1){
				setGuidetPos(0);
			}else{
				setGuidetPos(1);
			}
		}else if(index_level == 16){
			setGuidetPos(1);
			setTexture(0, 3, new Vector2(35, 35), new Vector3(-35, 9, 0));
		}else{
			if(index_level == 12 || index_level == 13)
				//set any Pos
				setLabelAny(new Vector3(-150,220,0));
			//set Gidet Pos
			setGuidetPos(0);
		}
		
		g_guiadet.SetActive(true);
		skipButton.SetActive(isShowSkipButton);

		//set Game
		if(plp_list[index_level][leadCount].oK_list.Count == 0){
			// Text-only step. Step 0 of index 15 does not listen for keys; in this class only
			// leadChuizi or skipLead move past it.
			if(index_level != 15 || leadCount != 0){
				isLeadingText = true;
			}
			// These indices use ui_hand and guidetN_Black's back plane instead of board overlays,
			// and return before blackBG and the overlay loop. Indices 4 and 15 first reparent the
			// plane, and index 15 also shows ui_hand at a fixed local spot.
			if(index_level == 4 || index_level == 16 || index_level == 6 
			   || (index_level == 7 && leadCount == 1) 
			   || index_level == 8 || index_level == 9 
			   || index_level == 10
			   || (index_level == 15 && leadCount == 0)){
				//新手黑背景
				scene_hand.gameObject.SetActive(false);
				tran_target                         = ui_hand;
				if(index_level == 4){
					guidetN_Black.transform.parent  = topRightPanle;
					guidetN_Black.transform.localPosition   = new Vector3(-380, 0, 0);
				}else if(index_level == 15){
					guidetN_Black.transform.parent  = guidet_parent_top_c_b[2];
					guidetN_Black.transform.localPosition   = new Vector3(-63, 960, 0);

					tran_target.parent                  = guidet_parent_top_c_b[2];
					tran_target.localPosition           = new Vector3(-100, 30, 0);
					tran_target.gameObject.SetActive(true);
				}
				guidetN_Black.startcreatBackPlane(index_level);
				if(index_level != 15){
					setLabelAny(new Vector3(-150,40,0));
				}
				yield break;
			}
			// Indices 2 and 5 also use the back plane, but their text steps keep the current
			// tran_target.
			if(index_level == 2 || index_level == 5){
				guidetN_Black.startcreatBackPlane(index_level);
				setLabelAny(new Vector3(-150,40,0));
				yield break;
			}
		}else{
			// A single-cell step. At index 1 it waits for a key press like a text step; at index
			// 15 step 1 it starts a drag from the cell to itself, which Update cuts short to a
			// press.
			if(plp_list[index_level][leadCount].oK_list[0].Length == 1){
				if(index_level == 1){
					//点击操作
					isLeadingText                       = true;
				}else if(index_level == 15 && leadCount == 1){
					ui_hand.gameObject.SetActive(false);
					tran_target                         = scene_hand;
					startMove(calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, 
						                                 (int)plp_list[index_level][leadCount].oK_list[0][0].y],
					          	calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, 
					                                 	       (int)plp_list[index_level][leadCount].oK_list[0][0].y], false);
					
				}
			}
			// Two cells: the hand drags from the first to the second, and both are looked up in
			// elementPos by (x, y).
			if(plp_list[index_level][leadCount].oK_list[0].Length == 2){
				ui_hand.gameObject.SetActive(false);
				tran_target                         = scene_hand;
				startMove(calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][0].x, 
					                                 (int)plp_list[index_level][leadCount].oK_list[0][0].y],
				          calScore.calControl.elementPos[(int)plp_list[index_level][leadCount].oK_list[0][1].x, 
				                                         (int)plp_list[index_level][leadCount].oK_list[0][1].y], false);
			}
		}

		//设置指引的元件表现
		for(int i=0; i < calScore.calControl.M; i++){
			// Covers each (i, j) with j from start_N to N - 1 that is active, or that holds
			// element 25 or 26 even when inactive. Each such cell gets an overlay at its position
			// with z - 3, unless it is an operation or light cell of this step.
			for(int j=calScore.calControl.start_N; j < calScore.calControl.N; j++){
				if(calScore.calControl.elements_self[i, j] != null && 
				   (calScore.calControl.elements_self[i, j].index_element == 25 || 
				    calScore.calControl.elements_self[i, j].index_element == 26)){
				}else{
					if(!calScore.calControl.isActives[i, j])
						continue;
				}

				if(!judgeIsOperation(i, j) && !judgeIsLight(i, j)){
					calScore.calControl.pool.setLeadObs(calScore.calControl.elementPos[i,j]
					                                    + new Vector3(0,0,-3));
				}
			}
		}
		blackBG.SetActive(true);
		// At index 7 step 1, findTarget.startMove runs 0.3 s after the overlays appear.
		if(index_level == 7){
			if(leadCount == 0){
				
			}else if(leadCount == 1){
				yield return new WaitForSeconds(0.3f);
				calScore.calControl.findTarget.startMove();
			}
		}
	}
	
	/// <summary>
	/// True shows bg and false shows bg_2; exactly one of the two is active.
	/// </summary>
	private void changeShowType(bool isTexture){
		//texture
		bg.SetActive(isTexture);
		//pic
		bg_2.SetActive(!isTexture);
	}

	/// <summary>
	/// Reparents the panel to the chosen anchor and applies the matching offset: 0 gives
	/// (0,-225,0), 1 the anchor's centre, 2 (0,200,0).
	/// </summary>
	private void setGuidetPos(int index){
		g_guiadet.transform.parent              = guidet_parent_top_c_b[index];
		g_guiadet.transform.localPosition       = pos_top_center_bottom[index];
	}

	/// <summary>
	/// Fills display slot index_show with tex_lead[index_tex] at the given size and local position.
	/// Slots 0 to 2 are the ones leadOneEnd hides.
	/// </summary>
	private void setTexture(int index_show, int index_tex, Vector2 dim, Vector3 pos_local){
		tex_shows[index_show].SetDimensions((int)dim.x, (int)dim.y);
		tex_shows[index_show].mainTexture       = tex_lead[index_tex];
		tex_shows[index_show].transform.localPosition   = pos_local;
		tex_shows[index_show].gameObject.SetActive(true);
	}

	/// <summary>
	/// Subtracts a fixed offset from both points so the hand sits beside the cell; an element at
	/// (1,2,0) gives pos_1 = (1.2,1.55,-6). Update starts the first phase 0.1 s later.
	/// </summary>
	private void startMove(Vector3 pos1, Vector3 pos2, bool islcoal){
		isLocal                                 = islcoal;
		Vector3 y_cen                           = new Vector3(-0.2f, 0.45f, 6f);
		pos_1                                   = pos1 - y_cen;
		pos_2                                   = pos2 - y_cen;
		if(!islcoal){
			tran_target.transform.position          = pos_1;
			tran_target.renderer.material.mainTexture = hand_textures[0];
		}else{
			tran_target.transform.localPosition     = pos_1;
			tran_target.renderer.material.mainTexture = hand_textures[1];
		}
		frameCount                              = 0;
		time_TimeStart                          = Time.time + 0.1f;
		//重新计时
		isMove                                  = true;
	}

	/// <summary>
	/// Wraps at most one ok array and one light array. A null argument leaves that list empty,
	/// which the Count == 0 checks read as no cells.
	/// </summary>
	private ParameterLeadPlayer setParmeter(string text, Vector2[] ok, Vector2[] light){
		ParameterLeadPlayer plp_new             = new ParameterLeadPlayer();
		plp_new.text                            = text;
		if(ok != null){
			plp_new.oK_list.Add(ok);
		}
		if(light != null){
			plp_new.light_list.Add(light);
		}
		return plp_new;
	}

	//operation
	public bool judgeIsOperation(int i, int j){
		// True when (i, j) is one of the current step's operation cells. It is false after the
		// last step or on a step without such cells, and only the first array in oK_list is read.
		Vector2 pos                             = new Vector2(i, j);
		if(leadCount >= plp_list[index_level].Count)
			return false;
		if(plp_list[index_level][leadCount].oK_list.Count == 0)
			return false;
		for(int a=0, b=plp_list[index_level][leadCount].oK_list[0].Length; a < b; a++){
			if(plp_list[index_level][leadCount].oK_list[0][a] == pos)
				return true;
		}
		return false;
	}

	//Light
	public bool judgeIsLight(int i, int j){
		// Same test against the lit cells, which findCatPosition may replace at run time.
		Vector2 pos                             = new Vector2(i, j);
		if(leadCount >= plp_list[index_level].Count)
			return false;
		if(plp_list[index_level][leadCount].light_list.Count == 0)
			return false;
		for(int a=0, b=plp_list[index_level][leadCount].light_list[0].Length; a < b; a++){
			if(plp_list[index_level][leadCount].light_list[0][a] == pos)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Maps a level number to its plp_list index. Any level not listed returns 0, so
	/// judgeIsGuidetNovice's own level list decides whether the tutorial runs at all.
	/// </summary>
	private int getLeadIndex(int level){
		if(level < 4){
			return level;
		}else if(level == 7){
			return 6;
		}else if(level == 11){
			return 7;
		}else if(level == 13){
			return 8;
		}else if(level == 15){
			return 9;
		}else if(level == 22){
			return 11;
		}else if(level == 49){
			return 12;
		}else if(level == 94){
			return 13;
		}else if(level == 106){
			return 14;
		}else if(level == 9){
			return 15;
		}else if(level == 5){
			return 16;
		}
		return 0;
	}

	//判断是否需要启用新手引导
	public bool judgeIsGuidetNovice(int level){
		//每次打开游戏需要重新判断
		isLeading                               = false;
		//新手引导数组下标
		index_level                             = getLeadIndex(level);
		// The saved value defaults to -1, so with nothing saved every listed level passes. Once 7
		// is saved, levels up to 7 return false while 9, 11 and the later listed levels still
		// return true. index_level is set even when the answer is false.
		if(gdu.getInt(key_guidetN, -1) >= level){
			return false;
		}
		int[] lev                               = new int[14]{0, 1, 2, 3, 7, 11, 13, 15, 22, 49, 94, 106, 9, 5};
		for(int i=0; i < lev.Length; i++){
			if(lev[i] == level){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Saves the board's current level, not index_level, as the finished mark.
	/// </summary>
	public void guidetSuccessfull(){
		gdu.setInt(key_guidetN, calScore.calControl.level);
	}

	/// <summary>
	/// Rebuilds the lit cells of the step about to be shown from the board's current state;
	/// leadNext has already advanced leadCount.
	/// </summary>
	private void findCatPosition(int index){
		//寻找猫的位置
		List<Vector2> vectorList                = findCatWay();
		Vector2[] vectorLight                   = new Vector2[vectorList.Count];
		for(int i=0; i < vectorList.Count; i++){
			vectorLight[i]                      = vectorList[i];
		}
		//写入list
		List<Vector2[]> list_v2                 = new List<Vector2[]>();
		list_v2.Add(vectorLight);
		plp_list[index][leadCount].light_list   = list_v2;
	}

	//找到猫的周围3 X 3 方格List
	private List<Vector2> findCatWay(){
		// Returns at the first element with index_element 25, scanning i then j. At index 1 it
		// returns that cell alone; otherwise it returns the cell's 3 x 3 neighbourhood, with j
		// kept between start_N and N - 1 and i not below 0. An element at (4,5) away from the
		// edges gives the nine cells (3..5, 4..6). The list is empty when no such element is
		// found.
		List<Vector2> list                      = new List<Vector2>();
		for(int i=0; i < calScore.calControl.M; i++){
			for(int j=calScore.calControl.start_N; j < calScore.calControl.N; j++){
				if(calScore.calControl.elements_self[i, j] != null
				   && calScore.calControl.elements_self[i, j].index_element == 25){
					if(index_level == 1){
						list.Add(new Vector2(i, j));
						return list;
					}
					//遍历周边元素 //无元素范围
					for(int k=-1; k < 2; k++){
						for(int l=-1; l < 2; l++){
							if(i + k >= 0 && i + k <= calScore.calControl.M 
							   && (j + l >= calScore.calControl.start_N && j + l < calScore.calControl.N)){
								list.Add(new Vector2(i + k, j + l));
							}
						}
					}
					return list;
				}
			}
		}
		return list;
	}
}
