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
	// The game's error output for this run: a test whose run logs an exception fails at its next command.
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	/// <summary>Sets the replies (the defaults as the replies action leaves them), then boots.</summary>
	public Harness(Action<Harness> replies = null)
	{
		Console.SetError(TextWriter.Synchronized(errors));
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
		replies?.Invoke(this);
		Host.Boot(streaming, Path.Combine(dir, "data"));
	}

	/// <summary>Boots and enters Home as the default role (level 60, VIP 0, every module open), announcements closed.</summary>
	public static Harness Home(Action<Harness> replies = null)
	{
		var h = new Harness(replies);
		h.Enter();
		Assert.Contains("V_MainScene", h.WaitFor("V_MainScene", 20));
		h.Do("click V_Announce/CloseBtn");
		return h;
	}

	/// <summary>Waits for the area list, picks the area at row and presses start.</summary>
	public void Enter(int row = 1)
	{
		Assert.Contains("S2", WaitFor("S2"));
		Do("click V_Login/AreaGrid/AreaItem(Clone)#" + row + "/BgBtn");
		Do("click V_Login/StartBtn");
	}

	/// <summary>Replaces (or adds) a reply file, e.g. Reply("http/public/init", "{...}"); takes effect at once.</summary>
	public void Reply(string name, string text)
	{
		string path = Path.Combine(dir, "replies", name + ".json");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	/// <summary>A reply's text as it stands for this run.</summary>
	public string Text(string name) => File.ReadAllText(Path.Combine(dir, "replies", name + ".json"));

	/// <summary>Replaces text (which must be there) in a reply.</summary>
	public void Patch(string name, string from, string to)
	{
		Assert.Contains(from, Text(name));
		Reply(name, Text(name).Replace(from, to));
	}

	/// <summary>Edits a reply's content.</summary>
	public void Edit(string name, Action<JsonNode> edit)
	{
		var n = JsonNode.Parse(Text(name));
		edit(n["content"]);
		Reply(name, n.ToJsonString());
	}

	/// <summary>Adds an item row to the bag (reply 13-1).</summary>
	public void Item(string row) => Patch("area/13-1", "],\"iteminfolist\"", "," + row + "],\"iteminfolist\"");

	/// <summary>Sets userinfo fields of the role (reply 11-1), given as name, value pairs.</summary>
	public void Role(params string[] pairs) => Edit("area/11-1", c => {
		for (int i = 0; i < pairs.Length; i += 2)
			c["userinfo"][pairs[i]] = pairs[i + 1];
	});

	/// <summary>Sets the copy and point replies to the first chapter with its first point, passed or not (passed, the server lists the next chapter too).</summary>
	public void Copies(bool passed)
	{
		Reply("area/17-1", "{\"code\":0,\"content\":{\"copylist\":[{\"copy_id\":\"1\",\"stars\":\"" + (passed ? "3\",\"passtime\":\"1" : "0\",\"passtime\":\"0") + "\"}" + (passed ? ",{\"copy_id\":\"2\",\"stars\":\"0\",\"passtime\":\"0\"}" : "") + "],\"elitecopylist\":[],\"activitycopylist\":[],\"elitecopy\":{}}}");
		Reply("area/17-11", "{\"code\":0,\"content\":{\"multifights\":10,\"pointlist\":[{\"point_id\":\"1001\",\"copy_id\":\"1\",\"passtimes\":[" + (passed ? "\"1\"" : "") + "],\"lasttime\":\"0\"}],\"boxstarlist\":[]}}");
	}

	/// <summary>From Home through the stage list (chapter at row) and its map to the first point's difficulty panel.</summary>
	public string Stage(string row = "1")
	{
		Do("click V_GameMenu/DuplicateBtn");
		Assert.Contains("Yellow Turban Revolt", WaitFor("V_Duplicate"));
		Do("click V_Duplicate/ScrollviewList/" + row + "/BgClick");
		Assert.Contains("Name \"Village Gate\"", WaitFor("V_CopyPoint"));
		Do("click V_CopyPoint/PointParent/0/IconBtn");
		return WaitFor("PointDiffObj(Clone)");
	}

	public string Do(string command)
	{
		string output = Host.Do(command);
		string log = errors.ToString();
		int at = log.IndexOf("Exception:");
		if (at >= 0)
			Assert.Fail("The game logged an exception (at \"" + command + "\"):\n" + log.Substring(log.LastIndexOf('\n', at) + 1, Math.Min(2000, log.Length - log.LastIndexOf('\n', at) - 1)));
		return output;
	}

	public string Show() => Do("show");

	public List<string> Received => Server.Received;

	/// <summary>Runs the game until the predicate holds; false after that many real seconds.</summary>
	public bool WaitUntil(Func<bool> done, double seconds = 10)
	{
		var clock = Stopwatch.StartNew();
		while (!done()) {
			if (clock.Elapsed.TotalSeconds > seconds)
				return false;
			Do("wait 0.1");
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
		Console.SetError(stderr);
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
