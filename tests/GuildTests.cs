using Xunit;

/// <summary>Issue 12: the guild screens (J74–J85), opened from Home's guild button.</summary>
public class GuildTests
{
	static Harness Hall(System.Action<Harness> replies = null)
	{
		var h = Harness.Home(x => { x.Role("team_id", "1"); replies?.Invoke(x); });
		h.Do("click V_MainScene/GuildBtn");
		Assert.Contains("GuildName \"Oak\"", h.WaitFor("GuildName \"Oak\""));
		return h;
	}

	static string Open(Harness h, string sent, string shown, params string[] paths)
	{
		foreach (string p in paths)
			h.Do("click " + p);
		if (sent != null)
			Assert.NotNull(h.WaitForRequest("area " + sent));
		string screen = h.WaitFor(shown);
		Assert.Contains(shown, screen);
		return screen;
	}

	/// <summary>Waits until the server received a request of that code holding every part.</summary>
	static void Sent(Harness h, string code, params string[] parts)
	{
		Assert.True(h.WaitUntil(() => h.Received.Exists(r => r.StartsWith("area " + code + " ") && System.Array.TrueForAll(parts, r.Contains))),
			code + " with " + string.Join(", ", parts) + " not received");
	}

	static string User(string id, string name) => "\"userinfo\":{\"user_id\":\"" + id + "\",\"nickname\":\"" + name + "\",\"level\":\"3" + id[^1] + "\",\"gender\":\"1\",\"strength\":\"7" + id[^1] + "00\"}";

	static string Team(string id, string name, string leader) => "{\"id\":\"" + id + "\",\"name\":\"" + name + "\",\"level\":\"" + id + "\",\"rank\":\"" + id + "\",\"notice\":\"Hi\",\"members\":\"3\",\"maxmembers\":\"20\",\"strength\":\"9000\"," + User("9" + id, leader) + "}";

	[Fact]
	public void J74_GuildListSearchApplyRankingAndCreate()
	{
		using var h = Harness.Home(x => {
			x.Reply("area/36-3", "{\"code\":0,\"content\":{\"teamlist\":[" + Team("5", "Willow", "Ann") + "," + Team("6", "Birch", "Bo") + "]}}");
			x.Reply("area/36-7", "{\"code\":0,\"content\":{\"teaminfo\":{\"id\":\"1\"},\"purse\":{\"gold\":\"40\"}}}");
		});
		string screen = Open(h, "36-3", "Name \"Birch\"", "V_MainScene/GuildBtn");
		Assert.Contains("LeaderName \"Ann\"", screen);
		Assert.Contains("Name \"Willow\"", screen);
		h.Do("click V_GuildCreate/Wrap/1/Btn");
		Sent(h, "36-5", "\"apply\"", "6");
		h.Do("type V_GuildCreate/SearchInput Wil");
		h.Do("click V_GuildCreate/SearchBtn");
		Sent(h, "36-3", "\"name\":\"Wil\"");
		Open(h, "40-3", "V_RankingWindow", "V_GuildCreate/RankingBtn");
		h.Do("click V_GuildCreate/CreateBtn");
		h.Do("type V_GuildCreate/GuildInputName Elm");
		h.Do("click V_GuildCreate/GoldCreateBtn");
		Sent(h, "36-7", "\"name\":\"Elm\"", "\"type\":\"gold\"");
		Assert.Contains("GuildName \"Oak\"", h.WaitFor("GuildName \"Oak\""));
	}

	[Fact]
	public void J75_HallShowsTheGuildFromTheServer()
	{
		using var h = Hall();
		Assert.NotNull(h.WaitForRequest("area 36-2"));
		Assert.Contains("GuildNum \"1/20\"", h.Show());
	}

	[Fact]
	public void J76_BuildAsksForDonations() { using var h = Hall(); Open(h, "36-13", "V_GuildBuild", "V_GuildMain/ModuleBtns[0]"); }

	[Fact]
	public void J77_MembersOpenFromTheManagerMenu() { using var h = Hall(); Open(h, null, "MemberPanel", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[2]"); }

	[Fact]
	public void J78_DisbandSendsThePasswordHash()
	{
		using var h = Hall();
		Open(h, null, "V_GuildPasswordValid", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		h.Do("type V_GuildPasswordValid/Input[0] abc");
		Open(h, "36-4", "You have left the guild.", "V_GuildPasswordValid/ConfirmBtn");
		Assert.Contains("900150983cd24fb0d6963f7d28e17f72", h.WaitForRequest("area 36-4"));
	}

	[Fact]
	public void J78_WrongPasswordKeepsTheGuild()
	{
		using var h = Hall();
		h.Reply("area/36-4", "{\"code\":1,\"content\":{}}");
		Open(h, null, "V_GuildPasswordValid", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		h.Do("type V_GuildPasswordValid/Input[0] wrong");
		Open(h, "36-4", "V_GuildMain", "V_GuildPasswordValid/ConfirmBtn");
		h.Do("wait 1");
		string screen = h.Show();
		Assert.Contains("GuildName \"Oak\"", screen);
		Assert.DoesNotContain("You have left the guild.", screen);
	}

	[Fact]
	public void J78_LeaderCannotDisbandWhileOthersRemain()
	{
		using var h = Hall(x => x.Patch("area/36-2", "\"members\":\"1\"", "\"members\":\"2\""));
		Open(h, null, "can be disbanded only", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		Assert.DoesNotContain("V_GuildPasswordValid", h.Show());
	}

	[Fact]
	public void J78_OrdinaryMemberHasNoManagerButton()
	{
		using var h = Hall(x => x.Patch("area/36-2", "\"rank\":\"2\"", "\"rank\":\"0\""));
		string screen = h.Show();
		Assert.Contains("MembersBtn", screen);
		Assert.DoesNotContain("ManagerBtn", screen);
	}

	[Fact]
	public void J79_MessageBoardOpensAndCloses()
	{
		using var h = Hall();
		Open(h, null, "V_GuildMessage", "V_GuildMain/MessageBtn");
		h.Do("click V_GuildMessage/CloseBtn");
		Assert.True(h.WaitUntil(() => !h.Show().Contains("V_GuildMessage")));
	}

	[Fact]
	public void J80_DynamicsOpenInPlaceOfTheHall() { using var h = Hall(); Assert.DoesNotContain("V_GuildMain", Open(h, null, "V_GuildMove", "V_GuildMain/DynamicBtn")); }

	[Fact]
	public void J81_ShopShowsContribution() { using var h = Hall(); Assert.Contains("CurContribute \"50\"", Open(h, null, "V_GuildShop", "V_GuildMain/ModuleBtns[2]")); }

	[Fact]
	public void J82_SkillsListFromTheServer() { using var h = Hall(); Open(h, "36-45", "SkillName \"Guild Attack\"", "V_GuildMain/ModuleBtns[1]"); }

	[Fact]
	public void J84_CopyStageOpensItsEntryPanel()
	{
		using var h = Hall();
		Open(h, "43-1", "LeftTimes \"3/3\"", "V_GuildMain/ModuleBtns[4]");
		Open(h, "43-2", "CopyPoint(Clone)", "V_GuildCopy/Grid/1/IconBtn");
	}

	[Fact]
	public void J85_GangFightAsksForThisWeeksEnemy()
	{
		using var h = Hall();
		Open(h, "46-1", "", "V_GuildMain/GangFightBtn");
		// The gang-fight screen has no controller in the game, so the hall only goes away.
		Assert.True(h.WaitUntil(() => !h.Show().Contains("V_GuildMain")));
	}
}
