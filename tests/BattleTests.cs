using System.IO;
using Xunit;

/// <summary>Jobs J60, J61, J66–J68: stage list and map, the fight request, the battle script's playback (a story
/// battle: the prologue), skipping, the result screens; and the script's words.</summary>
public class BattleTests
{
	static string Text(int code) => SceneConfig.instance()._root.getLanguageByCode(code);

	static string Reply(string code) => File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "replies/area/" + code + ".json"));

	/// <summary>A level-1 player goes from the first load straight into the prologue fight (17-2, point 1001).</summary>
	static Harness Prologue(string vip = "0", string fight = null)
	{
		var h = new Harness(false);
		h.Reply("area/11-1", Reply("11-1").Replace("\"level\":\"5\"", "\"level\":\"1\"").Replace("\"vip\":\"0\"", "\"vip\":\"" + vip + "\""));
		if (fight != null)
			h.Reply("area/17-2", fight);
		h.Boot();
		Assert.Contains("S2", h.WaitFor("S2"));
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#1/BgBtn");
		h.Do("click V_Login/StartBtn");
		return h;
	}

	const string Copies = "{\"code\":0,\"content\":{\"copylist\":[{\"copy_id\":\"1\",\"stars\":\"0\",\"passtime\":\"0\"}],\"elitecopylist\":[],\"activitycopylist\":[],\"elitecopy\":{}}}";
	const string Points = "{\"code\":0,\"content\":{\"multifights\":10,\"pointlist\":[{\"point_id\":\"1001\",\"copy_id\":\"1\",\"passtimes\":[],\"lasttime\":\"0\"}],\"boxstarlist\":[]}}";

	/// <summary>From Home: stage list, the first chapter's map, the first point's difficulty panel.</summary>
	static Harness Stage(string fight = null)
	{
		var h = new Harness(false);
		h.Reply("area/17-1", Copies);
		h.Reply("area/17-11", Points);
		if (fight != null)
			h.Reply("area/17-2", fight);
		h.Boot();
		Assert.Contains("S2", h.WaitFor("S2"));
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#1/BgBtn");
		h.Do("click V_Login/StartBtn");
		h.WaitFor("V_MainScene");
		h.Do("click V_GameMenu/DuplicateBtn");
		Assert.Contains("Yellow Turban Revolt", h.WaitFor("V_Duplicate"));
		h.Do("click V_Duplicate/ScrollviewList/1/BgClick");
		Assert.Contains("Name \"Village Gate\"", h.WaitFor("V_CopyPoint"));
		h.Do("click V_CopyPoint/PointParent/0/IconBtn");
		Assert.Contains("Coppers[0] \"290\"", h.WaitFor("PointDiffObj(Clone)"));
		return h;
	}

	[Fact]
	public void J60_J61_J67_StageFightPlaysAndWinReturnsToTheMap()
	{
		using var h = Stage();
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/Fight[0]");
		Assert.Contains("\"copy_id\":\"1\",\"point_id\":\"1001\",\"difficulty\":\"0\"", h.WaitForRequest("area 17-2"));
		Assert.Contains("NameLabel \"Zhang Fei\"", h.WaitFor("RoundText \"1/15\""));
		h.WaitFor("GotSiviler \"120\"");
		h.Do("click V_FightWin/ConfirmBtnClick");
		string screen = h.WaitFor("V_CopyPoint");
		Assert.DoesNotContain("V_Battle", screen);
	}

	[Fact]
	public void J68_LostStageFightOpensTheLoseScreen()
	{
		using var h = Stage(Reply("17-2").Replace("\"result\":true", "\"result\":false"));
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/Fight[0]");
		string screen = h.WaitFor("V_FightLose");
		Assert.Contains("V_FightLose", screen);
		Assert.DoesNotContain("V_FightWin", screen);
	}

	[Fact]
	public void ScriptWords()
	{
		var lexer = new FightLexer();
		lexer.run("map add \"aa 06\";// map\nset buff_clear \"\"; wait 0.1 ;");
		Assert.Equal(new[] { "map", "add", "aa 06", ";", "set", "buff_clear", "", ";", "wait", "0.1", ";" }, lexer.Words);
	}

	[Fact]
	public void J66_J67_PrologueStoryFightIsRequestedAndPlayedToTheWinScreen()
	{
		using var h = Prologue();
		string request = h.WaitForRequest("area 17-2");
		Assert.Contains("\"point_id\":\"1001\",\"difficulty\":\"-1\",\"count\":\"1\",\"round\":\"1\"", request);
		string screen = h.WaitFor("RoundText \"1/15\"");
		Assert.Contains("NameLabel \"Liu Bei\"", screen);
		Assert.Contains("NameLabel \"Zhang Fei\"", screen);
		screen = h.WaitFor("V_FightWin");
		Assert.Contains("GotSiviler \"120\"", h.WaitFor("GotSiviler \"120\""));
		Assert.DoesNotContain("Zhang Fei", screen);
	}

	[Fact]
	public void J67_SkipIsRefusedBeforeTheStageIsCleared()
	{
		using var h = Prologue();
		h.WaitFor("RoundText \"1/15\"");
		h.Do("click V_Battle/BackwardBt");
		Assert.Contains(Text(10029), h.Show());
	}

	[Fact]
	public void J67_SkipJumpsToTheResult()
	{
		using var h = Prologue(vip: "3");
		h.WaitFor("RoundText \"1/15\"");
		h.Do("click V_Battle/BackwardBt");
		string screen = h.WaitFor("V_FightWin");
		Assert.Contains("RoundText \"0/15\"", screen);
		Assert.Contains("Zhang Fei", screen);
	}
}
