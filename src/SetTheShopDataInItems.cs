using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the shop: a tool, a box of tools or a coin pack. The row's name is its index in the
/// table it is filled from. Its first child is the buy button (GlobeData_UI.changeTheItemsName
/// renames it to the index); the other widgets are found by name.
/// </summary>
public class SetTheShopDataInItems : MonoBehaviour
{
	enum ItemsType
	{
		SHOP, BOX, CASH
	}

	private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	private ItemsType itemsType;
	private int index;
	private DataOfShop shopData;
	private DataOfBox boxData;
	private DataOfCash cashData;

	private UISprite itemSprite;
	private UILabel numbersLabel, priceLabel, descriptionLabel, hadLabel;
	private Transform firstCashTips;

	public void setItemsData(List<DataOfShop> datas)
	{
		getMyObjs();
		itemsType = ItemsType.SHOP;
		shopData = datas[index];
		showTheItem(shopData.spriteName, shopData.toolsOfPurchseDescriptions);
		hadLabel = transform.FindChild("Had").GetComponent<UILabel>();
		resetTheShopNumPriceShow();
		mGoDa.mySetShopDataLists[index] = this;
		mGoDa.myAnimationShop[index] = getMyAnimation();
	}

	public void setItemsData(List<DataOfBox> datas)
	{
		getMyObjs();
		itemsType = ItemsType.BOX;
		boxData = datas[index];
		showTheItem(boxData.spriteName, boxData.toolsOfPurchseDescriptions);
		numbersLabel.text = "x1";
		priceLabel.text = boxData.pricesNow;
		mGoDa.myAnimationBox[index] = getMyAnimation();
	}

	public void setItemsData(List<DataOfCash> datas)
	{
		getMyObjs();
		itemsType = ItemsType.CASH;
		cashData = datas[index];
		showTheItem(cashData.spriteName, cashData.toolsOfPurchseDescriptions);
		numbersLabel.text = "x" + cashData.cashAdd;
		priceLabel.text = cashData.pricesNow;
		firstCashTips = transform.FindChild("FirstCashTips");
		canShowTheFirstCashTips();
		mGoDa.mySetCashDataLists[index] = this;
		mGoDa.myAnimationCash[index] = getMyAnimation();
	}

	void getMyObjs()
	{
		index = int.Parse(name);
		itemSprite = transform.FindChild("Sprite").GetComponent<UISprite>();
		numbersLabel = transform.FindChild("Numbers").GetComponent<UILabel>();
		priceLabel = transform.FindChild("Price").GetComponent<UILabel>();
		descriptionLabel = transform.FindChild("Description").GetComponent<UILabel>();
	}

	void showTheItem(string spriteName, string description)
	{
		itemSprite.spriteName = spriteName;
		descriptionLabel.text = description;
	}

	eff_qipao getMyAnimation()
	{
		eff_qipao qipao = GetComponent<eff_qipao>();
		if (qipao == null)
		{
			qipao = gameObject.AddComponent<eff_qipao>();
		}
		qipao.CreatNewAnimation();
		return qipao;
	}

	/// <summary>
	/// Shows the tool row's count, price and the number of that tool the player has.
	/// </summary>
	public void resetTheShopNumPriceShow()
	{
		numbersLabel.text = "x" + shopData.toolsNums;
		priceLabel.text = shopData.pricesNow;
		hadLabel.text = mGoDa.pullIntData((KeyType)shopData.toolsKey).ToString();
	}

	/// <summary>
	/// The first-charge mark on a coin pack shows while the player has never bought coins.
	/// </summary>
	public void canShowTheFirstCashTips()
	{
		firstCashTips.gameObject.SetActive(mGoDa.IsFirstCash);
	}

	/// <summary>
	/// The row's buy button: a tool or a box is paid with coins (too few coins open the coin packs),
	/// a coin pack is asked of the billing.
	/// </summary>
	public void purchseThisItem()
	{
		switch (itemsType)
		{
			case ItemsType.SHOP:
				purchseTheTools();
				break;
			case ItemsType.BOX:
				purchseTheBox();
				break;
			case ItemsType.CASH:
				mGoDa.sendPayAsk(index, int.Parse(cashData.pricesNow), cashData.cashAdd);
				break;
		}
	}

	void purchseTheTools()
	{
		int price = int.Parse(shopData.pricesNow);
		if (!payTheMoney(price))
		{
			return;
		}
		KeyType key = (KeyType)shopData.toolsKey;
		mGoDa.changeIntData(key, shopData.toolsNums);
		UmengStatistics.lostCoin("商店——购买道具" + mGoDa.setTheKeyOfTools(key) + "花费喵币：" + price, price, mGoDa.pullIntData(KeyType.MONEY));
		UmengStatistics.buyTools(mGoDa.setTheKeyOfTools(key), shopData.toolsNums, price);
		resetTheToolRows();
		showTheGoods(shopData.spriteName, shopData.toolsNums);
	}

	void purchseTheBox()
	{
		int price = int.Parse(boxData.pricesNow);
		if (!payTheMoney(price))
		{
			return;
		}
		getTheToolsInBox(KeyType.TOOLS_SHUAXIN, boxData.shuaxinNums);
		getTheToolsInBox(KeyType.TOOLS_CHUIZI, boxData.chuiziNums);
		getTheToolsInBox(KeyType.TOOLS_JIAOHUAN, boxData.jiaohuanNums);
		getTheToolsInBox(KeyType.TOOLS_HENGSHU, boxData.hengshuNums);
		getTheToolsInBox(KeyType.TOOLS_JEWEL, boxData.jewelNums);
		UmengStatistics.lostCoin("商店——购买礼盒" + boxData.toolsOfPurchseDescriptions + "花费喵币：" + price, price, mGoDa.pullIntData(KeyType.MONEY));
		UmengStatistics.buyBoxTools(boxData.toolsOfPurchseDescriptions, 1, price);
		resetTheToolRows();
		showTheGoods(boxData.spriteName, 1);
	}

	// Every tool row shows the count the player has now (a tool has rows of several sizes).
	void resetTheToolRows()
	{
		foreach (SetTheShopDataInItems toolRow in mGoDa.mySetShopDataLists.Values)
			toolRow.resetTheShopNumPriceShow();
	}

	void getTheToolsInBox(KeyType key, int nums)
	{
		if (nums > 0)
		{
			mGoDa.changeIntData(key, nums);
			UmengStatistics.getBoxTools(mGoDa.setTheKeyOfTools(key), nums);
		}
	}

	/// <summary>
	/// Takes the price from the coins; with too few coins nothing is taken and the coin packs open.
	/// </summary>
	bool payTheMoney(int price)
	{
		if (mGoDa.pullIntData(KeyType.MONEY) < price)
		{
			if (Application.loadedLevelName == "xiao3")
			{
				CalScore.GetInstance.gameUICtrl.setDataOfTheCashList();
			}
			else
			{
				mGoDa.UICtrl.setDataOfTheCashList();
			}
			return false;
		}
		mGoDa.changeIntData(KeyType.MONEY, -price);
		return true;
	}

	void showTheGoods(string spriteName, int nums)
	{
		if (Application.loadedLevelName == "xiao3")
		{
			CalScore.GetInstance.gameUICtrl.isToolsCanUse();
		}
		else
		{
			mGoDa.UICtrl.getGoodsTips(spriteName, nums);
			mGoDa.UICtrl.showTheUIData();
		}
	}

	/// <summary>
	/// Billing said the coin pack is paid: its coins are granted, and a pre-level shop waiting for
	/// coins counts them in its balance.
	/// </summary>
	public void getPayNow()
	{
		mGoDa.changeIntData(KeyType.MONEY, cashData.cashAdd);
		UmengStatistics.Pay("充值" + cashData.cashAdd + "喵币", int.Parse(cashData.pricesNow), cashData.cashAdd, mGoDa.pullIntData(KeyType.MONEY));
		mGoDa.setString(GlobeData_UI.firstUseCash, GlobeData_UI.firstUseCash);
		canShowTheFirstCashTips();
		showTheGoods(cashData.spriteName, cashData.cashAdd);
		if (PurchseBeforeGame.isPurchseBeforeGame && PurchseBeforeGame.purchseBeforePlayGame != null)
		{
			PurchseBeforeGame.purchseBeforePlayGame.hadPurchseMoneyOnCash(cashData.cashAdd);
		}
	}
}
