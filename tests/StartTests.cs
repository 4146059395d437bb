/*
 * Drives the start menu and the intro through a HostRunner, each launch offline on the test's own
 * temporary prefs file. A second launch in the same test therefore reads what the first saved,
 * which stands for the next start of the game. Tests send text commands (click, key, touch, wait,
 * show) and check the screen text, saved keys and engine state such as Time.timeScale, volumes and
 * the count of objects holding DontDestroyObj. Dispose deletes the prefs file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The start menu and the intro (start, music and sound, about, back key, intro, debug keys), run through the host's scene list and commands;
// a relaunch with the same prefs file is the next start of the game.
[Collection("StubEngine")]
public class StartTests : IDisposable
{
	/// <summary>
	/// A random name per instance; xUnit creates a new instance for each test, so tests never share
	/// saves.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "StartTests_" + Path.GetRandomFileName());

	public void Dispose()
	{
		File.Delete(prefs);
	}

	HostRunner launch()
	{
		return HostRunner.Start(new HostOptions { PrefsPath = prefs, Offline = true });
	}

	static int keptObjects()
	{
		// Counts live objects carrying DontDestroyObj; after a scene change exactly one must
		// remain, also after a relaunch.
		return StubEngine.AllObjects().Count(o => o.GetComponent<DontDestroyObj>() != null);
	}

	[Fact]
	public void startPlaysTheIntroTheFirstTimeAndTheMapAfter()
	{
		HostRunner host = launch();
		host.Run("click MenuUICtrl.goNextLevel");
		Assert.Contains("scene: AnimationScene", host.Run("show"));
		Assert.Equal(1, keptObjects());

		// The first start went to AnimationScene; the relaunch on the same prefs goes straight to
		// LevelSelectMap.
		host = launch();
		host.Run("click MenuUICtrl.goNextLevel");
		Assert.Contains("scene: LevelSelectMap", host.Run("show"));
		Assert.Equal(1, keptObjects());
	}

	[Fact]
	public void musicAndSoundOffAreSavedAndRestoredOnTheNextStart()
	{
		HostRunner host = launch();
		host.Run("click MenuUICtrl.changTheMusic");
		host.Run("click MenuUICtrl.changTheSound");
		// Music off sets the kept object's audio volume to 0; the relaunch restores both marks and
		// an NGUI sound volume of 0.
		Assert.Equal(0f, DontDestroyObj.ddo.audio.volume);
		Assert.Contains("music: [x]", host.Run("show"));

		host = launch();
		string screen = host.Run("show");
		Assert.Contains("music: [x]", screen);
		Assert.Contains("sound: [x]", screen);
		Assert.Equal(0, NGUITools.soundVolume);
		// past the start's check of the system sound (0.2 s), the music plays
		Assert.DoesNotContain("Exception", host.Run("wait 1"));
		Assert.Contains("playing Music/startMenu", host.Run("show"));
	}

	[Fact]
	public void aboutOpensAndCloses()
	{
		HostRunner host = launch();
		host.Run("click MenuUICtrl.callOutPlayAbout");
		Assert.Contains("panels: aboutGame", host.Run("show"));
		host.Run("click MenuUICtrl.closePlayAbout");
		Assert.DoesNotContain("aboutGame", host.Run("show"));

		host.Run("click ShowAbout.showAbout");
		Assert.Equal(1, GlobeData_UI.GetInstance.CameraStopNums);
		host.Run("click ShowAbout.closeAbout");
		Assert.Equal(0, GlobeData_UI.GetInstance.CameraStopNums);
		Assert.DoesNotContain("aboutGame", host.Run("show"));
	}

	[Fact]
	public void backKeyShowsTheExitDialogAndQuitEndsTheGame()
	{
		HostRunner host = launch();
		// The key command returns the dialog text directly, so it is checked on its output.
		Assert.Contains("[dialog] Exit: Quit the game?", host.Run("key Escape"));

		host.Run("click InputESC.setTrue");
		// setTrue pauses with timeScale 0 and opens esc; setFalse resumes at 1 and closes it.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("panels: esc", host.Run("show"));
		host.Run("click InputESC.setFalse");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("panels: esc", host.Run("show"));

		host.Run("click InputESC.quit");
		Assert.True(host.Ended);
	}

	[Fact]
	public void backKeyOffersTheLuckyPackageOnOtherOperators()
	{
		HostRunner host = launch();
		// With Operator 1, Escape opens backPackage instead of the dialog, and closing that panel
		// brings the exit dialog.
		DontDestroyObj.ddo.Operator = 1;
		Assert.DoesNotContain("[dialog]", host.Run("key Escape"));
		Assert.Contains("panels: backPackage", host.Run("show"));

		Assert.Contains("[dialog] Exit: Quit the game?", host.Run("click SendPackage.closeBackPackage"));
	}

	[Fact]
	public void tappingTheFigureWalksItToTheMapAndTheIntroReplays()
	{
		HostRunner host = launch();
		host.Run("click MenuUICtrl.goNextLevel");
		// The figure's screen point is read from show and touched; it is gone after 1 s and the
		// map has loaded after 3 more.
		Match figure = Regex.Match(host.Run("show"), @"touch figure: (\d+) (\d+)");
		Assert.True(figure.Success);
		host.Run("touch " + figure.Groups[1].Value + " " + figure.Groups[2].Value);
		host.Run("wait 1");
		Assert.DoesNotContain(figure.Value, host.Run("show"));
		host.Run("wait 3");
		Assert.Contains("scene: LevelSelectMap", host.Run("show"));

		host = launch();
		// On a relaunch, RayCheck can still replay the intro.
		host.Run("click RayCheck.playAnimation");
		Assert.Contains("scene: AnimationScene", host.Run("show"));
	}

	[Fact]
	public void debugKeysWipeTheSaveAndTheStartButtonLoadsTheLevel()
	{
		HostRunner host = launch();
		GlobeData_UI gdu = GlobeData_UI.GetInstance;
		gdu.setInt("guidetN", 1);
		// Key l removes guidetN; key c removes MusicStateInformation, which the music toggle has
		// just saved.
		host.Run("key l");
		Assert.False(gdu.hasKey("guidetN"));
		host.Run("click MenuUICtrl.changTheMusic");
		host.Run("key c");
		Assert.False(gdu.hasKey("MusicStateInformation"));

		// A touch at 320 480 loads the level scene xiao3.
		host.Run("touch 320 480");
		Assert.Contains("scene: xiao3", host.Run("show"));
	}
}
