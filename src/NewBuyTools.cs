/*
 * Fills and shows a purchase popup, either for a tool (buyTools) or for a coin pack
 * (showMoneyInfo). Each fill stores what was shown, kte and toolsNumBuy or codeIdBuy, so askTools
 * or askMoney later requests the matching pay code from SendPackage. close hides the popup and,
 * inside "xiao3", resumes play only while the round is still undecided.
 */
using UnityEngine;

public class NewBuyTools : MonoBehaviour {

	public GameObject toolsBuyGobj;

	public UISprite toolsSprite;

	public UILabel toolsLabel;
	public UILabel conntextLable;

	KeyType kte;

	int toolsNumBuy = 1;
	string codeIdBuy = "001";

	public void buyTools(KeyType kt,int toolsNums)
	{
		Debug.Log("kt  = "+kt+"\n nums = "+toolsNums);
		kte = kt;
		toolsNumBuy = toolsNums;

		string name = "daoju_1";
		// Any KeyType not listed keeps the icon "daoju_1".
		switch(kt)
		{
			case KeyType.TOOLS_CHUIZI: name = "daoju_2"; break;
			case KeyType.TOOLS_HENGSHU: name = "daoju_3"; break;
			case KeyType.TOOLS_JIAOHUAN: name = "daoju_4"; break;
			case KeyType.TOOLS_JEWEL: name = "daoju_5"; break;
		}
		if(toolsSprite != null)
		{
			toolsSprite.spriteName = name;
		}

		if(toolsLabel!=null)
		{
			toolsLabel.text = "X"+toolsNums;
		}

		if(conntextLable != null)
		{
			int textType = SendPackage.sp.showTextType();
			// Text type 0 shows the price notice, while types 1 and 2 clear it. Any other value
			// leaves the label text unchanged.
			if(textType==0)
			{
				// The total is the unit price times the count; a unit price of 2 with 3 tools
				// gives "6".
				string money = string.Empty+(GlobeData_UI.GetInstance.getPriceOfBuyToolsAndLose(kt)*toolsNums);
				string text = "         尊敬的用户，点击"+SendPackage.buttonLabel+"即同意购买此道具，信息费m元，需发送1条短信， m元/条（不含通信费）。\n                                   确认购买？";
				// Replace swaps every "m" in the template, which fills both price placeholders.
				string sss = text.Replace("m",money);
				conntextLable.text = sss;
			}else if(textType == 1 || textType == 2)
			{
				conntextLable.text = string.Empty;
			}
		}

		if(toolsBuyGobj != null)
		{
			SendPackage.sp.showBuyContinue(toolsBuyGobj ,true);
		}

	}

	public void showMoneyInfo(int money,int coin,string codeId)
	{
		codeIdBuy = codeId;

		if(toolsLabel!=null)
		{
			toolsLabel.text = "X"+coin;
		}

		if(conntextLable != null)
		{
			int textType = SendPackage.sp.showTextType();
			if(textType==0)
			{
				string text = "    尊敬的用户，点击"+SendPackage.buttonLabel+"即同意购买，信息费m元，需发送1条短信， m元/条（不含通信费）。\n                                   确认购买？";
				string sss = text.Replace("m",money.ToString());
				conntextLable.text = sss;
			}else if(textType == 1 || textType == 2)
			{
				conntextLable.text = string.Empty;
			}
		}

		if(toolsBuyGobj != null)
		{
			SendPackage.sp.showBuyContinue(toolsBuyGobj ,true);
		}

	}

	public void askTools()
	{
		// This uses the type and count from the last buyTools call; before any call, the count is
		// 1 and kte has its default value.
		SendPackage.sp.askReward(GlobeData_UI.GetInstance.setThePayCodeOfTools(kte,toolsNumBuy));

	}
	public void askMoney()
	{
		// codeIdBuy stays "001" until showMoneyInfo sets it.
		SendPackage.sp.askReward(codeIdBuy);
	}

	public void close()
	{
		if(toolsBuyGobj != null)
		{
			toolsBuyGobj.SetActive(false);
		}

		if(Application.loadedLevelName == "xiao3")
		{
			CalScore cs = CalScore.GetInstance;
			// The game is resumed only when no result, win or loss has been reached yet.
			if(!cs.isGetResult && !cs.isWin && !cs.isLose)
			{
				cs.gameUICtrl.closeTheToolsPurchse();
				cs.gameUICtrl.endStopTheGame();
			}
		}
	}


	//用于购买后需关闭道具购买弹窗使用
	public void closeSucceed()
	{
		if(toolsBuyGobj != null)
		{
			toolsBuyGobj.SetActive(false);
		}
	}
	
}
