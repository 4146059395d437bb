/// <summary>
/// A star reward tier (informationOfStarsReward.csv): at starsNumbers stars in all, numbersAdd of
/// the item named by rewardSpriteName (enegry, daoju_1..daoju_5).
/// </summary>
public class DataOfStarsReward
{
	[CSVColumnAttributer("starsNumbers")]
	public int starsNumbers;
	[CSVColumnAttributer("numbersAdd")]
	public int numbersAdd;
	[CSVColumnAttributer("rewardSpriteName")]
	public string rewardSpriteName;
}
