/*
 * Builds the level map scene when the host invokes LevelSelectMap by name after
 * SceneKit.BeginScene: a UI Root with its camera and the GlobelUICtrl object, a map camera, then
 * one helper per group of objects. Each helper creates objects by path through SceneKit and stores
 * them in fields of GlobelUICtrl or of the script that owns the group. Because SceneKit.Make
 * returns the existing object when a path is already built, helpers that name the same path share
 * one object. Panels are registered with SceneKit.Panel so `show` can list them, and most are
 * deactivated only after their children are built. MapGuide reads what LevelRing, TopAndButtons
 * and ShopPanels left behind, so it must run after them.
 */
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Shared prefix for everything under the UI camera; SceneKit.Make resolves it to the same UI
	/// Root and Camera objects each time instead of making new ones.
	/// </summary>
	const string UI = "UI Root/Camera";

	// Scene 1: the level map: its camera over two areas of the big map and the ring of 15 levels,
	// GlobelUICtrl with ConnectServer beside it, its panels (start, energy, shop, coin packs, daily
	// reward, star reward), the tutorial, the gift packages, the code and seven-day task panels.
	// What is not built here is a placeholder of the engine.
	public static void LevelSelectMap()
	{
		// Made first so the later SceneKit.Make("UI Root") finds this root by name and
		// GetComponent returns this UIRoot.
		SceneKit.Add<UIRoot>("UI Root");
		Camera uiCamera = SceneKit.Add<Camera>(UI);
		uiCamera.orthographicSize = 1f;
		GameObject ctrlObject = SceneKit.Make(UI + "/GlobelUICtrl");
		GlobelUICtrl ctrl = ctrlObject.AddComponent<GlobelUICtrl>();
		// The host's frame loop scans live objects for ConnectServer and, while any reports
		// CONNECTING, sleeps up to 500 times 10 ms per frame, so game time waits for the server's
		// answers.
		ctrlObject.AddComponent<ConnectServer>();
		ctrl.myRoot = SceneKit.Make("UI Root").GetComponent<UIRoot>();
		ctrl.mUiCamera = uiCamera;

		// The map camera, following the hero marker.
		GameObject mapCamera = SceneKit.Make("MapCamera");
		// Show and CellPoint project through Camera.main, which Unity takes from the MainCamera
		// tag; the UI camera stays untagged, so the map camera is the one used.
		mapCamera.tag = "MainCamera";
		mapCamera.transform.position = new Vector3(0, 0, -10);
		ctrl.mCamera = mapCamera.AddComponent<Camera>();
		ctrl.mCamera.orthographicSize = 480f;
		CameraCtrl cameraCtrl = mapCamera.AddComponent<CameraCtrl>();
		// The first Map path made: it creates the Map root with Hero under it, and every later
		// Map/... path reuses that root.
		cameraCtrl.targetFollow = SceneKit.Make("Map/Hero").transform;

		MapAreas(ctrl);
		LevelRing(ctrl);
		TopAndButtons(ctrl);
		StartPanel(ctrl);
		EnergyPanel(ctrl);
		ShopPanels(ctrl);
		RewardPanels(ctrl);
		// Must follow LevelRing, TopAndButtons and ShopPanels: it reads ctrl.levelButtonPar and
		// ctrl.shopButtonObjs and resolves the shop's Tools and Grid objects by path.
		MapGuide(ctrl);
		// true adds the first-charge and lucky packages, which other scenes leave out.
		AddPackages(UI + "/SendPackage", true);
		ServerPanels();

		AddInputESC(UI + "/InputESC");
		AddStartLoading("UI Root");
	}

	// Two areas of the big map (the second locked), their locks and the step between them.
	static void MapAreas(GlobelUICtrl ctrl)
	{
		// Both arrays are indexed by area number k, so bigLevelMap[k] and levelLock[k] belong to
		// Map/Areas/k and its Lock child.
		ctrl.bigLevelMap = new UIButton[2];
		ctrl.levelLock = new GameObject[2];
		for (int k = 0; k < 2; k++)
		{
			GameObject area = SceneKit.Make("Map/Areas/" + k);
			// Area 0 sits at the origin and area 1 at y = 600.
			area.transform.position = new Vector3(0, 600 * k, 0);
			BoxCollider box = area.AddComponent<BoxCollider>();
			box.size = new Vector3(200, 200, 1);
			// With the collider off, `click` refuses any script on this object and `show` lists no
			// touch point for it, so neither area takes a press until the game turns the collider
			// on.
			box.enabled = false;
			ctrl.bigLevelMap[k] = area.AddComponent<UIButton>();
			SetTheBigLevelMap choose = area.AddComponent<SetTheBigLevelMap>();
			// Pressing the button runs chooseThisMap and then showMyOwnCircleLevel in that order.
			// Because the host routes a no-argument click on either handler through this button,
			// even `click GlobelUICtrl.showMyOwnCircleLevel` reports that the area does not take
			// the press while both colliders are off.
			ctrl.bigLevelMap[k].onClick.Add(new EventDelegate(choose, "chooseThisMap"));
			ctrl.bigLevelMap[k].onClick.Add(new EventDelegate(ctrl, "showMyOwnCircleLevel"));
			ctrl.levelLock[k] = SceneKit.Make("Map/Areas/" + k + "/Lock");
		}
		ctrl.levelBack_CatStepOfMap = SceneKit.Make("Map/CatSteps").transform;
		SceneKit.Add<UITexture>("Map/CatSteps/0");
	}

	// The ring: one GoToLevel button that GlobelUICtrl copies to 15 (named 0..14), and the boss.
	static void LevelRing(GlobelUICtrl ctrl)
	{
		// Registered as a panel so `show` names the ring while it is active; it is switched off
		// once its template is built.
		GameObject ring = SceneKit.Panel("Map/LevelRing");
		ctrl.levelButtonPar = ring.transform;
		string path = "Map/LevelRing/0";
		GoToLevel level = SceneKit.Add<GoToLevel>(path);
		level.gameObject.AddComponent<UIButton>();
		// Map lies outside UI Root, so `show` prints this collider's screen point as a touch
		// target whenever the button is active and on screen.
		level.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		level.mylevel = SceneKit.Add<UILabel>(path + "/Level");
		level.myLock = SceneKit.Make(path + "/Lock");
		for (int k = 0; k < 3; k++)
		{
			// Writes into myStars and myStarsBack without allocating them, so GoToLevel must
			// already hold arrays of at least three entries.
			level.myStars[k] = SceneKit.Add<UISprite>(path + "/Star" + k);
			level.myStarsBack[k] = SceneKit.Add<UISprite>(path + "/StarBack" + k);
		}
		level.qiPaoAni = SceneKit.Add<eff_qipao>(path + "/Bubble").gameObject;
		// Deactivating the ring makes the template inactive in the hierarchy; `click GoToLevel...`
		// still finds it but prefers any active copy.
		ring.SetActive(false);

		ctrl.smallLevel = SceneKit.Add<UIButton>("Map/RingCenter");
		ctrl.bossButton = SceneKit.Add<UIButton>("Map/BossLevel");
		ctrl.bossButton.gameObject.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		ctrl.myBossLock = SceneKit.Make("Map/BossLevel/Lock");
		ctrl.lockAnimation = SceneKit.Make("Map/BossLevel/LockAnimation");
		// Hiding the boss button also hides its Lock and LockAnimation children; LockAnimation's
		// own flag is off too, so showing the boss leaves it hidden until the game turns it on.
		ctrl.lockAnimation.SetActive(false);
		ctrl.bossButton.gameObject.SetActive(false);
	}

	// Coins, energy and stars on top; the buttons along the bottom (the ones that pulse carry an
	// Animation); the music and sound toggles.
	static void TopAndButtons(GlobelUICtrl ctrl)
	{
		ctrl.myAllMoney = SceneKit.Add<UILabel>(UI + "/Top/Coins");
		ctrl.myAllEnegry = SceneKit.Add<UILabel>(UI + "/Top/Energy");
		ctrl.myAllStar = SceneKit.Add<UILabel>(UI + "/Top/Stars");
		ctrl.enegryZTime = SceneKit.Add<UILabel>(UI + "/Top/EnergyTime");
		ctrl.enegryAdd = SceneKit.Add<UILabel>(UI + "/Top/EnergyTimeAdd");
		// Resolves to the Top object the labels above were built under, not a new one.
		ctrl.topLists = SceneKit.Make(UI + "/Top");

		// The order fixes the indices: entry 1 is Shop, which shopButtonObjs and the shop tutorial
		// rely on.
		string[] names = { "EveryDay", "Shop", "StarsReward", "SevenTask" };
		ctrl.buttonsObjs = new Transform[names.Length];
		ctrl.myButtonAllOfUI = new UIButton[names.Length];
		ctrl.animationClipsOfButton = new Transform[names.Length];
		for (int k = 0; k < names.Length; k++)
		{
			GameObject button = SceneKit.Make(UI + "/Buttons/" + names[k]);
			button.AddComponent<BoxCollider>();
			button.AddComponent<Animation>();
			ctrl.myButtonAllOfUI[k] = button.AddComponent<UIButton>();
			ctrl.buttonsObjs[k] = button.transform;
			// animationClipsOfButton points at the same transforms as buttonsObjs, each carrying
			// the Animation added above.
			ctrl.animationClipsOfButton[k] = button.transform;
		}
		ctrl.shopButtonObjs = ctrl.buttonsObjs[1].gameObject;
		ctrl.numsCanGetStarsReard = SceneKit.Add<UILabel>(UI + "/Buttons/StarsReward/Count");
		SceneKit.Make(UI + "/Buttons/StarsReward/Count/Mark");
		// Holds the whole Buttons parent, so hiding it hides all four buttons and the Code button
		// that ServerPanels adds under Buttons later.
		ctrl.buttonObjsNeedHide = new GameObject[] { SceneKit.Make(UI + "/Buttons") };
		ctrl.myMusic = SoundToggle(UI + "/Settings/Music", ctrl, "changTheMusic");
		ctrl.mySound = SoundToggle(UI + "/Settings/Sound", ctrl, "changTheSound");
	}

	// A panel opened with GlobeData_UI.callMyTabelOnTheOrigin, which scales its first grandchild.
	static GameObject Window(string path)
	{
		GameObject panel = SceneKit.Panel(path);
		// Window is made before the caller adds anything else, so it is the panel's first child
		// and Board its first grandchild.
		SceneKit.Make(path + "/Window/Board");
		return panel;
	}

	// The start panel of a level: its number, best score, tasks and stars, and the pre-level shop.
	static void StartPanel(GlobelUICtrl ctrl)
	{
		string tab = UI + "/StartGame";
		// The start panel is built while active and switched off only after its last child, at the
		// end of this method.
		ctrl.goStartGameTab = Window(tab);
		ctrl.myLevel = SceneKit.Add<UILabel>(tab + "/Level");
		ctrl.myMaxScore = SceneKit.Add<UILabel>(tab + "/BestScore");
		ctrl.scoreTaskLabel = SceneKit.Add<UILabel>(tab + "/ScoreTask");
		// One atlas shared by the three task sprites.
		UIAtlas atlas = SceneKit.Add<UIAtlas>(tab + "/Atlas");
		for (int k = 0; k < 3; k++)
		{
			// Slots 0 to 2 are the task rows and slot 3 the find-target marker, so myTaskObjs
			// needs at least four entries and the other arrays three.
			ctrl.myTaskObjs[k] = SceneKit.Make(tab + "/Task" + k);
			ctrl.myTaskSprite[k] = SceneKit.Add<UISprite>(tab + "/Task" + k + "/Sprite");
			ctrl.myTaskSprite[k].atlas = atlas;
			ctrl.myTaskTipsLabel[k] = SceneKit.Add<UILabel>(tab + "/Task" + k + "/Task" + k);
			ctrl.myStarsSprite[k] = SceneKit.Add<UISprite>(tab + "/Star" + k);
			ctrl.myStarsBackSprite[k] = SceneKit.Add<UISprite>(tab + "/StarBack" + k);
		}
		ctrl.myTaskObjs[3] = SceneKit.Make(tab + "/FindTarget");
		ctrl.bosObjs = SceneKit.Make(tab + "/Boss");
		ctrl.goGameenegry = SceneKit.Add<UISprite>(tab + "/EnergyGoing");
		ctrl.black_GoToName = SceneKit.Add<UISprite>(tab + "/Black");

		string shop = tab + "/PurchseBeforeGame";
		SceneKit.Add<PurchseBeforeGame>(shop);
		// Each slot gets a button, sprite and label; only Step and Time also get a Numbers label
		// below.
		string[] slots = { "Step", "Time", "HengShuXiao", "WuXiao" };
		foreach (string slot in slots)
		{
			SceneKit.Add<UIButton>(shop + "/ObjectsAll/" + slot);
			SceneKit.Add<UISprite>(shop + "/ObjectsAll/" + slot + "/Sprite");
			SceneKit.Add<UILabel>(shop + "/ObjectsAll/" + slot + "/Label");
		}
		SceneKit.Add<UILabel>(shop + "/ObjectsAll/Step/Numbers");
		SceneKit.Add<UILabel>(shop + "/ObjectsAll/Time/Numbers");
		for (int k = 0; k < 3; k++)
		{
			SceneKit.Make(shop + "/ObjectsAll/SureTips/Sprite_" + k);
			SceneKit.Make(shop + "/ObjectsAll/Lock/Locks/Lock_" + k);
			// The lock effects start hidden while the locks themselves stay visible.
			SceneKit.Make(shop + "/ObjectsAll/Lock/Locks_effect/eff_suo_DaoJu_" + k).SetActive(false);
			SceneKit.Add<UITexture>(shop + "/ObjectsAll/BackGrounds/Texture_" + k);
		}
		ctrl.goStartGameTab.SetActive(false);
	}

	// Buying energy: the pack and the 30 days of infinite energy.
	static void EnergyPanel(GlobelUICtrl ctrl)
	{
		string panel = UI + "/Energy";
		ctrl.enegryObjs = Window(panel);
		ctrl.myAllEnegry_2 = SceneKit.Add<UILabel>(panel + "/Energy");
		ctrl.enegryDescription = SceneKit.Add<UILabel>(panel + "/Description");
		ctrl.mylabelChild = SceneKit.Add<UILabel>(panel + "/Description/Next");
		ctrl.enegryPrice_0 = SceneKit.Add<UILabel>(panel + "/PackAdd");
		ctrl.enegryPrice_1 = SceneKit.Add<UILabel>(panel + "/PackPrice");
		ctrl.enegryPrice_Enough = SceneKit.Add<UILabel>(panel + "/InfinitePrice");
		ctrl.nameEnegryLimit = SceneKit.Add<UILabel>(panel + "/InfiniteName");
		ctrl.nameEnegryForEver = SceneKit.Add<UILabel>(panel + "/PackName");
		// Two Infinite objects exist: this one inside the energy panel and, below, one under Top.
		ctrl.enoughEnegryObjsInPurch = SceneKit.Make(panel + "/Infinite");
		ctrl.black_Enegry = SceneKit.Add<UISprite>(panel + "/Black");
		ctrl.enegryObjs.SetActive(false);
		ctrl.enoughEnegryObjs = SceneKit.Make(UI + "/Top/Infinite");

		string got = UI + "/Got";
		ctrl.getObjs = SceneKit.Panel(got);
		ctrl.myGetRewards = SceneKit.Add<UISprite>(got + "/Sprite");
		ctrl.labelSuccse = SceneKit.Add<UILabel>(got + "/Got");
		ctrl.enegryFive = SceneKit.Make(got + "/EnergyPack");
		ctrl.enegryEnough = SceneKit.Make(got + "/InfiniteEnergy");
		// Both markers and the Got panel start hidden.
		ctrl.enegryFive.SetActive(false);
		ctrl.enegryEnough.SetActive(false);
		ctrl.getObjs.SetActive(false);
	}

	// The shop (tools and boxes), the coin packs and the not-enough-coins tip. Each list holds one
	// row that GlobelUICtrl copies to the rows of its table; a row's first child is its buy button.
	static void ShopPanels(GlobelUICtrl ctrl)
	{
		string shop = UI + "/Shop";
		// A plain panel rather than Window, so no Window/Board grandchild is made. Tools and Boxes
		// are panels nested in it, which `show` lists only while the shop is also active.
		ctrl.shopAllObjs = SceneKit.Panel(shop);
		ctrl.myAllMoney_2 = SceneKit.Add<UILabel>(shop + "/Coins");
		ctrl.shopSlectSprite = SceneKit.Make(shop + "/ToolsTab");
		ctrl.boxSlectSprite = SceneKit.Make(shop + "/BoxesTab");
		ctrl.whiteTipOfButton = SceneKit.Make(shop + "/TabMark").transform;
		ctrl.shopObjs = SceneKit.Panel(shop + "/Tools");
		ctrl.itemsListShopGrid = ShopList(shop + "/Tools/Grid", "Had");
		ctrl.boxObjs = SceneKit.Panel(shop + "/Boxes");
		ctrl.itemsListBoxGrid = ShopList(shop + "/Boxes/Grid", null);
		ctrl.shopAllObjs.SetActive(false);

		string cash = UI + "/CoinPacks";
		ctrl.cashObjs = Window(cash);
		ctrl.itemsListCashGrid = ShopList(cash + "/Grid", "FirstCashTips");
		ctrl.black_Cash = SceneKit.Add<UISprite>(cash + "/Black");
		ctrl.cashObjs.SetActive(false);

		ctrl.notEnoughMoneyObjs = SceneKit.Panel(UI + "/NotEnoughCoins");
		ctrl.black_TipsNotEnoughMoney = SceneKit.Add<UISprite>(UI + "/NotEnoughCoins/Black");
		ctrl.notEnoughMoneyObjs.SetActive(false);
	}

	// A list with its one row: buy button first, then icon, count, price, text and the extra widget.
	static Transform ShopList(string grid, string extra)
	{
		// The UITable sits on the Grid object itself; row 0 is built under it as the template.
		Transform list = SceneKit.Add<UITable>(grid).transform;
		string row = grid + "/0";
		SceneKit.Add<SetTheShopDataInItems>(row);
		SceneKit.Add<UIButton>(row + "/Buy").gameObject.AddComponent<BoxCollider>();
		SceneKit.Add<UISprite>(row + "/Sprite");
		SceneKit.Add<UILabel>(row + "/Numbers");
		SceneKit.Add<UILabel>(row + "/Price");
		SceneKit.Add<UILabel>(row + "/Description");
		// "Had" adds a label; any other non-null name adds an inactive object; null adds nothing.
		if (extra == "Had")
			SceneKit.Add<UILabel>(row + "/Had");
		else if (extra != null)
			SceneKit.Make(row + "/" + extra).SetActive(false);
		return list;
	}

	// The daily reward (one slot that GlobelUICtrl copies to 30), the star reward, the first-charge
	// tip and the new player's gift.
	static void RewardPanels(GlobelUICtrl ctrl)
	{
		string everyDay = UI + "/EveryDay";
		ctrl.everyDayObjs = Window(everyDay);
		ctrl.myGrid = SceneKit.Make(everyDay + "/Grid").transform;
		string slot = everyDay + "/Grid/0";
		RewardInEveryDayCtrl reward = SceneKit.Add<RewardInEveryDayCtrl>(slot);
		reward.myArrow = SceneKit.Add<UISprite>(slot + "/Arrow");
		reward.mySprite = SceneKit.Add<UISprite>(slot + "/Button");
		// myButton is added to the same object as mySprite, the slot's Button child.
		reward.myButton = reward.mySprite.gameObject.AddComponent<UIButton>();
		reward.myLine = SceneKit.Add<UITexture>(slot + "/Line");
		// One UILabel serves both the slot template and GlobelUICtrl; it sits beside the grid, not
		// inside the slot.
		reward.failLabe = ctrl.failLabe = SceneKit.Add<UILabel>(everyDay + "/Fail");
		// Got and RewardTips are panels nested in the daily reward window and hang off the slot's
		// script rather than the controller; both start hidden.
		reward.getMyRewardObjs = SceneKit.Panel(everyDay + "/Got");
		reward.rewardDescription = SceneKit.Add<UILabel>(everyDay + "/Got/Reward");
		reward.rewardGetDescription_2 = SceneKit.Add<UILabel>(everyDay + "/Got/Coins");
		reward.getMyRewardObjs.SetActive(false);
		reward.tips_Reward_Objs = SceneKit.Panel(everyDay + "/RewardTips");
		reward.tips_Reward_Label_1 = SceneKit.Add<UILabel>(everyDay + "/RewardTips/Reward");
		reward.tips_Reward_Label_2 = SceneKit.Add<UILabel>(everyDay + "/RewardTips/Coins");
		reward.tips_Reward_Objs.SetActive(false);
		ctrl.nameOfLabelEveryDayDescription = SceneKit.Add<UILabel>(everyDay + "/DaysLeft");
		ctrl.black_EveryDay = SceneKit.Add<UISprite>(everyDay + "/Black");
		ctrl.everyDayObjs.SetActive(false);

		string stars = UI + "/StarsReward";
		ctrl.getStarsRewardObjs = Window(stars);
		ctrl.myStarsReward = SceneKit.Add<UISprite>(stars + "/Reward");
		ctrl.starsRewardDescription = SceneKit.Add<UILabel>(stars + "/StarsNeeded");
		ctrl.numbersStarsRewardAdd = SceneKit.Add<UILabel>(stars + "/RewardAdd");
		ctrl.nameStarsGet = SceneKit.Add<UILabel>(stars + "/Title");
		ctrl.nameStarsGetDes = SceneKit.Add<UILabel>(stars + "/Text");
		// A UIButton with no collider, so `click` never refuses it for a disabled one.
		ctrl.getStarsRewardButton = SceneKit.Add<UIButton>(stars + "/Get");
		ctrl.nameOfGetRewardButton = SceneKit.Add<UILabel>(stars + "/Get/Label");
		ctrl.starsRewardTips = SceneKit.Add<UILabel>(stars + "/Tips");
		ctrl.black_StarsReward = SceneKit.Add<UISprite>(stars + "/Black");
		ctrl.getStarsRewardObjs.SetActive(false);

		// FirstCash is a Window with nothing more in it; NewPlayerGift is a plain panel; both
		// start hidden.
		ctrl.firstCashTips = Window(UI + "/FirstCash");
		ctrl.firstCashTips.SetActive(false);
		ctrl.newPlayerGiftObj = SceneKit.Panel(UI + "/NewPlayerGift");
		ctrl.newPlayerGiftObj.SetActive(false);
	}

	// The map tutorial: the hands, the tip and the dimming bands.
	static void MapGuide(GlobelUICtrl ctrl)
	{
		string guide = UI + "/Guide";
		GuidetNoviceMap map = SceneKit.Add<GuidetNoviceMap>(guide);
		// The hands and tip are panels so `show` reports them while they are active; all start
		// hidden below.
		map.handG = SceneKit.Panel(guide + "/Hand");
		map.handG_Scene = SceneKit.Panel("Map/SceneHand");
		map.guidetG = SceneKit.Panel(guide + "/GuideTip");
		map.showLabel = SceneKit.Add<UILabel>(guide + "/GuideTip/Text");
		map.labelAny = SceneKit.Add<UILabel>(guide + "/TapAnywhere");
		map.transparentCollider = SceneKit.Make(guide + "/Cover");
		map.gnb = SceneKit.Add<GuidetNoviceBlack>(guide + "/Black");
		// Four dimming textures, named 0 to 3 under Black.
		map.gnb.uiTexs = new UITexture[4];
		for (int k = 0; k < 4; k++)
			map.gnb.uiTexs[k] = SceneKit.Add<UITexture>(guide + "/Black/" + k);
		// Resolves to the Tools panel ShopPanels built, so the scroll view lands on that existing
		// object.
		map.uisView = SceneKit.Make(UI + "/Shop/Tools").AddComponent<UIScrollView>();
		// Step 0 of the shop tutorial points at the shop button, the later steps into the shop.
		map.guidetGParents = new Transform[] { SceneKit.Make(UI + "/Shop/Tools").transform, SceneKit.Make(UI + "/Buttons").transform };
		// Index 0 is the Shop button from TopAndButtons, index 1 the tools grid from ShopPanels.
		map.shopGuidetParents = new Transform[] { ctrl.shopButtonObjs.transform, SceneKit.Make(UI + "/Shop/Tools/Grid").transform };
		// At this point the ring holds only the template from LevelRing, so levelOne is that
		// object, not one of the copies.
		map.levelOne = ctrl.levelButtonPar.GetChild(0);
		// Close under Shop is first made here.
		map.topRight = SceneKit.Make(UI + "/Shop/Close").transform;
		foreach (GameObject hidden in new[] { map.handG, map.handG_Scene, map.guidetG, map.labelAny.gameObject, map.transparentCollider, map.gnb.gameObject })
			hidden.SetActive(false);
	}

	// The gift packages and their confirmations by text message (the first-charge and lucky
	// packages on the map only). Each package panel has its text (the scene's wording,
	// "领取礼包") and its OK button's label, which PackageLabel puts in the operator's words and
	// ShowPackageContext may clear.
	static void AddPackages(string packages, bool onMap)
	{
		// With onMap false, firstGameObj and backGameObj stay unassigned here, and the loop below
		// skips them.
		SendPackage send = SceneKit.Add<SendPackage>(packages);
		if (onMap)
		{
			send.firstGameObj = SceneKit.Panel(packages + "/FirstCharge");
			send.backGameObj = SceneKit.Panel(packages + "/Lucky");
		}
		send.receiveToolsObj = SceneKit.Panel(packages + "/NewbieTools");
		send.tuhaoObj = SceneKit.Panel(packages + "/Tuhao");
		send.energyObj = SceneKit.Panel(packages + "/LevelRush");
		// The NewbieTools panel object also carries NewPlayerPackage, with three tool transforms
		// under it.
		NewPlayerPackage newbie = SceneKit.Add<NewPlayerPackage>(packages + "/NewbieTools");
		newbie.packeages = new Transform[3];
		for (int k = 0; k < 3; k++)
			newbie.packeages[k] = SceneKit.Make(packages + "/NewbieTools/Tool" + k).transform;
		send.newPP = newbie;
		// Tools and coins each get their own confirm from BuyConfirm.
		send.nbt = BuyConfirm(packages + "/BuyTools");
		send.nbtM = BuyConfirm(packages + "/BuyCoins");
		foreach (GameObject panel in new[] { send.firstGameObj, send.backGameObj, send.receiveToolsObj, send.tuhaoObj, send.energyObj })
		{
			if (panel == null)
				continue;
			// panel.name is the last path segment, so this path leads back to the same panel
			// object and the labels are built inside it.
			string path = packages + "/" + panel.name;
			PackageLabel words = SceneKit.Add<PackageLabel>(path);
			words.connextLabel = SceneKit.Add<UILabel>(path + "/Words");
			words.connextLabel.text = "领取礼包";
			words.buttonLabel = SceneKit.Add<UILabel>(path + "/OK/Label");
			// ShowPackageContext goes on the Words label's object and is pointed at that same
			// label.
			words.connextLabel.gameObject.AddComponent<ShowPackageContext>().label = words.connextLabel;
			// Each package is hidden only after its labels are made.
			panel.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the confirm for a purchase: a NewBuyTools at path whose Confirm panel holds count and
	/// text labels and starts hidden.
	/// </summary>
	static NewBuyTools BuyConfirm(string path)
	{
		NewBuyTools buy = SceneKit.Add<NewBuyTools>(path);
		buy.toolsBuyGobj = SceneKit.Panel(path + "/Confirm");
		buy.toolsLabel = SceneKit.Add<UILabel>(path + "/Confirm/Count");
		buy.conntextLable = SceneKit.Add<UILabel>(path + "/Confirm/Text");
		buy.toolsBuyGobj.SetActive(false);
		return buy;
	}

	// The server's parts: announcements, switches and the update prompt, the gift code, the
	// seven-day tasks.
	static void ServerPanels()
	{
		string announcement = UI + "/Announcement";
		Announcement notice = SceneKit.Add<Announcement>(announcement);
		notice.AnnG = SceneKit.Panel(announcement + "/Board");
		// banzi is made before Text so the text label is built under it.
		SceneKit.Make(announcement + "/Board/banzi");
		notice.contextLabel = SceneKit.Add<UILabel>(announcement + "/Board/banzi/Text");
		// This collider lies under UI Root, so `show` does not list it as a touch point.
		notice.contextLabel.gameObject.AddComponent<BoxCollider>();
		notice.contextLabel.gameObject.AddComponent<UIDragScrollView>();
		notice.AnnG.SetActive(false);

		string check = UI + "/CheckIsOpenThing";
		CheckIsOpenThing open = SceneKit.Add<CheckIsOpenThing>(check);
		// Placed under Buttons, so hiding buttonObjsNeedHide hides it too; it has no collider, so
		// `click` is not refused for one.
		open.code = SceneKit.Add<UIButton>(UI + "/Buttons/Code").gameObject;
		open.upDateG = SceneKit.Panel(check + "/Update");
		open.showLabel = SceneKit.Add<UILabel>(check + "/Update/Text");
		open.upDateG.SetActive(false);

		string code = UI + "/RewardCode";
		RewardCode rewardCode = SceneKit.Add<RewardCode>(code);
		rewardCode.codeObjs = SceneKit.Panel(code + "/CodePanel");
		// `type` writes into the first active UILabel whose object name contains Input, which this
		// label's object does once the code panel is active.
		rewardCode.inputLabel = SceneKit.Add<UILabel>(code + "/CodePanel/Input");
		rewardCode.tipsLabel = SceneKit.Add<UILabel>(code + "/CodePanel/Tips");
		rewardCode.codeObjs.SetActive(false);

		string task = UI + "/SevenTask";
		SevenTask sevenTask = SceneKit.Add<SevenTask>(task);
		sevenTask.taskObjs = SceneKit.Panel(task + "/TaskPanel");
		sevenTask.tipsLabel = SceneKit.Add<UILabel>(task + "/TaskPanel/Tips");
		// The loop follows SevenTask's own dayLabels length; objects are named from Day1 upward.
		for (int k = 0; k < sevenTask.dayLabels.Length; k++)
			sevenTask.dayLabels[k] = SceneKit.Add<UILabel>(task + "/TaskPanel/Day" + (k + 1));
		sevenTask.taskObjs.SetActive(false);
	}
}
