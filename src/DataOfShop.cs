/// <summary>
/// One row of the tool shop (InformationOfShop.csv): toolsNums of the tool toolsKey (a KeyType
/// number) for pricesNow coins. Three rows a tool, the first of them one piece at the unit price
/// (rows 0, 3, 6, 9, 12: GlobeData_UI.getIndexOfToolsInCSV).
/// </summary>
public class DataOfShop
{
	[CSVColumnAttributer("spriteName")]
	public string spriteName;
	[CSVColumnAttributer("toolsKey")]
	public int toolsKey;
	[CSVColumnAttributer("toolsNums")]
	public int toolsNums;
	[CSVColumnAttributer("pricesNow")]
	public string pricesNow;
	[CSVColumnAttributer("toolsOfPurchseDescriptions")]
	public string toolsOfPurchseDescriptions;
}
