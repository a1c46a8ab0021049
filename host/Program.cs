using System;

// Starts the game: `dotnet run --project host [-- WIDTHxHEIGHT]`, then one command a line
public static class Program
{
	public static void Main(string[] args)
	{
		int width = 1280, height = 720;
		if (args.Length > 0 && args[0].Split('x') is { Length: 2 } s) { width = int.Parse(s[0]); height = int.Parse(s[1]); }
		var host = new Host(width, height);
		host.Wait(2);
		Console.Write(host.Command("screen"));
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			Console.Write(host.Command(line));
		}
		if (!host.Quit) host.Command("quit");
	}
}
