// Starts the game in the console: dotnet run --project host [-- --platform Android|IPhonePlayer|WP8Player]
// Commands come one a line from standard input; PlayerPrefs are kept in playerprefs.txt.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		int at = Array.IndexOf(args, "--platform");
		if (at >= 0 && (at + 1 >= args.Length || !Enum.TryParse(args[at + 1], out platform)))
		{
			Console.WriteLine("--platform takes one of: " + string.Join(", ", Enum.GetNames<RuntimePlatform>()));
			return 1;
		}

		GameHost host = new GameHost(platform, "playerprefs.txt");
		Console.WriteLine(host.Describe());
		string line;
		while (host.Running && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(host.Run(line));
		}
		return 0;
	}
}
