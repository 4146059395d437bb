using System;
using System.Linq;
using UnityEngine;
using Xunit;

// SMS billing through the game's Java activity (the device stand-in answers unpaid unless a test
// says paid) into SendPackage: coin packs and the newbie tools package on the map, tools and the
// continue in a level; and what DataEye recorded of a level played.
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
}
