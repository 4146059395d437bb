// Stand-in for the DataEye analytics SDK (DCVirtualCurrency, payments):
// records each call in DCAgent.Recorded.
public static class DCVirtualCurrency
{
	public static void onChargeOnlySuccess(long currencyAmount, string currencyType, string payType)
	{
		DCAgent.Record("DCVirtualCurrency.onChargeOnlySuccess", currencyAmount, currencyType, payType);
	}
}
