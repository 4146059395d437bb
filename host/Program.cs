/*
 * Parses the switches into HostOptions, exiting with 2 and a usage line on any unrecognised one,
 * then starts the host echoing printed lines to the console and runs each standard-input line
 * until input ends or the game quits.
 */
using System;

// The game's start: ./play [--prefs FILE] [--offline] [--log], then commands on standard input.
static class Program
{
	static int Main(string[] args)
	{
		HostOptions options = new HostOptions();
		for (int k = 0; k < args.Length; k++)
		{
			if (args[k] == "--prefs" && k + 1 < args.Length)
				options.PrefsPath = args[++k];
			else if (args[k] == "--offline")
				options.Offline = true;
			else if (args[k] == "--log")
				options.Log = true;
			else
			{
				Console.Error.WriteLine("usage: play [--prefs FILE] [--offline] [--log] < commands");
				return 2;
			}
		}
		HostRunner runner = HostRunner.Start(options, Console.WriteLine);
		string line;
		while (!runner.Ended && (line = Console.ReadLine()) != null)
			runner.Run(line);
		return 0;
	}
}
