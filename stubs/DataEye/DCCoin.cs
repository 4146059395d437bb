// Stand-in for the DataEye analytics SDK (DCCoin, virtual coin events):
// records each call in DCAgent.Recorded.
public static class DCCoin
{
	public static void gain(string reason, string coinType, long gain, long total)
	{
		DCAgent.Record("DCCoin.gain", reason, coinType, gain, total);
	}

	public static void lost(string reason, string coinType, long lost, long total)
	{
		DCAgent.Record("DCCoin.lost", reason, coinType, lost, total);
	}
}
