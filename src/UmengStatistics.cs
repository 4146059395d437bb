/*
 * Static wrappers that send purchase, currency, item and level events to the DC analytics classes.
 * Each call adds fixed category strings and the currency names held in the static fields. Every
 * method returns immediately in the Windows editor, so no events are sent while testing there.
 * Real-money purchases record a charge, then a gain and an equal loss of moneyType under the same
 * label, so the recorded moneyType balance ends at zero.
 */
using UnityEngine;

public static class UmengStatistics {
    public static string moneyType = "RMB";
    public static string payChannel = "SMS";
    public static string coinName = "猫币";
    public static string tools_shuaxin = "刷新";
    public static string tools_chuizi = "锤子";
    public static string tools_shandian = "闪电";
    public static string tools_jiaohuan = "互换";
    public static string tools_jewel = "钻石";
    public static string tools_TiLi_5 = "体力";
    public static string tools_TiLi_Ever = "无限体力";
    /// <summary>
    /// 充值购买
    /// </summary>
    /// <param name="name">商品名称</param>
    /// <param name="money">花费的真实货币总额.</param>
    /// <param name="coin">payCoin换来的虚拟货币.</param>
    /// <param name="leftCoin">用户迭余额.</param>
    public static void Pay(string name, long money, long coin, long leftCoin) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // Records the coin gain with the caller's leftCoin, then books the money in and straight
        // out again under the same name.
        DCVirtualCurrency.onChargeOnlySuccess(money, moneyType, payChannel);
        DCCoin.gain(name, coinName, coin, leftCoin);
        DCCoin.gain(name, moneyType, money, money);
        DCCoin.lost(name, moneyType, money, 0L);
    }

    public static void PayToolsUseRMB(string name, long money, int num)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCVirtualCurrency.onChargeOnlySuccess(money, moneyType, payChannel);
        DCItem.buy(name, "道具", num, money, moneyType, "关卡");
        // With curLevel 4 on a boss level, money 6 and name X, both labels below read
        // 关卡_boss5,付费_6,购买_X. On a normal level the prefix is empty, giving 关卡_5,付费_6,购买_X. The
        // gain and lost labels must be built the same way.
        string bossOrNormal =string.Empty;
        if (CalScore.GetInstance.isBoss)
        {
            bossOrNormal = "boss";
        }
        DCCoin.gain("关卡_"+bossOrNormal+(CalScore.GetInstance.curLevel+1)+",付费_"+money+",购买_"+name, moneyType, money, money);
        DCCoin.lost("关卡_" + bossOrNormal + (CalScore.GetInstance.curLevel + 1) + ",付费_" + money + ",购买_" + name, moneyType, money, 0L);
    }

    /// <summary>
    /// 赠送猫币
    /// </summary>
    /// <param name="name">为猫币赠送打标签</param>
    /// <param name="coin">赠送的虚拟货币数量</param>
    /// <param name="leftCoin">用户剩余虚拟货币数量</param>
    public static void sendCoin(string name, long coin, long leftCoin) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCCoin.gain(name, coinName, coin, leftCoin);
    }

    /// <summary>
    /// 消耗猫币
    /// </summary>
    /// <param name="name">消耗猫币所购买的物品标签</param>
    /// <param name="payCoin">消耗虚拟货币的数量</param>
    /// <param name="leftCoin">消耗之后剩余的虚拟货币余额</param>
    public static void lostCoin(string name, long payCoin, long leftCoin) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCCoin.lost(name, coinName, payCoin, leftCoin);
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="name">道具标签</param>
    /// <param name="num">购买数量</param>
    /// <param name="money">消费的虚拟货币总量</param>
    public static void buyTools(string name, int num, long money) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // A coin-priced purchase, counted in coinName under the shop category, with no charge
        // event.
        DCItem.buy(name, "道具", num, money, coinName, "商店");
    }
    public static void buyBoxTools(string name, int num, long money) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.buy(name, "礼盒", num, money, coinName, "商店");
    }
    public static void buyToolsNew(string name, int num, long money) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // SendPackage's gift handlers pass money 29 or 4. For 29 and name N, the label below reads
        // 付费_29,购买_N.
        DCVirtualCurrency.onChargeOnlySuccess(money, moneyType, payChannel);
        DCItem.buy(name, "礼包", num, money, moneyType, "新增礼包");
        DCCoin.gain("付费_"+money+",购买_"+name, moneyType, money, money);
        DCCoin.lost("付费_" + money + ",购买_" + name, moneyType, money, 0L);
    }

    /// <summary>
    /// 道具获取
    /// </summary>
    /// <param name="name">道具标签</param>
    /// <param name="num">获取数量</param>
    public static void getTools(string name, int num) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // Free item grants are recorded under a fixed reason and carry no price.
        DCItem.get(name, "道具", num, "赠送的道具");
    }
    public static void getBoxTools(string name,int num) {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        DCItem.get(name, "道具", num, "购买礼盒赠送的道具");
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    /// <param name="name">Tool.</param>
    /// <param name="num">Number.</param>
    /// <param name="price">Price.</param>
    public static void UseTools(string name, int num, double price) {	
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}
        Debug.Log("Umeng ------------- tools  --  name : " + name + " -- num : " + num);
        DCItem.consume(name, "道具", num, "使用");
    }

    /// <summary>
    /// Boss levels get a different name prefix. FailLevel and FinishLevel build names the same way,
    /// so their names match the begun level only when given the same number while isBoss is
    /// unchanged.
    /// </summary>
    public static void StartLevel(int level) {
		if (Application.platform==RuntimePlatform.WindowsEditor)
		{
			return;
		}
        Debug.Log("Umeng ------------- startLevel : "+level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.begin(level,"BOSS攻关"+level);
        }
        else
        DCLevels.begin(level,"攻关"+level);
    }

    /// <summary>
    /// Takes the level as a string but appends it exactly as StartLevel appends its int.
    /// </summary>
    public static void FailLevel(string level) {
		if (Application.platform==RuntimePlatform.WindowsEditor)
		{
			return;
		}
        Debug.Log("Umeng ------------- failLevel : " + level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.fail("BOSS攻关"+level, "任务未完成");
        }
        else
        DCLevels.fail("攻关"+level, "任务未完成");
    }

    public static void FinishLevel(string level) {
		if (Application.platform==RuntimePlatform.WindowsEditor)
		{
			return;
		}
        Debug.Log("Umeng ------------- finishLevel : " + level);
        if (CalScore.GetInstance.isBoss)
        {
            DCLevels.complete("BOSS攻关"+level);
        }
        else
        DCLevels.complete("攻关"+level);
    }
}
