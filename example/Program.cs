// The start: loads a scene of the game on the engine stand-in and plays typed commands, as a player's taps would.
// Usage: dotnet run --project example -- [--prefs FILE] [SCENE]   (commands on standard input; see README)
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null, scene = "Senaryo";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else scene = args[i];
		}
		var host = new Host();
		if (prefs != null) host.LoadPrefs(prefs);
		string loaded = host.Load(scene);
		if (loaded != "")
		{
			Console.WriteLine(loaded);
			return 1;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = host.Run(line);
			if (output == null) break;
			if (output.Length > 0) Console.WriteLine(output);
		}
		if (prefs != null) host.SavePrefs(prefs);
		return 0;
	}
}
