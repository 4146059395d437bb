// Stand-in for the DataEye analytics SDK (DCLevels, level events):
// records each call in DCAgent.Recorded.
public static class DCLevels
{
	public static void begin(int levelId, string levelName)
	{
		DCAgent.Record("DCLevels.begin", levelId, levelName);
	}

	public static void complete(string levelName)
	{
		DCAgent.Record("DCLevels.complete", levelName);
	}

	public static void fail(string levelName, string reason)
	{
		DCAgent.Record("DCLevels.fail", levelName, reason);
	}
}
