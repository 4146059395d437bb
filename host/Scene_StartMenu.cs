using UnityEngine;

static partial class Scenes
{
	// Scene 0: the start menu, and the object kept across scenes (music, energy countdown, the
	// Java side's callbacks).
	public static void StartMenu()
	{
		GameObject keep = SceneKit.Make("DontDestroyObj");
		keep.AddComponent<AudioSource>().clip = Resources.Load("Music/startMenu") as AudioClip;
		keep.AddComponent<DontDestroyObj>();

		SceneKit.Add<UIRoot>("UI Root");
		MenuUICtrl menu = SceneKit.Add<MenuUICtrl>("UI Root/Menu");
		AddInputESC("UI Root/Menu");
		SceneKit.Add<InputKeyEvent>("UI Root/Menu");
		menu.myMusic = SoundToggle("UI Root/Menu/music", menu, "changTheMusic");
		menu.playMusic = SceneKit.Add<TweenPosition>("UI Root/Menu/music");
		menu.mySound = SoundToggle("UI Root/Menu/sound", menu, "changTheSound");
		menu.playsound = SceneKit.Add<TweenPosition>("UI Root/Menu/sound");
		menu.playAnimation = SceneKit.Add<RayCheck>("UI Root/Menu/playAnimation").gameObject;
		menu.playMore = SceneKit.Make("UI Root/Menu/more");
		menu.playAbout = SceneKit.Make("UI Root/Menu/about");

		menu.aboutGmaeInfor = SceneKit.Panel("UI Root/aboutGame");
		menu.aboutGmaeInfor.AddComponent<ShowAbout>();
		menu.aboutGmaeInfor.SetActive(false);

		AddStartLoading("UI Root");
		SendPackage sendPackage = SceneKit.Add<SendPackage>("UI Root/SendPackage");
		sendPackage.backGameObj = SceneKit.Panel("UI Root/backPackage");
		sendPackage.backGameObj.SetActive(false);
		SceneKit.Add<LoadScene>("LoadScene");
	}

	// A music or sound toggle: a press flips it and its button's onClick runs the handler.
	internal static UIToggle SoundToggle(string path, MonoBehaviour ctrl, string handler)
	{
		UIToggle toggle = SceneKit.Add<UIToggle>(path);
		SceneKit.Add<UIButton>(path).onClick.Add(new EventDelegate(ctrl, handler));
		return toggle;
	}

	// The back key's InputESC and its esc panel, closed.
	internal static void AddInputESC(string path)
	{
		GameObject esc = SceneKit.Panel("UI Root/esc");
		SceneKit.Add<InputESC>(path).esc = esc;
		esc.SetActive(false);
	}

	// StartLoading and the panel it shows while the next scene loads.
	internal static void AddStartLoading(string uiRoot)
	{
		StartLoading startLoading = SceneKit.Add<StartLoading>(uiRoot + "/StartLoading");
		startLoading.loadingPanel = SceneKit.Panel(uiRoot + "/loadingPanel");
		startLoading.loadingPanel.SetActive(false);
	}
}
