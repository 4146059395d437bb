using System;
using System.Linq;
using UnityEngine;
using Xunit;

// SMS billing through the game's Java activity (the device stand-in answers unpaid unless a test
// says paid) into SendPackage: coin packs and the newbie tools package on the map, tools and the
// continue in a level.
[Collection("StubEngine")]
public class BillingTests : IDisposable
{
	HostRunner runner;
	GlobeData_UI gdu;

	public void Dispose()
	{
		DeviceStandIn.AnswerPaidForTest(false);
	}

	// A launch taken straight to the map (offline), the saved progress at the given level.
	void openTheMap(int maxLevel = 0)
	{
		runner = HostRunner.Start(new HostOptions { Offline = true });
		gdu = GlobeData_UI.GetInstance;
		gdu.setInt("MaxLevel", maxLevel);
		Application.LoadLevel("LevelSelectMap");
		runner.Run("wait 1");
	}

	// The first level, loaded the way the map starts it (its tutorial marked as seen).
	CalScore openTheLevel()
	{
		runner = HostRunner.Start(new HostOptions { Offline = true });
		gdu = GlobeData_UI.GetInstance;
		gdu.setInt("guidetN", 200);
		CalScore calScore = CalScore.GetInstance;
		calScore.curLevel = 0;
		Application.LoadLevel("xiao3");
		runner.Run("wait 5");
		return calScore;
	}

	// The moves are used up with tasks left: the level's own check offers the continue.
	void runOutOfMoves(CalScore calScore)
	{
		calScore.totalMoveCount = 0;
		calScore.calCondition.checkTask();
		runner.Run("wait 1");
	}

	int[] goods()
	{
		return Enumerable.Range(0, 8).Select(k => gdu.pullIntData((KeyType)k)).ToArray();
	}

	[Fact]
	public void aCoinPackShowsItsFeeAndGrantsItsCoinsOnlyWhenPaid()
	{
		openTheMap();
		int[] before = goods();
		runner.Run("click GlobelUICtrl.setDataOfTheCashList");
		runner.Run("click 0/SetTheShopDataInItems.purchseThisItem");
		NewBuyTools confirm = SendPackage.sp.nbtM;
		Assert.Contains("信息费2元", confirm.conntextLable.text);

		runner.Run("click BuyCoins/NewBuyTools.askMoney");
		Assert.Equal(before, goods());
		Assert.True(confirm.toolsBuyGobj.activeSelf);

		DeviceStandIn.AnswerPaidForTest(true);
		runner.Run("click BuyCoins/NewBuyTools.askMoney");
		before[(int)KeyType.MONEY] += gdu.DataOfCash[0].cashAdd;
		Assert.Equal(before, goods());
		Assert.False(confirm.toolsBuyGobj.activeSelf);
		Assert.Equal("200", gdu.UICtrl.myAllMoney.text);
	}

	[Fact]
	public void theNewbieToolsPackageAfterLevelFiveGrantsItsToolsOnlyWhenPaid()
	{
		openTheMap(6);
		int[] before = goods();
		runner.Run("click GlobelUICtrl.showMyOwnCircleLevel");
		runner.Run("click 6/GoToLevel.getMyLevel");
		runner.Run("click GlobelUICtrl.showStartGameData");
		Assert.True(SendPackage.sp.receiveToolsObj.activeSelf);

		runner.Run("click SendPackage.askToolsPackage");
		Assert.Equal(before, goods());
		Assert.True(SendPackage.sp.receiveToolsObj.activeSelf);

		DeviceStandIn.AnswerPaidForTest(true);
		runner.Run("click SendPackage.askToolsPackage");
		before[(int)KeyType.TOOLS_HENGSHU] += 4;
		before[(int)KeyType.TOOLS_CHUIZI] += 4;
		before[(int)KeyType.TOOLS_SHUAXIN] += 2;
		Assert.Equal(before, goods());
		Assert.False(SendPackage.sp.receiveToolsObj.activeSelf);
		Assert.True(gdu.UICtrl.goStartGameTab.activeSelf);
	}

	[Fact]
	public void aToolBoughtByTextMessageInALevelGrantsThatToolWhenPaid()
	{
		openTheLevel();
		int[] before = goods();
		runner.Run("click GameUICtrl.useMyTools_1");
		NewBuyTools confirm = SendPackage.sp.nbt;
		Assert.Contains("信息费3元", confirm.conntextLable.text);

		DeviceStandIn.AnswerPaidForTest(true);
		string printed = runner.Run("click BuyTools/NewBuyTools.askTools");
		before[(int)KeyType.TOOLS_CHUIZI] += 1;
		Assert.Equal(before, goods());
		Assert.False(confirm.toolsBuyGobj.activeSelf);
		Assert.DoesNotContain("Exception", printed);
	}

	[Fact]
	public void theContinueBoughtByTextMessageGivesTheMovesBackWhenPaid()
	{
		CalScore calScore = openTheLevel();
		int[] before = goods();
		runOutOfMoves(calScore);
		Assert.True(calScore.isLose);

		DeviceStandIn.AnswerPaidForTest(true);
		runner.Run("click GameUICtrl.PayForLoseGetContinue");
		Assert.Equal(gdu.StepAndTimesInformation[0].stepAddNums, calScore.totalMoveCount);
		Assert.False(calScore.isLose);
		Assert.True(calScore.isStart);
		Assert.False(calScore.gameUICtrl.purchseBefor.activeSelf);
		Assert.Equal(before, goods());
	}
}
