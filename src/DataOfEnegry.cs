/// <summary>
/// An energy purchase (InformationOfEnegry.csv): addNums for price coins. Row 1 is the energy
/// pack, row 2 the infinite energy (addNums its days).
/// </summary>
public class DataOfEnegry
{
	[CSVColumnAttributer("addNums")]
	public int addNums;
	[CSVColumnAttributer("price")]
	public int price;
}
