/// <summary>
/// One day of the 30-day sign-in reward (InformationOfRewardInEveryDay.csv). rewardDescrition names
/// what the day gives by keywords (shuaxin, chuizi, hengshu, jiaohuan, wuxiao, energy: rewardNums
/// of it; money: rewardNums2 coins). rewardNameOfSprite is the item's icon (row 0's is the coin
/// icon), rewardNameOfSprite2 the day's button (shuzi_N for a coin day, jiangli_liwu for a gift).
/// </summary>
public class DataOfRewardEvery
{
	[CSVColumnAttributer("rewardDescrition")]
	public string rewardDescrition;
	[CSVColumnAttributer("rewardNums")]
	public int rewardNums;
	[CSVColumnAttributer("rewardNums2")]
	public int rewardNums2;
	[CSVColumnAttributer("rewardNameOfSprite")]
	public string rewardNameOfSprite;
	[CSVColumnAttributer("rewardNameOfSprite2")]
	public string rewardNameOfSprite2;
}
