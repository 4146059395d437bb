// Stand-in for the DataEye analytics SDK (DCItem, item events):
// records each call in DCAgent.Recorded.
public static class DCItem
{
	public static void buy(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint)
	{
		DCAgent.Record("DCItem.buy", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint);
	}

	public static void get(string itemId, string itemType, int itemCount, string reason)
	{
		DCAgent.Record("DCItem.get", itemId, itemType, itemCount, reason);
	}

	public static void consume(string itemId, string itemType, int itemCount, string reason)
	{
		DCAgent.Record("DCItem.consume", itemId, itemType, itemCount, reason);
	}
}
