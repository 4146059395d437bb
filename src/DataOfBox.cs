/// <summary>
/// One box of the shop (InformationOfBox.csv): a set of tools for pricesNow coins, so many of each
/// tool.
/// </summary>
public class DataOfBox
{
	[CSVColumnAttributer("spriteName")]
	public string spriteName;
	[CSVColumnAttributer("shuaxinNums")]
	public int shuaxinNums;
	[CSVColumnAttributer("chuiziNums")]
	public int chuiziNums;
	[CSVColumnAttributer("jiaohuanNums")]
	public int jiaohuanNums;
	[CSVColumnAttributer("hengshuNums")]
	public int hengshuNums;
	[CSVColumnAttributer("jewelNums")]
	public int jewelNums;
	[CSVColumnAttributer("pricesNow")]
	public string pricesNow;
	[CSVColumnAttributer("toolsOfPurchseDescriptions")]
	public string toolsOfPurchseDescriptions;
}
