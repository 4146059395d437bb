/*
 * Builds the level scene in code. The single entry point, xiao3, first puts the board's components
 * on the main camera, then adds a UI camera under UI Root. It then passes one GameUICtrl to helper
 * methods, and each helper creates a group of widgets by slash-separated path through SceneKit and
 * stores them in that controller's fields. Panels are filled with their children first and
 * switched off afterwards, so they start hidden. The helpers share the LevelUI and LevelPrefabs
 * path roots, and their call order matters: LevelResultPanels reads back the atlas that LevelTasks
 * adds.
 */
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Root of nearly every level widget path; the UI camera itself is added at this path, so the
	/// widgets sit under it.
	/// </summary>
	const string LevelUI = "UI Root/Camera";
	// The objects GameUICtrl copies (Unity's prefabs): kept under an inactive holder, so the
	// originals neither run nor show while their copies do.
	const string LevelPrefabs = "Prefabs";

	// Scene 2: a level. The board on the main camera (CalControl and its parts, the sounds, the
	// password doors and colour-changing tiles), the goal counter, the sparkles, the tutorial, and
	// GameUICtrl with the panels and widgets its code walks, the back key. The rest are placeholders.
	public static void xiao3()
	{
		// The board's camera carries the whole play logic: every component added below lives on
		// this one object.
		GameObject board = SceneKit.Make("Main Camera");
		// The MainCamera tag is what lets Unity's Camera.main return this camera.
		board.tag = "MainCamera";
		// At z = -10 the camera sits behind objects placed at z = 0 and looks toward them.
		board.transform.position = new Vector3(0, 0, -10);
		board.AddComponent<Camera>().orthographicSize = 5f;
		board.AddComponent<CalControl>();
		board.AddComponent<ElementPool>();
		board.AddComponent<CalProcedure>();
		board.AddComponent<UseTools>();
		board.AddComponent<WinOrLost>();
		board.AddComponent<ProZhaDan>();
		board.AddComponent<FindTarget>();
		// The warning component is created under the UI camera's path even though the UI Root and
		// camera are only added further down; CalCondition plays it when few moves or seconds
		// remain.
		board.AddComponent<CalCondition>().animS = SceneKit.Add<WarnAnimation>(LevelUI + "/FewMovesLeft");
		board.AddComponent<PassWordDoor>();
		board.AddComponent<SelfChangeControl>();
		board.AddComponent<AudioSource>();
		// SoundControl's clips are filled by reflection in LevelSounds, which also creates its two
		// music sources.
		LevelSounds(board.AddComponent<SoundControl>());
		// The sparkle object gets both its SamllStar component and a ParticleEmitter on the same
		// game object.
		SceneKit.Add<SamllStar>("SmallStar").gameObject.AddComponent<ParticleEmitter>();

		SceneKit.Add<UIRoot>("UI Root");
		// The same camera is handed to the goal counter and to both camera fields of GameUICtrl
		// below.
		Camera uiCamera = SceneKit.Add<Camera>(LevelUI);
		uiCamera.orthographicSize = 1f;
		// The holder is switched off as soon as it exists, before LevelResultPanels and
		// LevelShopPanels create anything under it.
		SceneKit.Make(LevelPrefabs).SetActive(false);

		JewelFuntion goal = SceneKit.Add<JewelFuntion>(LevelUI + "/Goal");
		goal.camera_ = uiCamera;
		// The goal counter gets both cameras: the UI one and the board's, taken back from the
		// board object.
		goal.camearScene = board.GetComponent<Camera>();
		// Six sprites, where index k holds Resources "Sprites/element_(k+1)": index 0 is element_1
		// and index 5 is element_6.
		goal.elementSprites = new Sprite[6];
		for (int k = 0; k < 6; k++)
			goal.elementSprites[k] = Resources.Load("Sprites/element_" + (k + 1), typeof(Sprite)) as Sprite;

		GameUICtrl ui = SceneKit.Add<GameUICtrl>(LevelUI + "/GameUICtrl");
		// mCamera and mUiCamera are both the UI camera; no separate camera is created for either.
		ui.mCamera = uiCamera;
		ui.mUiCamera = uiCamera;
		ui.centerParentPanel = SceneKit.Make(LevelUI + "/Center").transform;
		// The helpers below fill fields of the same GameUICtrl. LevelResultPanels must come after
		// LevelTasks, because it fetches the UIAtlas that LevelTasks adds.
		LevelTop(ui);
		LevelTasks(ui);
		LevelTools(ui);
		LevelResultPanels(ui);
		LevelShopPanels(ui);
		LevelGuide();
		AddPackages(LevelUI + "/SendPackage", false);
		// AddInputESC adds InputESC at the given path, but its esc panel always goes to the fixed
		// "UI Root/esc", outside LevelUI.
		AddInputESC(LevelUI + "/InputESC");
		// StartLoading and its loading panel go under UI Root itself, not under the UI camera.
		AddStartLoading("UI Root");
	}

	// Every clip of SoundControl, and the two music sources (the level's music loops).
	static void LevelSounds(SoundControl sound)
	{
		// Type.GetFields() with no flags returns only public fields, so only public AudioClip and
		// AudioClip[] fields of SoundControl are filled.
		foreach (FieldInfo field in typeof(SoundControl).GetFields())
		{
			// A single clip is loaded from "Sound/" plus the field's own name. Resources.Load
			// gives null when nothing is at that path, so a missing file leaves the field null.
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(sound, Resources.Load("Sound/" + field.Name) as AudioClip);
			else if (field.FieldType == typeof(AudioClip[]))
			{
				// Every clip array gets exactly three entries: for a field named X they come from
				// "Sound/X_0", "Sound/X_1" and "Sound/X_2", whatever length the field had before.
				AudioClip[] clips = new AudioClip[3];
				for (int k = 0; k < clips.Length; k++)
					clips[k] = Resources.Load("Sound/" + field.Name + "_" + k) as AudioClip;
				field.SetValue(sound, clips);
			}
		}
		// Only the loop flag is set on the background source; no clip is assigned to it here.
		sound.audioSourceBG = SceneKit.Add<AudioSource>("Music");
		sound.audioSourceBG.loop = true;
		sound.audioSourceBGLimit = SceneKit.Add<AudioSource>("MusicLimit");
		// The limit source gets its clip here but is not set to loop.
		sound.audioSourceBGLimit.clip = Resources.Load("Sound/bg_limit") as AudioClip;
	}

	// Moves or seconds, the score with its star bar, the music, sound and speed toggles.
	static void LevelTop(GameUICtrl ui)
	{
		string top = LevelUI + "/Top";
		ui.stepObj = SceneKit.Make(top + "/Step");
		ui.myStep = SceneKit.Add<UILabel>(top + "/Step/Moves");
		ui.timeObj = SceneKit.Make(top + "/Time");
		ui.myTime = SceneKit.Add<UILabel>(top + "/Time/Seconds");
		ui.myScore = SceneKit.Add<UILabel>(top + "/Score");
		ui.starObj = SceneKit.Make(top + "/Stars");
		// Three stars, each with a lit sprite, a hidden effect and a back sprite. ui.starsLight
		// and ui.starsBackOfLight are not created here, so they must already hold at least three
		// slots.
		for (int k = 0; k < 3; k++)
		{
			ui.starsLight[k] = SceneKit.Add<UISprite>(top + "/Stars/Star" + k);
			SceneKit.Make(top + "/Stars/Star" + k + "/Effect").SetActive(false);
			ui.starsBackOfLight[k] = SceneKit.Add<UISprite>(top + "/Stars/StarBack" + k);
		}
		ui.myStarGress = SceneKit.Add<UISprite>(top + "/Stars/Bar");
		ui.stopCollider = SceneKit.Add<BoxCollider>(top + "/Pause");
		ui.stopCollider_1 = SceneKit.Add<BoxCollider>(top + "/Pause2");
		// The pause panel is created through Window, and its black cover, three speed toggles and
		// music and sound toggles are added under it before the panel is switched off at the end.
		ui.stopTabObjs = Window(LevelUI + "/PausePanel");
		ui.black_StopTab = SceneKit.Add<UISprite>(LevelUI + "/PausePanel/Black");
		for (int k = 0; k < 3; k++)
			ui.speedToggle[k] = SceneKit.Add<UIToggle>(LevelUI + "/PausePanel/Speed" + k);
		ui.myMusic = SceneKit.Add<UIToggle>(LevelUI + "/PausePanel/Music");
		ui.mySound = SceneKit.Add<UIToggle>(LevelUI + "/PausePanel/Sound");
		ui.stopTabObjs.SetActive(false);
	}

	// The task counters at the top, the task tips shown at the start, and the score and target
	// goals.
	static void LevelTasks(GameUICtrl ui)
	{
		string tasks = LevelUI + "/Tasks";
		string tips = LevelUI + "/TaskTips";
		UIAtlas atlas = SceneKit.Add<UIAtlas>(LevelUI + "/Atlas");
		// taskAll is replaced with a new three-slot array. myTaskSprite, myTask, haveDoneTheTask,
		// taskTipsAll, taskTips and taskTip are only filled, so they must already exist;
		// taskTipsAll and haveDoneTheTask need a fourth slot, index 3.
		ui.taskAll = new GameObject[3];
		ui.taskTipsObj = SceneKit.Make(tips);
		ui.taskTipsObj.AddComponent<BoxCollider>();
		ui.tipsStartBackObjs = SceneKit.Make(tips + "/Back");
		ui.nameOfTaskTips = SceneKit.Add<UILabel>(tips + "/Explain");
		// Task k's counter at the top and its tip at the start are built in step, and both start
		// hidden, as does the counter's done mark.
		for (int k = 0; k < 3; k++)
		{
			ui.taskAll[k] = SceneKit.Make(tasks + "/Task" + k);
			ui.myTaskSprite[k] = SceneKit.Add<UISprite>(tasks + "/Task" + k + "/Sprite");
			ui.myTaskSprite[k].atlas = atlas;
			ui.myTask[k] = SceneKit.Add<UILabel>(tasks + "/Task" + k + "/Left" + k);
			ui.haveDoneTheTask[k] = SceneKit.Add<UISprite>(tasks + "/Task" + k + "/Done");
			ui.haveDoneTheTask[k].gameObject.SetActive(false);
			ui.taskAll[k].SetActive(false);
			ui.taskTipsAll[k] = SceneKit.Make(tips + "/Task" + k);
			ui.taskTips[k] = SceneKit.Add<UISprite>(tips + "/Task" + k + "/Sprite");
			ui.taskTips[k].atlas = atlas;
			SceneKit.Make(tips + "/Task" + k + "/Sprite/Glow");
			ui.taskTip[k] = SceneKit.Add<UILabel>(tips + "/Task" + k + "/Count");
			ui.taskTipsAll[k].SetActive(false);
		}
		// Slot 3 of the tips holds the find-target tip rather than a counted task.
		ui.taskTipsAll[3] = SceneKit.Make(tips + "/FindTarget");
		ui.taskTipsAll[3].SetActive(false);
		ui.scoreTaskObjs = SceneKit.Make(tasks + "/ScoreTask");
		ui.scoreTaskLabel = SceneKit.Add<UILabel>(tasks + "/ScoreTask/Score");
		// The score task's done mark takes the fourth slot, index 3, after the three counted
		// tasks.
		ui.haveDoneTheTask[3] = SceneKit.Add<UISprite>(tasks + "/ScoreTask/Done");
		ui.haveDoneTheTask[3].gameObject.SetActive(false);
		ui.scoreTaskObjs.SetActive(false);
		ui.scoreTaskEndLabel = SceneKit.Add<UILabel>(tips + "/Score");
		ui.scoreTaskEndLabel.gameObject.SetActive(false);
	}

	// The five tool buttons (hammer, line, swap, shuffle, jewel) with their counts, locks and the
	// mark of the tool in use; the tip shown when a locked tool is pressed.
	static void LevelTools(GameUICtrl ui)
	{
		string tools = LevelUI + "/Tools";
		string[] names = { "Hammer", "Line", "Swap", "Shuffle", "Jewel" };
		UILabel[] counts = new UILabel[5];
		// The "+" marks go in GameUICtrl's own order: shuffle, hammer, line, swap, jewel.
		int[] addIndex = { 1, 2, 3, 0, 4 };
		// For k = 0, Hammer, the "+" sprite goes to toolsAddButton[1]; for k = 3, Shuffle, it goes
		// to toolsAddButton[0].
		for (int k = 0; k < 5; k++)
		{
			string tool = tools + "/" + names[k];
			ui.toolsCollider[k] = SceneKit.Add<BoxCollider>(tool);
			SceneKit.Make(tool).AddComponent<UIButton>();
			SceneKit.Make(tool).AddComponent<UISprite>();
			SceneKit.Make(tool).AddComponent<Animation>();
			counts[k] = SceneKit.Add<UILabel>(tool + "/" + names[k] + "Count");
			ui.toolsAddButton[addIndex[k]] = SceneKit.Add<UISprite>(tool + "/Add");
			ui.myToolsLocks[k] = SceneKit.Make(tool + "/Lock");
			ui.myTools_Locks_Effect[k] = SceneKit.Make(tool + "/Unlock");
			ui.myTools_Locks_Effect[k].SetActive(false);
			ui.myToolsTexture[k] = SceneKit.Make(tool + "/InUse");
			ui.myToolsTexture[k].SetActive(false);
		}
		// The counts are handed over in another order: Hammer to daoJu_1, Line to daoJu_3, Swap to
		// daoJu_4, Shuffle to daoJu_2 and Jewel to daoJu_5.
		ui.daoJu_1 = counts[0];
		ui.daoJu_3 = counts[1];
		ui.daoJu_4 = counts[2];
		ui.daoJu_2 = counts[3];
		ui.daoJu_5 = counts[4];
		ui.toolsLockTipsOnCenter = SceneKit.Add<UILabel>(LevelUI + "/ToolLocked");
	}

	// The win or lose panel and its parts (its win and lose halves show as panels), the
	// next-level panel, the continue offer with its countdown.
	static void LevelResultPanels(GameUICtrl ui)
	{
		string result = LevelPrefabs + "/WinOrLose";
		ui.winOrLose = SceneKit.Panel(result);
		// The panel's title bar, first under its content: the level number goes on it.
		SceneKit.Make(result + "/Window/Board/Frame/Content/Title");
		ui.win = SceneKit.Panel(LevelPrefabs + "/Win");
		ui.winEffect = SceneKit.Make(LevelPrefabs + "/WinEffect");
		for (int k = 0; k < 3; k++)
			SceneKit.Make(LevelPrefabs + "/WinEffect/Sweet" + k);
		ui.winButton = SceneKit.Make(LevelPrefabs + "/WinButtons");
		SceneKit.Add<UIButton>(LevelPrefabs + "/WinButtons/Next");
		ui.lose = SceneKit.Panel(LevelPrefabs + "/Lose");
		ui.loseButton = SceneKit.Make(LevelPrefabs + "/LoseButtons");
		SceneKit.Add<UIButton>(LevelPrefabs + "/LoseButtons/Again");
		// Sprites 0 to 2 are made under each of the four star groups first; the group objects are
		// fetched from the same paths just below.
		foreach (string stars in new[] { "Stars", "StarsBack", "StarEffects", "SmallStarEffects" })
		{
			for (int k = 0; k < 3; k++)
				SceneKit.Add<UISprite>(LevelPrefabs + "/" + stars + "/" + k);
		}
		ui.starsObjs = SceneKit.Make(LevelPrefabs + "/Stars");
		ui.starsBackObjs = SceneKit.Make(LevelPrefabs + "/StarsBack");
		ui.star_Effects = SceneKit.Make(LevelPrefabs + "/StarEffects");
		ui.stars_SmallEffect = SceneKit.Make(LevelPrefabs + "/SmallStarEffects");
		ui.black_WinOrLose = SceneKit.Add<UISprite>(LevelPrefabs + "/Black");
		ui.curLevel = SceneKit.Add<UILabel>(LevelPrefabs + "/Level");
		SceneKit.Make(LevelPrefabs + "/Level/Boss").SetActive(false);
		ui.lastScore_Text = SceneKit.Add<UILabel>(LevelPrefabs + "/BestScore");
		ui.thisTimeScore = SceneKit.Add<UILabel>(LevelPrefabs + "/Score");
		SceneKit.Add<UISprite>(LevelPrefabs + "/Score/Sprite");

		string next = LevelPrefabs + "/NextLevel";
		ui.goStartGameTab = SceneKit.Panel(next);
		SceneKit.Make(next + "/Window/Board/Frame/Content");
		ui.myLevel = SceneKit.Add<UILabel>(LevelPrefabs + "/NextLevelNumber");
		ui.black_GoToNextGame = SceneKit.Add<UISprite>(LevelPrefabs + "/NextBlack");
		for (int k = 0; k < 3; k++)
			SceneKit.Add<UISprite>(LevelPrefabs + "/NextStars/" + k);
		ui.stars_GoNextGame = SceneKit.Make(LevelPrefabs + "/NextStars");
		ui.myLastScore = SceneKit.Add<UILabel>(LevelPrefabs + "/NextBestScore");
		string nextTasks = LevelUI + "/NextTasks";
		ui.task_GoNextGameObjs = SceneKit.Make(nextTasks);
		SceneKit.Make(nextTasks + "/BossLevelObjs").SetActive(false);
		// This finds the atlas only because LevelTasks, called earlier in xiao3, added a UIAtlas
		// at this path.
		UIAtlas atlas = SceneKit.Make(LevelUI + "/Atlas").GetComponent<UIAtlas>();
		for (int k = 0; k < 3; k++)
		{
			// myTaskObjs, myNextTaskSprite and myTaskTipsLabel are only filled, not created;
			// myTaskObjs needs a fourth slot for the find-target entry.
			ui.myTaskObjs[k] = SceneKit.Make(nextTasks + "/Task" + k);
			ui.myNextTaskSprite[k] = SceneKit.Add<UISprite>(nextTasks + "/Task" + k + "/Sprite");
			ui.myNextTaskSprite[k].atlas = atlas;
			ui.myTaskTipsLabel[k] = SceneKit.Add<UILabel>(nextTasks + "/Task" + k + "/Count");
			ui.myTaskObjs[k].SetActive(false);
		}
		ui.myTaskObjs[3] = SceneKit.Make(nextTasks + "/FindTarget");
		ui.myTaskObjs[3].SetActive(false);
		ui.nextScoreTaskLabel = SceneKit.Add<UILabel>(nextTasks + "/Score");
		ui.nextScoreTaskLabel.gameObject.SetActive(false);
		ui.task_GoNextGameObjs.SetActive(false);
		// The pre-level shop is built under the inactive holder, and only its transform is kept on
		// GameUICtrl.
		ui.purchseBeforePlayGame = PreLevelShop(LevelPrefabs + "/PurchseBeforeGame");

		string offer = LevelUI + "/Continue";
		ui.purchseBefor = SceneKit.Panel(offer);
		ui.addStepObjs = SceneKit.Make(offer + "/Moves");
		SceneKit.Add<UITexture>(offer + "/Moves/bushu");
		ui.addTimeObjs = SceneKit.Make(offer + "/Seconds");
		SceneKit.Add<UITexture>(offer + "/Seconds/shijian");
		ui.addStepOfBoomObjs = SceneKit.Make(offer + "/BombTurns");
		ui.addStepOrTimeDes = SceneKit.Add<UILabel>(offer + "/Add");
		ui.priceLabelOnMiaoBi = SceneKit.Add<UILabel>(offer + "/Price");
		ui.timeOrStepMoneyLabel = SceneKit.Add<UILabel>(offer + "/Pay");
		// The countdown's CutDownTheTime and its UILabel sit on the same object.
		SceneKit.Add<CutDownTheTime>(offer + "/Countdown").gameObject.AddComponent<UILabel>();
		ui.purchseBefor.SetActive(false);
		// The hand is made first so the free-continue guide can hold it, and it is hidden only
		// after being handed over.
		PlayUISpritAnimation hand = SceneKit.Add<PlayUISpritAnimation>(LevelUI + "/FreeContinue/Hand");
		SceneKit.Add<GuidetNoviceFreeContinue>(LevelUI + "/FreeContinue").puisa = hand;
		hand.gameObject.SetActive(false);
	}

	// The pre-level shop as PurchseBeforeGame walks it (copied into the next-level panel).
	static Transform PreLevelShop(string shop)
	{
		SceneKit.Add<PurchseBeforeGame>(shop);
		// Each of the four slots gets a button, a sprite and a label; only Step and Time also get
		// a Numbers label.
		foreach (string slot in new[] { "Step", "Time", "HengShuXiao", "WuXiao" })
		{
			SceneKit.Add<UIButton>(shop + "/ObjectsAll/" + slot);
			SceneKit.Add<UISprite>(shop + "/ObjectsAll/" + slot + "/Sprite");
			SceneKit.Add<UILabel>(shop + "/ObjectsAll/" + slot + "/Label");
		}
		SceneKit.Add<UILabel>(shop + "/ObjectsAll/Step/Numbers");
		SceneKit.Add<UILabel>(shop + "/ObjectsAll/Time/Numbers");
		// Three sure-tip sprites, three locks, three lock effects (hidden) and three background
		// textures.
		for (int k = 0; k < 3; k++)
		{
			SceneKit.Make(shop + "/ObjectsAll/SureTips/Sprite_" + k);
			SceneKit.Make(shop + "/ObjectsAll/Lock/Locks/Lock_" + k);
			SceneKit.Make(shop + "/ObjectsAll/Lock/Locks_effect/eff_suo_DaoJu_" + k).SetActive(false);
			SceneKit.Add<UITexture>(shop + "/ObjectsAll/BackGrounds/Texture_" + k);
		}
		return SceneKit.Make(shop).transform;
	}

	// Buying tools, energy and coin packs in the level, the tool shop and the not-enough-coins tip.
	static void LevelShopPanels(GameUICtrl ui)
	{
		string tools = LevelUI + "/BuyTools";
		ui.purchseToolsObjs = Window(tools);
		ui.black_ToolsPurchse = SceneKit.Add<UISprite>(tools + "/Black");
		ui.goodsOfTooolsPurchse = SceneKit.Add<UISprite>(tools + "/Sprite");
		ui.goodsOfToolsDescription = SceneKit.Add<UILabel>(tools + "/Description");
		ui.numsNeedToBuy = SceneKit.Add<UILabel>(tools + "/Count");
		ui.priceOfToos = SceneKit.Add<UILabel>(tools + "/Price");
		ui.myAllMoney_3 = SceneKit.Add<UILabel>(tools + "/Coins");
		// The count's + and - buttons, held down.
		SceneKit.Add<OnPressDoSomeThingAlways>(tools + "/More").isAdd = true;
		SceneKit.Add<OnPressDoSomeThingAlways>(tools + "/Fewer");
		ui.purchseToolsObjs.SetActive(false);

		string energy = LevelUI + "/Energy";
		ui.enegryObjs = Window(energy);
		ui.black_Enegry = SceneKit.Add<UISprite>(energy + "/Black");
		ui.enegryNums_0 = SceneKit.Add<UILabel>(energy + "/Energy");
		ui.enegryNums_1 = SceneKit.Add<UILabel>(energy + "/PackAdd");
		ui.enegryPrice_0 = SceneKit.Add<UILabel>(energy + "/PackPrice");
		ui.enegryPrice_1 = SceneKit.Add<UILabel>(energy + "/InfinitePrice");
		ui.enegryLabel_Description = SceneKit.Add<UILabel>(energy + "/Description");
		ui.mylabelChild = SceneKit.Add<UILabel>(energy + "/Description/Next");
		// As on the map: the names sit where their texts (55 the pack, 56 infinite) say.
		ui.nameEnegryForEver = SceneKit.Add<UILabel>(energy + "/PackName");
		ui.nameEnegryLimit = SceneKit.Add<UILabel>(energy + "/InfiniteName");
		ui.enegryObjs.SetActive(false);

		string got = LevelUI + "/Got";
		ui.getObjs = SceneKit.Panel(got);
		ui.myGetRewards = SceneKit.Add<UISprite>(got + "/Sprite");
		ui.labelSuccse = SceneKit.Add<UILabel>(got + "/Got");
		ui.enegryFive = SceneKit.Make(got + "/EnergyPack");
		ui.enegryEnough = SceneKit.Make(got + "/InfiniteEnergy");
		ui.enegryFive.SetActive(false);
		ui.enegryEnough.SetActive(false);
		ui.getObjs.SetActive(false);

		string cash = LevelPrefabs + "/CoinPacks";
		ui.cashObjs = SceneKit.Panel(cash);
		SceneKit.Make(cash + "/Window/Board/Frame/Lists/Holder");
		SceneKit.Make(cash + "/Window/Board/Frame/Title");
		SceneKit.Make(cash + "/Window/Board/Frame/BlackHolder");
		// The coin list's grid lives under the inactive holder, beside the coin panel's list items
		// and black cover.
		ui.itemsListCashGrid = ShopList(LevelPrefabs + "/CoinGrid", "FirstCashTips");
		ui.cashListItems = SceneKit.Make(LevelPrefabs + "/CoinListItems").transform;
		ui.black_Cash = SceneKit.Add<UISprite>(LevelPrefabs + "/CoinBlack");

		string shop = LevelUI + "/Shop";
		ui.shopAllObjs = SceneKit.Panel(shop);
		ui.shopObjs = SceneKit.Panel(shop + "/Tools");
		// Both shop tabs start hidden with the whole shop, which is switched off only after its
		// tabs and active sprites are wired.
		ui.itemsListShopGrid = ShopList(shop + "/Tools/Grid", "Had");
		ui.boxObjs = SceneKit.Panel(shop + "/Boxes");
		ui.itemsListBoxGrid = ShopList(shop + "/Boxes/Grid", null);
		ui.shopToggle = SceneKit.Add<UIToggle>(shop + "/ToolsTab");
		ui.boxToggle = SceneKit.Add<UIToggle>(shop + "/BoxesTab");
		ui.shopToggle.activeSprite = SceneKit.Add<UISprite>(shop + "/ToolsTab/Active");
		ui.boxToggle.activeSprite = SceneKit.Add<UISprite>(shop + "/BoxesTab/Active");
		ui.shopAllObjs.SetActive(false);

		ui.notEnoughMoneyObjs = SceneKit.Panel(LevelUI + "/NotEnoughCoins");
		ui.black_TipsNotEnoughMoney = SceneKit.Add<UISprite>(LevelUI + "/NotEnoughCoins/Black");
		ui.notEnoughMoneyObjs.SetActive(false);
		ui.showTipsLabel = SceneKit.Add<UILabel>(LevelUI + "/Tips");
		ui.showTipsLabel.gameObject.SetActive(false);
	}

	// The in-level tutorial: its text box, the hand on the board and on the interface, the dark
	// background and the pictures.
	static void LevelGuide()
	{
		string guide = LevelUI + "/Guide";
		GuidetNovice novice = SceneKit.Add<GuidetNovice>(guide);
		// Three slot transforms are made for the tutorial, named Slot0 to Slot2.
		novice.guidet_parent_top_c_b = new Transform[3];
		for (int k = 0; k < 3; k++)
			novice.guidet_parent_top_c_b[k] = SceneKit.Make(guide + "/Slot" + k).transform;
		novice.g_guiadet = SceneKit.Panel(guide + "/Box");
		novice.label_guidet = SceneKit.Add<UILabel>(guide + "/Box/Text");
		novice.label_clickAny = SceneKit.Add<UILabel>(guide + "/Box/ClickAny");
		novice.skipButton = SceneKit.Make(guide + "/Box/Skip");
		novice.bg = SceneKit.Add<UITexture>(guide + "/Box/Bg").gameObject;
		novice.bg_2 = SceneKit.Make(guide + "/Box/Bg2");
		novice.tex_shows = new UITexture[3];
		for (int k = 0; k < 3; k++)
			novice.tex_shows[k] = SceneKit.Add<UITexture>(guide + "/Box/Picture" + k);
		// Fourteen tutorial pictures, "Textures/lead_0" to "Textures/lead_13"; the loop bound is
		// the array's length, so resizing the array changes how many are loaded.
		novice.tex_lead = new Texture[14];
		for (int k = 0; k < novice.tex_lead.Length; k++)
			novice.tex_lead[k] = Resources.Load("Textures/lead_" + k, typeof(Texture)) as Texture;
		novice.hand_textures = new Texture[2];
		for (int k = 0; k < 2; k++)
			novice.hand_textures[k] = Resources.Load("Textures/hand_" + k, typeof(Texture)) as Texture;
		novice.ui_hand = SceneKit.Add<SpriteRenderer>(guide + "/UiHandPivot/Hand").transform;
		// The board hand's path is outside UI Root, unlike the interface hand under the guide.
		novice.scene_hand = SceneKit.Add<SpriteRenderer>("HandPivot/Hand").transform;
		novice.topRightPanle = SceneKit.Make(LevelUI + "/TopRight").transform;
		novice.topLeftPanle = SceneKit.Make(LevelUI + "/TopLeft").transform;
		GuidetNoviceBlack black = SceneKit.Add<GuidetNoviceBlack>(guide + "/Black");
		// The dark background is split into four textures, Plane0 to Plane3.
		black.uiTexs = new UITexture[4];
		for (int k = 0; k < black.uiTexs.Length; k++)
			black.uiTexs[k] = SceneKit.Add<UITexture>(guide + "/Black/Plane" + k);
		novice.guidetN_Black = black;
		novice.blackBG = SceneKit.Make(guide + "/BlackBG");
		// The text box, the dark background and both hands start hidden; the hands are reached
		// through the game objects of their transforms.
		foreach (GameObject hidden in new[] { novice.g_guiadet, novice.blackBG, novice.ui_hand.gameObject, novice.scene_hand.gameObject })
			hidden.SetActive(false);
	}
}
