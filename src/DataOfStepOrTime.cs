/// <summary>
/// The continue offer after a lost level (InformationOfStepAndTime.csv): stepAddNums moves for
/// stepPrice coins, or timeAddNums seconds for timePrice coins; the descriptions follow a "+".
/// </summary>
public class DataOfStepOrTime
{
	[CSVColumnAttributer("stepAddNums")]
	public int stepAddNums;
	[CSVColumnAttributer("timeAddNums")]
	public int timeAddNums;
	[CSVColumnAttributer("stepPrice")]
	public int stepPrice;
	[CSVColumnAttributer("timePrice")]
	public int timePrice;
	[CSVColumnAttributer("stepDescription")]
	public string stepDescription;
	[CSVColumnAttributer("timeDescription")]
	public string timeDescription;
}
