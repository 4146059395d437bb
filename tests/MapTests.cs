/*
 * Drives the level map through a scripted host. Each test starts an offline HostRunner and seeds
 * saved values through the GlobeData_UI singleton. It then loads LevelSelectMap and sends text
 * commands (click, wait, show), checking the returned screen text and the saved values. The
 * helpers share the runner and gdu fields, so launch or openTheMap must run before enterTheMap,
 * panels or countdown. A later launch in the same test replaces both fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The level map (choosing and starting a level, energy, the shop, star rewards, the new player's gift,
// the map tutorial, the pre-level shop), run through the host's map scene and commands.
[Collection("StubEngine")]
public class MapTests
{
	/// <summary>
	/// Replaced on every launch; all later commands go to the most recent host.
	/// </summary>
	HostRunner runner;
	GlobeData_UI gdu;

	/// <summary>
	/// Starts a fresh offline host and rebinds gdu, without loading the map, so saved values can be
	/// seeded before enterTheMap.
	/// </summary>
	void launch()
	{
		runner = HostRunner.Start(new HostOptions { Offline = true });
		gdu = GlobeData_UI.GetInstance;
	}

	GlobelUICtrl enterTheMap()
	{
		// The wait lets the loaded scene run before its controller is read from gdu.UICtrl.
		Application.LoadLevel("LevelSelectMap");
		runner.Run("wait 2");
		return gdu.UICtrl;
	}

	// A launch taken straight to the map (offline), with the saved progress and coins given.
	GlobelUICtrl openTheMap(int maxLevel, int money)
	{
		launch();
		gdu.setInt("MaxLevel", maxLevel);
		gdu.setInData(KeyType.MONEY, money);
		return enterTheMap();
	}

	// The open panels, as `show` lists them.
	string panels()
	{
		foreach (string line in runner.Run("show").Split('\n'))
			if (line.StartsWith("panels: "))
				return line.Trim();
		return "";
	}

	string text(int id)
	{
		return CSVDataInfo.GetInstance.TextInfosLanguage[id];
	}

	[Fact]
	public void aLevelOnTheRingShowsItsStartPanelAndStarts()
	{
		launch();
		gdu.setInt("MaxLevel", 2);
		// List entries follow the level order: index 0 holds 3 stars and 1500, index 1 holds 2
		// stars and 900.
		gdu.setDatasInList("StarsInSignleLevel", new List<int> { 3, 2 });
		gdu.setDatasInList("ScoreInSignleLevel", new List<int> { 1500, 900 });
		GlobelUICtrl map = enterTheMap();
		runner.Run("click GlobelUICtrl.showMyOwnCircleLevel");
		runner.Run("wait 1");
		// With MaxLevel 2, the button named 3 stays disabled while button 2 can be clicked.
		Assert.False(map.levelButtonPar.FindChild("3").collider.enabled);
		Assert.True(map.levelButtonPar.FindChild("2").collider.enabled);

		// The GoToLevel at index 1 shows as Level: 2, whose saved entries are 2 stars and 900,
		// hence alphas 1, 1 and 0 below.
		runner.Run("click 1/GoToLevel.getMyLevel");
		runner.Run("click GlobelUICtrl.showStartGameData");
		string screen = runner.Run("show");
		Assert.Contains("StartGame", panels());
		Assert.Contains("Level: 2", screen);
		Assert.Contains("BestScore: 900", screen);
		Assert.True(map.myTaskObjs[0].activeSelf);
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { map.myStarsSprite[0].alpha, map.myStarsSprite[1].alpha, map.myStarsSprite[2].alpha });

		runner.Run("click GlobelUICtrl.startGame");
		runner.Run("wait 1");
		Assert.Equal("xiao3", Application.loadedLevelName);
	}

	[Fact]
	public void theBossLevelOpensOnceTheAreaIsDone()
	{
		// MaxLevel 15 is enough for the boss button to be enabled and the boss key with suffix 0
		// to be saved.
		GlobelUICtrl map = openTheMap(15, 0);
		runner.Run("wait 1");
		Assert.True(map.levelButtonPar.gameObject.activeSelf);
		Assert.True(map.bossButton.collider.enabled);
		Assert.True(gdu.hasKey(GlobelUICtrl.string_BossKey + 0));

		runner.Run("click GlobelUICtrl.showBossLevel");
		Assert.True(CalScore.GetInstance.isBoss);
		Assert.True(map.bosObjs.activeSelf);
		Assert.Contains("StartGame", panels());

		runner.Run("click GlobelUICtrl.backToUpLevel");
		runner.Run("wait 1");
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void energyIsBoughtWithCoinsAndOfferedWhenOut()
	{
		// With 100 coins the first pack is refused: NotEnoughCoins opens, and coins and the
		// starting energy of 5 stay as they are.
		openTheMap(0, 100);
		runner.Run("click GlobelUICtrl.purchseMyEnegry");
		runner.Run("click GlobelUICtrl.purchseEnegry_1");
		Assert.Contains("NotEnoughCoins", panels());
		Assert.Equal(100, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(5, gdu.pullIntData(KeyType.ENERGY));

		gdu.setInData(KeyType.MONEY, 2500);
		runner.Run("click GlobelUICtrl.purchseEnegry_1");
		// Expected values come from the pack table: 2500 minus pack 1's price, and 5 plus its
		// addNums.
		Assert.Equal(2500 - gdu.PurchseEnegryInformation[1].price, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(5 + gdu.PurchseEnegryInformation[1].addNums, gdu.pullIntData(KeyType.ENERGY));

		// With energy at 0, starting a level stays on LevelSelectMap and opens the Energy panel.
		gdu.setInData(KeyType.ENERGY, 0);
		runner.Run("click GlobelUICtrl.closeTips");
		runner.Run("wait 1");
		runner.Run("click GlobelUICtrl.showStartGameData");
		runner.Run("click GlobelUICtrl.startGame");
		runner.Run("wait 1");
		Assert.Equal("LevelSelectMap", Application.loadedLevelName);
		Assert.Contains("Energy", panels());

		// bought while the start panel is open: the level starts without giving the price back
		runner.Run("click GlobelUICtrl.purchseEnegry_2");
		Assert.Equal(1, gdu.pullIntData(KeyType.ENERGY_INFINITE));
		// Coins are read after the purchase, so the check below is that the start takes nothing
		// more.
		int money = gdu.pullIntData(KeyType.MONEY);
		runner.Run("click GlobelUICtrl.startGame");
		runner.Run("wait 1");
		Assert.Equal("xiao3", Application.loadedLevelName);
		Assert.Equal(money, gdu.pullIntData(KeyType.MONEY));
	}

	// The energy countdown on the map, in seconds.
	int countdown()
	{
		// Takes the mm:ss after EnergyTime: and prefixes 00: so TimeSpan.Parse reads hours,
		// minutes and seconds; 00:12 becomes 00:00:12, which gives 12. With no match the group is
		// empty and Parse throws.
		return (int)TimeSpan.Parse("00:" + Regex.Match(runner.Run("show"), @"EnergyTime: (\d+:\d+)").Groups[1].Value).TotalSeconds;
	}

	void launchWithEnergyEvery30Seconds(string prefs)
	{
		// The shared prefs file lets the second launch read what the first saved; time_energy is
		// set after the start so a point returns every 30 s.
		runner = HostRunner.Start(new HostOptions { Offline = true, PrefsPath = prefs });
		gdu = GlobeData_UI.GetInstance;
		CalScore.GetInstance.time_energy = 30;
	}

	// A point of energy comes back each interval (30 s here) with the countdown shown; quitting and
	// starting again goes on with the count and the countdown left.
	[Fact]
	public void energyComesBackWithTimeAndCarriesAcrossARestart()
	{
		string prefs = Path.GetTempFileName();
		launchWithEnergyEvery30Seconds(prefs);
		gdu.setInData(KeyType.ENERGY, 3);
		enterTheMap();
		// From 3 points, 45 s at 30 s each gives 4 with 15 s into the next interval, so about 15 s
		// remain; the range leaves room for frame timing.
		runner.Run("wait 45");
		Assert.Equal(4, gdu.pullIntData(KeyType.ENERGY));
		Assert.InRange(countdown(), 10, 18);
		runner.Run("quit");

		launchWithEnergyEvery30Seconds(prefs);
		enterTheMap();
		Assert.Contains("Energy: 4", runner.Run("show"));
		Assert.InRange(countdown(), 8, 18);
		// After the relaunch kept 4 points and under 18 s left, 20 more seconds finish the
		// interval and reach 5.
		runner.Run("wait 20");
		Assert.Equal(5, gdu.pullIntData(KeyType.ENERGY));
		File.Delete(prefs);
	}

	[Fact]
	public void theShopSellsToolsAndBoxesForCoinsAndOpensTheCoinPacksWhenShort()
	{
		openTheMap(0, 600);
		runner.Run("click GlobelUICtrl.setDataOfTheShopList");
		// The item at index 3 takes 120 of the 600 coins, leaving 480, and adds one TOOLS_CHUIZI.
		runner.Run("click 3/SetTheShopDataInItems.purchseThisItem");
		Assert.Equal(480, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(1, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		string screen = runner.Run("show");
		Assert.Contains("Coins: 480", screen);
		Assert.Contains("Had: 1", screen);

		runner.Run("click GlobelUICtrl.setDataOfTheBoxList");
		// The box at index 0 takes 400 more (480 to 80), adds 2 TOOLS_SHUAXIN and 2 TOOLS_CHUIZI,
		// bringing the latter from 1 to 3.
		runner.Run("click 0/SetTheShopDataInItems.purchseThisItem");
		Assert.Equal(80, gdu.pullIntData(KeyType.MONEY));
		Assert.Equal(new[] { 2, 3 }, new[] { gdu.pullIntData(KeyType.TOOLS_SHUAXIN), gdu.pullIntData(KeyType.TOOLS_CHUIZI) });

		// The same box again with only 80 coins changes nothing and opens CoinPacks instead.
		runner.Run("click 0/SetTheShopDataInItems.purchseThisItem");
		runner.Run("wait 1");
		Assert.Equal(80, gdu.pullIntData(KeyType.MONEY));
		Assert.Contains("CoinPacks", panels());
		runner.Run("click GlobelUICtrl.setDataOfTheShopList");
		Assert.Contains("Had: 3", runner.Run("show"));
	}

	[Fact]
	public void aStarRewardIsGivenOnceItsStarsAreReached()
	{
		launch();
		gdu.setInt("MaxLevel", 4);
		// Four passed levels with 3+3+3+1 = 10 stars are seeded before the map opens.
		gdu.setDatasInList("StarsInSignleLevel", new List<int> { 3, 3, 3, 1 });
		enterTheMap();
		runner.Run("click GlobelUICtrl.canGetStarReward");
		runner.Run("click GlobelUICtrl.getTheStarsRewardNow");
		// The first reward adds StarsReward[0].numbersAdd to the default 5 energy and sets
		// StarsRewardTimeClick to 1.
		Assert.Equal(5 + gdu.StarsReward[0].numbersAdd, gdu.pullIntData(KeyType.ENERGY));
		Assert.Equal(1, gdu.getInt("StarsRewardTimeClick", 0));

		runner.Run("click GlobelUICtrl.closeTips");
		// A second claim with the same stars grants nothing and shows text 53 as the tip.
		runner.Run("click GlobelUICtrl.getTheStarsRewardNow");
		Assert.Equal(0, gdu.pullIntData(KeyType.TOOLS_SHUAXIN));
		Assert.Contains("Tips: " + text(53), runner.Run("show"));
	}

	[Fact]
	public void theNewPlayersGiftIsGivenOnce()
	{
		openTheMap(0, 0);
		runner.Run("click GlobelUICtrl.getTheGift");
		Assert.Contains("Coins: 200", runner.Run("show"));
		runner.Run("click GlobelUICtrl.closeTips");
		// A second click after closing the tip leaves the coins at the 200 from the first.
		runner.Run("click GlobelUICtrl.getTheGift");
		Assert.Equal(200, gdu.pullIntData(KeyType.MONEY));
	}

	[Fact]
	public void theMapTutorialRunsOnTheFirstVisitAndTheShopTutorialAtLevelTen()
	{
		launch();
		enterTheMap();
		// A fresh launch shows the tutorial's SceneHand panel on the first visit.
		Assert.Contains("SceneHand", panels());
		// The shop opened and closed on the way leaves the tutorial to go on.
		runner.Run("click GlobelUICtrl.setDataOfTheShopList");
		Assert.DoesNotContain("Hand", panels());
		runner.Run("click GlobelUICtrl.closeTheShopAllObjs");
		runner.Run("wait 1");
		Assert.Contains("SceneHand", panels());
		// Three leadStart clicks step through the tutorial, after which key_firstEnterMap is saved
		// and no Hand panel stays open.
		for (int k = 0; k < 3; k++)
		{
			runner.Run("click GuidetNoviceMap.leadStart");
			runner.Run("wait 1");
		}
		Assert.True(gdu.hasKey(GuidetNoviceMap.key_firstEnterMap));
		Assert.DoesNotContain("Hand", panels());

		// Opening at MaxLevel levelShop starts the shop tutorial with text 83 and stores 3 under
		// key_level_15.
		openTheMap(GuidetNoviceMap.levelShop, 0);
		runner.Run("wait 1");
		Assert.Contains("Hand", panels());
		Assert.Contains("Text: " + text(83), runner.Run("show"));
		Assert.Equal(3, gdu.getInt(GuidetNoviceMap.key_level_15, 0));
	}

	[Fact]
	public void thePreLevelShopChargesWhatIsStillChosenWhenTheLevelStarts()
	{
		GlobelUICtrl map = openTheMap(0, 640);
		runner.Run("click GlobelUICtrl.showMyOwnCircleLevel");
		runner.Run("click 0/GoToLevel.getMyLevel");
		runner.Run("click GlobelUICtrl.showStartGameData");
		runner.Run("wait 1");
		// With 640 coins, both tools chosen show 0 and dropping the first shows 220, so the first
		// costs 220 and the second 420.
		runner.Run("click PurchseBeforeGame.getTheHengShuToolsNow");
		runner.Run("click PurchseBeforeGame.getTheWuXiaoToolsNow");
		Assert.Equal("0", map.myAllMoney.text);
		runner.Run("click PurchseBeforeGame.getTheHengShuToolsNow");
		Assert.Equal("220", map.myAllMoney.text);
		Assert.Equal(640, gdu.pullIntData(KeyType.MONEY));

		runner.Run("click GlobelUICtrl.startGame");
		runner.Run("wait 1");
		Assert.Equal("xiao3", Application.loadedLevelName);
		// Only the start charges the tools still chosen: 640 minus 420 leaves 220, the key at
		// index 1 is cleared and the one at index 2 stays.
		Assert.Equal(220, gdu.pullIntData(KeyType.MONEY));
		Assert.False(gdu.hasKey(PurchseBeforeGame.key_hadChooseTheTools[1]));
		Assert.True(gdu.hasKey(PurchseBeforeGame.key_hadChooseTheTools[2]));
	}
}
