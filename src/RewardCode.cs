using UnityEngine;

/// <summary>
/// The gift-code panel, opened by CheckIsOpenThing's code button. The typed code is the text of
/// inputLabel; the server's answer grants an item (a KeyType index) or shows why the code was
/// refused.
/// </summary>
public class RewardCode : MonoBehaviour
{
    public GameObject codeObjs;
    public UILabel inputLabel;
    public UILabel tipsLabel;

    private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

    public void openTheCode()
    {
        inputLabel.text = string.Empty;
        tipsLabel.text = string.Empty;
        codeObjs.SetActive(true);
    }

    public void closeTheCode()
    {
        mGoDa.GloUICtrl.GetComponent<ConnectServer>().breakOutConnect();
        codeObjs.SetActive(false);
    }

    public void sendTheCode()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            tipsLabel.text = "请检查网络......";
            return;
        }
        tipsLabel.text = "请等待......";
        mGoDa.GloUICtrl.GetComponent<ConnectServer>().connectCode(inputLabel.text.Trim(), this);
    }

    public void sendSucceed(long itemId, int count)
    {
        KeyType kt = (KeyType)itemId;
        mGoDa.changeIntData(kt, count);
        mGoDa.UICtrl.showTheUIData();
        tipsLabel.text = "兑换成功，获得" + getTheNameOfItem(kt) + " x" + count;
    }

    /// <summary>
    /// The shown name of a granted item (also used by SevenTask).
    /// </summary>
    public static string getTheNameOfItem(KeyType kt)
    {
        if (kt == KeyType.MONEY)
        {
            return UmengStatistics.coinName;
        }
        if (kt == KeyType.ENERGY)
        {
            return UmengStatistics.tools_TiLi_5;
        }
        return GlobeData_UI.GetInstance.setTheKeyOfTools(kt);
    }

    public void sendFail(string text)
    {
        tipsLabel.text = text;
    }
}
