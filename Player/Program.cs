// The Player: boots the game headless and reads commands (show, click, press, release, tap, type, drag, wait, quit) from stdin.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string dir = AppContext.BaseDirectory;
		string streaming = Path.Combine(dir, "StreamingAssets"), data = Path.Combine(dir, "PlayerData");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--streaming") streaming = args[++i];
			else if (args[i] == "--data") data = args[++i];
		}
		Host.Boot(streaming, data);
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Host.Do(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		Host.Shutdown();
		return 0;
	}
}
