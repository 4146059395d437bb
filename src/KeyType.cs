/// <summary>
/// The saved counts of GlobeData_UI, in the order of its dataInt_keys (tools, coins, energy,
/// infinite energy), then the two pay kinds for continuing after a lost level.
/// </summary>
public enum KeyType
{
	TOOLS_SHUAXIN = 0,
	TOOLS_CHUIZI = 1,
	TOOLS_JIAOHUAN = 2,
	TOOLS_HENGSHU = 3,
	TOOLS_JEWEL = 4,
	MONEY = 5,
	ENERGY = 6,
	ENERGY_INFINITE = 7,
	LoseStep,
	LoseTime
}
