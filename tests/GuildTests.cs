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

	[Fact]
	public void J74_WithoutGuildTheListAndCreatePanelOpen()
	{
		using var h = Harness.Home();
		Open(h, null, "V_GuildCreate", "V_MainScene/GuildBtn");
		Open(h, null, "GuildInputName", "V_GuildCreate/CreateBtn");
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
