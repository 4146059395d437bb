// Stand-in for the DataEye analytics SDK (DCAgent): no reporting, each call is recorded in Recorded
// and logged (Debug.Log).
using System.Collections.Generic;

public static class DCAgent
{
	// Every analytics call of the DC* stand-ins, in order, as "Class.method arg1 arg2 ...".
	public static readonly List<string> Recorded = new List<string>();

	internal static void Record(string call, params object[] args)
	{
		string record = args.Length == 0 ? call : call + " " + string.Join(" ", args);
		Recorded.Add(record);
		UnityEngine.Debug.Log("[DataEye] " + record);
	}

	public static void setReportMode(DCReportMode mode)
	{
		Record("DCAgent.setReportMode", mode);
	}

	public static void onResume()
	{
		Record("DCAgent.onResume");
	}

	public static void onPause()
	{
		Record("DCAgent.onPause");
	}
}
