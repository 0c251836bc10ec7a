using System.IO;
using System.Linq;
using Xunit;

public class ZzGExplore
{
	[Fact]
	public void Explore()
	{
		var err = new StreamWriter("/tmp/g/err.txt"); err.AutoFlush = true; System.Console.SetError(err);
		using var h = HomeTests.Home(x => x.Reply("area/18-1", File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies", "area", "18-1.json")).Replace("],\"petlist\"", ",{\"action\":\"insert\",\"id\":\"3\",\"hero_id\":\"1003\",\"lockon\":\"0\",\"position\":\"-1\",\"starlevel\":\"0\",\"strengthlevel\":\"1\",\"strengthexp\":\"0\",\"strengthexps\":\"0\",\"strengthcoppers\":\"0\",\"forwardlevel\":\"0\",\"forwardcoppers\":\"0\",\"fate_id\":\"0\",\"fateexp\":\"0\",\"equipdata\":[],\"treasuredata\":[],\"fightsouldata\":[],\"dressdata\":[],\"destinydata\":\"\",\"equiprefinedata\":\"\",\"herogrowdata\":[]}],\"petlist\"")));
		var o = new StringWriter();
		foreach (string b in File.ReadAllLines("/tmp/g/clicks.txt"))
		{
			if (b == "") continue;
			if (b == "HOME") { var r = SceneConfig.instance()._root; r.MVCManagerInc.add_control_json(r.MVCConfig["Home"]); h.Do("wait 0.5"); continue; }
			err.WriteLine("#### " + b);
			o.WriteLine("#### " + b + " -> " + h.Do(b));
			h.Do("wait 1");
			o.WriteLine(h.Show());
		}
		o.WriteLine("----\n" + string.Join("\n", h.Received));
		File.WriteAllText("/tmp/g/home.txt", o.ToString());
	}
}
