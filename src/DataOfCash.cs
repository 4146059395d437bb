/// <summary>
/// One coin pack (InformationOfCash.csv): cashAdd coins for pricesNow yuan by SMS. Row n is paid
/// with pay code 00(n+1) (GlobeData_UI.sendPay_DIANXIN picks it from the price: 2, 6 or 18).
/// </summary>
public class DataOfCash
{
	[CSVColumnAttributer("spriteName")]
	public string spriteName;
	[CSVColumnAttributer("cashAdd")]
	public int cashAdd;
	[CSVColumnAttributer("pricesNow")]
	public string pricesNow;
	[CSVColumnAttributer("toolsOfPurchseDescriptions")]
	public string toolsOfPurchseDescriptions;
}
