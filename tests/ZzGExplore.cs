using System.IO;
using System.Linq;
using Xunit;

public class ZzGExplore
{
	[Fact]
	public void Explore()
	{
		var err = new StreamWriter("/tmp/g/err.txt"); err.AutoFlush = true; System.Console.SetError(err);
		using var h = new Harness(false);
		h.Reply("area/18-1", File.ReadAllText("/work/main/stubs/GameServer/replies/area/18-1.json").Replace("\"equipdata\":\"\"", "\"equipdata\":[]").Replace("\"treasuredata\":\"\"", "\"treasuredata\":[]"));
		string mods = "{" + string.Join(",", "activitycopy arena aster bag bossfight chat dailytask destiny dress elitecopy equip fightsoul friend mail pet recharge store team tower star luckystar".Split(' ').Select(m => "\"" + m + "\":\"1\"")) + "}";
		h.Reply("area/11-1", File.ReadAllText("/work/main/stubs/GameServer/replies/area/11-1.json").Replace("\"modules\":{}", "\"modules\":" + mods));
		h.Boot();
		h.WaitFor("S2");
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#1/BgBtn");
		h.Do("click V_Login/StartBtn");
		h.WaitFor("V_MainScene");
		h.Do("wait 1");
		var o = new StringWriter();
		foreach (string b in File.ReadAllLines("/tmp/g/clicks.txt"))
		{
			if (b == "") continue;
			if (b == "HOME") { var r = SceneConfig.instance()._root; r.MVCManagerInc.add_control_json(r.MVCConfig["Home"]); h.Do("wait 0.5"); continue; }
			err.WriteLine("#### " + b);
			o.WriteLine("#### " + b + " -> " + h.Do(b));
			h.Do("wait 1");
			string s = h.Show();
			var keep = new System.Collections.Generic.List<string>(); bool on = false;
			string[] basis = {"Camera","NoticePanel","V_MainScene","V_PeopleInfo","V_GameMenu","V_SystemNotice"};
			foreach (string l in s.Split('\n')) { if (!l.StartsWith(" ")) { on = !basis.Contains(l.Trim()); keep.Add(l); } else if (on) keep.Add(l); }
			o.WriteLine(string.Join("\n", keep));
		}
		o.WriteLine("----\n" + string.Join("\n", h.Received));
		File.WriteAllText("/tmp/g/home.txt", o.ToString());
	}
}
