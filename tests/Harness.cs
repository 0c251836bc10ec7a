using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using GameServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One program run for a test: the server stand-in on free loopback ports with the default
/// replies (plus the test's own, set with Reply), the game booted through the Player host
/// against a copy of StreamingAssets whose MainServerURL names that server.
/// </summary>
public sealed class Harness : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid().ToString("N"));
	public readonly Server Server;

	public Harness(bool boot = true)
	{
		string bin = AppContext.BaseDirectory;
		Copy(Path.Combine(bin, "replies"), Path.Combine(dir, "replies"));
		Server = new Server(Path.Combine(dir, "replies"), 0, 0);
		Server.Start();
		string streaming = Path.Combine(dir, "StreamingAssets");
		Copy(Path.Combine(bin, "StreamingAssets"), streaming);
		string config = Path.Combine(streaming, "Config.json");
		JsonNode node = JsonNode.Parse(File.ReadAllText(config));
		node["MainServerURL"] = "http://127.0.0.1:" + Server.HttpPort + "/";
		File.WriteAllText(config, node.ToJsonString());
		if (boot)
			Boot();
	}

	public void Boot()
	{
		Host.Boot(Path.Combine(dir, "StreamingAssets"), Path.Combine(dir, "data"));
	}

	/// <summary>Replaces (or adds) a reply file, e.g. Reply("http/public/init", "{...}"); takes effect at once.</summary>
	public void Reply(string name, string text)
	{
		string path = Path.Combine(dir, "replies", name + ".json");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	public string Do(string command) => Host.Do(command);

	public string Show() => Host.Do("show");

	public List<string> Received => Server.Received;

	/// <summary>Runs the game until the predicate holds; false after that many real seconds.</summary>
	public bool WaitUntil(Func<bool> done, double seconds = 10)
	{
		var clock = Stopwatch.StartNew();
		while (!done()) {
			if (clock.Elapsed.TotalSeconds > seconds)
				return false;
			Host.Do("wait 0.1");
			Thread.Sleep(5);
		}
		return true;
	}

	/// <summary>Waits until the screen shows the text and returns the screen.</summary>
	public string WaitFor(string text, double seconds = 10)
	{
		string screen = null;
		WaitUntil(() => (screen = Show()).Contains(text), seconds);
		return screen;
	}

	/// <summary>Waits until the server has received a request starting with the prefix and returns it.</summary>
	public string WaitForRequest(string prefix, double seconds = 10)
	{
		string hit = null;
		WaitUntil(() => (hit = Received.FirstOrDefault(r => r.StartsWith(prefix))) != null, seconds);
		return hit;
	}

	public void Dispose()
	{
		Host.Shutdown();
		Server.Stop();
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
			string target = Path.Combine(to, Path.GetRelativePath(from, f));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(f, target, true);
		}
	}
}
