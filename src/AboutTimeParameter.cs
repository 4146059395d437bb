using UnityEngine;
using System;

/// <summary>
/// Game speed and the times that come from the game's server.
/// </summary>
public class AboutTimeParameter
{
	public static void changeTimeScale(float scale)
	{
		Time.timeScale = scale;
	}

	/// <summary>
	/// A Java time (milliseconds since 1970-01-01 UTC) as the ticks of the same local time, so that
	/// new DateTime(ticks) compares with DateTime.Now.
	/// </summary>
	public static long getTicksJavaToCsharp(long javaMillis)
	{
		DateTime time1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return time1970.AddMilliseconds(javaMillis).ToLocalTime().Ticks;
	}
}
