/*
 * Tests the guild screens through a Harness, mostly from Hall, which gives the role team_id 1,
 * opens the guild and waits for the guild Oak. Open clicks a chain of paths, optionally waits for
 * a request code and then for a text, returning that screen; Sent polls the received requests for
 * a code carrying given parts. User, Team and Goods build the JSON fragments that replies are
 * assembled from, with fields derived from the ids so assertions can predict them. Invited walks
 * the guild copy to an accepted invitation for the theory test at the end.
 */
using Xunit;

/// <summary>The guild screens (J74–J85), opened from Home's guild button.</summary>
public class GuildTests
{
	static Harness Hall(System.Action<Harness> replies = null)
	{
		// Test replies are applied after the team id, so they add to this setup.
		var h = Harness.Home(x => { x.Role("team_id", "1"); replies?.Invoke(x); });
		h.Do("click V_MainScene/GuildBtn");
		Assert.Contains("GuildName \"Oak\"", h.WaitFor("GuildName \"Oak\""));
		return h;
	}

	/// <summary>
	/// Clicks every path in order, then, if sent is not null, waits for a request with that code,
	/// and finally waits for the shown text and returns the screen holding it.
	/// </summary>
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
		// The code is matched with a trailing space, so waiting for 36-1 never matches a 36-10
		// request; every part must appear somewhere in the same request.
		Assert.True(h.WaitUntil(() => h.Received.Exists(r => r.StartsWith("area " + code + " ") && System.Array.TrueForAll(parts, r.Contains))),
			code + " with " + string.Join(", ", parts) + " not received");
	}

	/// <summary>
	/// Level and strength come from the id's last digit: id "21" gives level 31 and strength 7100.
	/// </summary>
	static string User(string id, string name) => "\"userinfo\":{\"user_id\":\"" + id + "\",\"nickname\":\"" + name + "\",\"level\":\"3" + id[^1] + "\",\"gender\":\"1\",\"strength\":\"7" + id[^1] + "00\"}";

	/// <summary>
	/// Level and rank both equal the id, and the leader's user id is 9 followed by the id, e.g.
	/// team 5 led by user 95.
	/// </summary>
	static string Team(string id, string name, string leader) => "{\"id\":\"" + id + "\",\"name\":\"" + name + "\",\"level\":\"" + id + "\",\"rank\":\"" + id + "\",\"notice\":\"Hi\",\"members\":\"3\",\"maxmembers\":\"20\",\"strength\":\"9000\"," + User("9" + id, leader) + "}";

	[Fact]
	public void J74_GuildListSearchApplyRankingAndCreate()
	{
		using var h = Harness.Home(x => {
			x.Reply("area/36-3", "{\"code\":0,\"content\":{\"teamlist\":[" + Team("5", "Willow", "Ann") + "," + Team("6", "Birch", "Bo") + "]}}");
			x.Reply("area/36-7", "{\"code\":0,\"content\":{\"teaminfo\":{\"id\":\"1\"},\"purse\":{\"level\":\"60\",\"gold\":\"40\"}}}");
		});
		// The guild button lists guilds with 36-3; Birch, the second team, marks the list as
		// filled.
		string screen = Open(h, "36-3", "Name \"Birch\"", "V_MainScene/GuildBtn");
		Assert.Contains("LeaderName \"Ann\"", screen);
		Assert.Contains("Name \"Willow\"", screen);
		h.Do("click V_GuildCreate/Wrap/1/Btn");
		// Applying on row 1, Birch with id 6, must send 36-5 with apply and 6; the loose "6"
		// matches anywhere in the request.
		Sent(h, "36-5", "\"apply\"", "6");
		h.Do("type V_GuildCreate/SearchInput Wil");
		h.Do("click V_GuildCreate/SearchBtn");
		Sent(h, "36-3", "\"name\":\"Wil\"");
		Open(h, "40-3", "V_RankingWindow", "V_GuildCreate/RankingBtn");
		h.Do("click V_GuildCreate/CreateBtn");
		h.Do("type V_GuildCreate/GuildInputName Elm");
		h.Do("click V_GuildCreate/GoldCreateBtn");
		// Creating with gold sends name and type; the 36-7 reply carries team id 1, after which
		// the hall of Oak shows.
		Sent(h, "36-7", "\"name\":\"Elm\"", "\"type\":\"gold\"");
		Assert.Contains("GuildName \"Oak\"", h.WaitFor("GuildName \"Oak\""));
	}

	[Fact]
	public void J75_HallShowsTheGuildFromTheServer()
	{
		using var h = Hall();
		Assert.NotNull(h.WaitForRequest("area 36-2"));
		// The hall shows 1/20 members from the 36-2 reply.
		Assert.Contains("GuildNum \"1/20\"", h.Show());
	}

	[Fact]
	public void J76_BuildAsksForDonations() { using var h = Hall(); Open(h, "36-13", "V_GuildBuild", "V_GuildMain/ModuleBtns[0]"); }

	[Fact]
	public void J77_MembersAppointAndApplicationsAudit()
	{
		using var h = Hall(x => {
			x.Reply("area/36-10", "{\"code\":0,\"content\":{\"teammemberlist\":[{\"rank\":\"2\",\"worth\":\"80\"," + User("10006", "Player") + "},{\"rank\":\"0\",\"worth\":\"30\"," + User("21", "Lin") + "}]}}");
			x.Reply("area/36-11", "{\"code\":0,\"content\":{\"teamapplylist\":[{" + User("31", "Mei") + "},{" + User("32", "Tao") + "}]}}");
			x.Reply("area/36-12", "{\"code\":0,\"content\":{\"teamapplylist\":[{" + User("32", "Tao") + "}]}}");
		});
		// Manager menu entry 2 lists members with 36-10; Lin's row shows contribution 30 from its
		// worth.
		string screen = Open(h, "36-10", "MemberName \"Lin\"", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[2]");
		Assert.Contains("PersonalContribute \"30\"", screen);
		h.Do("click V_GuildMember/Grid/1/JunwuBtn");
		// Appointing Lin (row 1, user 21) through the third popup button sends 36-6.
		h.Do("click V_GuildMember/JunwuPop(Clone)/Btns[2]");
		Sent(h, "36-6", "\"type\":\"appoint\"", "\"user_id\":\"21\"");
		Open(h, "36-11", "Name \"Tao\"", "V_GuildMember/AuditBtn");
		h.Do("click V_GuildMember/AuditGrid/0/AgreenBtn");
		// Agreeing on row 0 sends Mei's user 31; the 36-12 reply lists only Tao, so Mei must leave
		// the list.
		Sent(h, "36-12", "\"type\":\"agree\"", "\"user_id\":\"31\"");
		Assert.True(h.WaitUntil(() => !h.Show().Contains("Name \"Mei\"")));
	}

	[Fact]
	public void J78_NoticeAndPasswordAreSent()
	{
		// The 36-8 reply is patched so the saved notice reads back as the text typed below.
		using var h = Hall(x => x.Patch("area/36-8", "Welcome", "Meet at dawn"));
		Open(h, null, "V_GuildInput", "V_GuildMain/AnnouncementBtn");
		h.Do("type V_GuildInput/Input[0] Meet at dawn");
		h.Do("click V_GuildInput/ConfirmBtn");
		Sent(h, "36-8", "\"notice\":\"Meet at dawn\"");
		Assert.Contains("Announcement \"Meet at dawn\"", h.WaitFor("Announcement \"Meet at dawn\""));
		Open(h, null, "V_ChangeguildPassword", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[1]");
		h.Do("type V_ChangeguildPassword/Input[0] xyz");
		h.Do("click V_ChangeguildPassword/ConfirmBtn");
		// The password goes out as a fixed 32-hex-digit hash of "xyz", not as the typed text.
		Sent(h, "36-14", "d16fb36f0911f878998c136191af705e");
	}

	[Fact]
	public void J78_DisbandSendsThePasswordHash()
	{
		using var h = Hall();
		Open(h, null, "V_GuildPasswordValid", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		h.Do("type V_GuildPasswordValid/Input[0] abc");
		Open(h, "36-4", "You have left the guild.", "V_GuildPasswordValid/ConfirmBtn");
		// As with the password change, the typed text is sent only as its hash.
		Assert.Contains("900150983cd24fb0d6963f7d28e17f72", h.WaitForRequest("area 36-4"));
	}

	[Fact]
	public void J78_WrongPasswordKeepsTheGuild()
	{
		using var h = Hall();
		// Set after setup: the disband reply is code 1, so the guild must stay.
		h.Reply("area/36-4", "{\"code\":1,\"content\":{}}");
		Open(h, null, "V_GuildPasswordValid", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		h.Do("type V_GuildPasswordValid/Input[0] wrong");
		Open(h, "36-4", "V_GuildMain", "V_GuildPasswordValid/ConfirmBtn");
		// A second's wait gives a late leave message time to appear before the check.
		h.Do("wait 1");
		string screen = h.Show();
		Assert.Contains("GuildName \"Oak\"", screen);
		Assert.DoesNotContain("You have left the guild.", screen);
	}

	[Fact]
	public void J78_LeaderCannotDisbandWhileOthersRemain()
	{
		// With two members the leader's disband entry only shows a message; the password dialog
		// never opens.
		using var h = Hall(x => x.Patch("area/36-2", "\"members\":\"1\"", "\"members\":\"2\""));
		Open(h, null, "can be disbanded only", "V_GuildMain/ManagerBtn", "V_GuildManager/BtnMenu[3]");
		Assert.DoesNotContain("V_GuildPasswordValid", h.Show());
	}

	[Fact]
	public void J78_OrdinaryMemberHasNoManagerButton()
	{
		// At rank 0 the hall offers the members button in place of the manager button.
		using var h = Hall(x => x.Patch("area/36-2", "\"rank\":\"2\"", "\"rank\":\"0\""));
		string screen = h.Show();
		Assert.Contains("MembersBtn", screen);
		Assert.DoesNotContain("ManagerBtn", screen);
	}

	[Fact]
	public void J79_MessagesListAndPost()
	{
		string list = "{\"code\":0,\"content\":{\"teammessagelist\":[{\"rank\":\"1\",\"content\":\"Hello all\",\"createtime\":\"1700000000\"," + User("21", "Lin") + "},{\"rank\":\"0\",\"content\":\"Boss at 8\",\"createtime\":\"1700000000\"," + User("22", "Kai") + "}]}}";
		using var h = Hall(x => {
			x.Reply("area/36-16", list);
			// The post reply swaps the first message for the new one, so after posting the old
			// text must be gone and the list redrawn from that reply.
			x.Reply("area/36-17", list.Replace("Hello all", "See you"));
		});
		string screen = Open(h, "36-16", "Content \"Boss at 8\"", "V_GuildMain/MessageBtn");
		Assert.Contains("Name \"Lin\"", screen);
		Assert.DoesNotContain("Rank[3]", screen);
		h.Do("type V_GuildMessage/Input See you");
		h.Do("click V_GuildMessage/MessageBtn");
		Sent(h, "36-17", "\"content\":\"See you\"");
		Assert.DoesNotContain("Content \"Hello all\"", h.WaitFor("Content \"See you\""));
	}

	[Fact]
	public void J80_DynamicsListTheGuildLog()
	{
		using var h = Hall(x => x.Reply("area/36-18", "{\"code\":0,\"content\":{\"teamloglist\":[{\"content\":\"Lin joined\"},{\"content\":\"Kai left\"}]}}"));
		// The log lines show by index, and the hall view is no longer on screen.
		string screen = Open(h, "36-18", "\"Kai left\"", "V_GuildMain/DynamicBtn");
		Assert.Contains("0 \"Lin joined\"", screen);
		Assert.DoesNotContain("V_GuildMain", screen);
	}

	/// <summary>
	/// Cost in contribution equals the id, every item allows five buys, and bought sets how many
	/// are already used.
	/// </summary>
	static string Goods(string id, string name, string bought) => "{\"id\":\"" + id + "\",\"name\":\"" + name + "\",\"rewarddata\":\"3|3001|1\",\"rebate\":\"0\",\"worth\":\"" + id + "\",\"consume_item_id\":\"\",\"needlevel\":\"1\",\"maxbuynums\":\"5\",\"buynums\":\"" + bought + "\"}";

	[Fact]
	public void J81_ShopListsGoodsAndExchanges()
	{
		using var h = Hall(x => {
			x.Reply("area/36-19", "{\"code\":0,\"content\":{\"teamstorelist\":[" + Goods("12", "Pill Pack", "0") + "," + Goods("15", "Tonic", "0") + "]}}");
			x.Reply("area/36-20", "{\"code\":0,\"content\":{\"purse\":{\"level\":\"60\",\"gold\":\"90\"},\"teammemberinfo\":{\"rank\":\"2\",\"worth\":\"35\"},\"rewards\":{},\"teamstorelist\":[" + Goods("12", "Pill Pack", "0") + "," + Goods("15", "Tonic", "2") + "]}}");
		});
		string screen = Open(h, "36-19", "ItemName \"Tonic\"", "V_GuildMain/ModuleBtns[2]");
		// 12 is Pill Pack's cost, from its id; the items have rebate 0, need level 1 and no gold
		// cost, so the discount badge, gold cost and level line stay hidden.
		Assert.Contains("CostDevote \"12\"", screen);
		Assert.DoesNotContain("DiscountPic", screen); // rebate 0, contribution only, needlevel reached
		Assert.DoesNotContain("GoldCostObj", screen);
		Assert.DoesNotContain("NeedLevel", screen);
		Assert.Contains("CurContribute \"50\"", screen);
		h.Do("click V_GuildShop/Grid/1/BuyBtn");
		Sent(h, "36-20", "\"id\":\"15\"");
		screen = h.WaitFor("CurContribute \"35\"");
		// Worked number: the 36-20 reply marks Tonic bought 2 of 5, leaving 3, and lowers
		// contribution from 50 to 35.
		Assert.Contains("Can buy 3 more", screen);
		Assert.Contains("RewardPop(Clone)", screen);
	}

	[Fact]
	public void J81_DiscountTabShowsTheOldAndNewPrice()
	{
		using var h = Hall();
		Open(h, "36-19", "ItemName \"Awakening Pill\"", "V_GuildMain/ModuleBtns[2]");
		// The discount tab sends 36-19 with type 2.
		string screen = Open(h, null, "CurrentCost \"40\"", "V_GuildShop/TabBtns[1]");
		Sent(h, "36-19", "\"type\":\"2\"");
		Assert.Contains("OriginalCost \"50\"", screen); // 40 at rebate 8
		Assert.Contains("DiscountPic [d8]", screen);
	}

	[Fact]
	public void J82_SkillsListFromTheServer() { using var h = Hall(); Open(h, "36-45", "SkillName \"Guild Attack\"", "V_GuildMain/ModuleBtns[1]"); }

	[Fact]
	public void J84_CopyStagesTeamsJoinCreateAndHire()
	{
		// {0} is filled with the team id: joining (43-5) answers team 12 and creating (43-3) team
		// 13, which the hire requests then carry.
		string captain = "{\"code\":0,\"content\":{\"id\":\"{0}\",\"teamcopy_id\":\"400101\",\"teams\":\"3\"}}";
		using var h = Hall(x => {
			// Edits the first stage's team count in the 43-1 reply to 4, shown as TeamNum.
			x.Edit("area/43-1", c => c["teamcopylist"][0]["teams"] = "4");
			x.Reply("area/43-2", "{\"code\":0,\"content\":{\"teamcopy_id\":\"400101\",\"teamcopyteamlist\":[{\"id\":\"11\"," + User("41", "Ann") + "},{\"id\":\"12\"," + User("42", "Bo") + "}]}}");
			x.Reply("area/43-5", captain.Replace("{0}", "12"));
			x.Reply("area/43-3", captain.Replace("{0}", "13"));
			x.Reply("area/43-6", "{\"code\":0,\"content\":{\"teamcopyhirelist\":[{" + User("51", "Fei") + "},{" + User("52", "Chao") + "}]}}");
		});
		string screen = Open(h, "43-1", "Name \"Tiger Pass\"", "V_GuildMain/ModuleBtns[4]");
		Assert.Contains("Name \"Bandit Camp\"", screen);
		Assert.Contains("TeamNum \"4\"", screen);
		screen = Open(h, "43-2", "CaptainName \"Bo\"", "V_GuildCopy/Grid/1/IconBtn");
		Assert.Contains("CopyName \"Bandit Camp\"", screen);
		// Joining row 1, Bo's team 12, opens the captain panel.
		h.Do("click V_GuildCopy/CopyPoint(Clone)/Grid/1/JoinBtn");
		Sent(h, "43-5", "\"team_copy_team_id\":\"12\"");
		Assert.Contains("CopyPoint_Captain(Clone)", h.WaitFor("CopyPoint_Captain(Clone)"));
		h.Do("click V_GuildCopy/CopyPoint_Captain(Clone)/ReturnBtn");
		Open(h, null, "CaptainName \"Ann\"", "V_GuildCopy/Grid/1/IconBtn");
		h.Do("click V_GuildCopy/CopyPoint(Clone)/CreateTeamBtn");
		Sent(h, "43-3", "\"teamcopy_id\":\"400101\"");
		// Hiring lists candidates with 43-6 for team 13, and the second hire button sends user 52,
		// Chao, who then shows as hired.
		Open(h, "43-6", "PlayerName \"Chao\"", "V_GuildCopy/CopyPoint_Captain(Clone)/HireBtn");
		Sent(h, "43-6", "\"team_copy_team_id\":\"13\"");
		h.Do("click V_GuildCopy/CopyPoint_Captain(Clone)/Grid/1/HireBtn");
		Sent(h, "43-7", "\"user_id\":\"52\"");
		Assert.True(h.WaitUntil(() => h.Show().Contains("HasHirePic")), h.Show());
	}

	[Fact]
	public void J85_GangFightAsksForThisWeeksEnemy()
	{
		using var h = Hall();
		// With an empty text, the wait and its Contains check accept any screen, so this only
		// waits for the 46-1 request.
		Open(h, "46-1", "", "V_GuildMain/GangFightBtn");
		// The gang-fight screen has no controller in the game, so the hall only goes away.
		Assert.True(h.WaitUntil(() => !h.Show().Contains("V_GuildMain")));
	}
	/// <summary>In the guild copy with its stage panel open, an invitation is pushed, listed (43-20) and the second team accepted (43-5).</summary>
	static Harness Invited(bool ownTeam)
	{
		var h = Hall(x => {
			x.Reply("area/43-20", "{\"code\":0,\"content\":{\"teamcopyinviteteamlist\":[{\"id\":\"21\"," + User("61", "Ann") + "},{\"id\":\"22\"," + User("62", "Bo") + "}]}}");
			x.Reply("area/43-5", "{\"code\":0,\"content\":{\"id\":\"22\",\"teamcopy_id\":\"400102\",\"teams\":\"2\"}}");
		});
		Open(h, "43-1", "Name \"Tiger Pass\"", "V_GuildMain/ModuleBtns[4]");
		Open(h, "43-2", "CopyPoint(Clone)", "V_GuildCopy/Grid/1/IconBtn");
		if (ownTeam)
			Open(h, "43-3", "CopyPoint_Captain(Clone)", "V_GuildCopy/CopyPoint(Clone)/CreateTeamBtn");
		// Set during the test, the push reply brings up the invitation popup.
		h.Reply("push/43-5", "{\"code\":0,\"content\":{}}");
		h.WaitFor("TeamCopyInvite(Clone)");
		string screen = Open(h, "43-20", "PlayerName \"Bo\"", "TeamCopyInvite(Clone)/CheckBtn");
		Assert.Contains("PlayerLevel \"31\"", screen);
		// Accepting the second invitation, Bo's team 22, sends 43-5 with that id.
		h.Do("click GuildCopyInviteMain/Grid/InvitationItem(Clone)#1/AcceptBtn");
		Sent(h, "43-5", "\"team_copy_team_id\":\"22\"");
		return h;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void J84_AcceptedInvitationOpensOneTeamPanelThatCloses(bool ownTeam)
	{
		using var h = Invited(ownTeam);
		string screen = h.WaitFor("CopyName \"Tiger Pass\"");
		// Whether or not a captain panel was already open, exactly one must show after accepting,
		// and the invitation list must be closed.
		Assert.Single(screen.Split('\n'), l => l.Contains("CopyPoint_Captain(Clone)"));
		Assert.DoesNotContain("GuildCopyInviteMain", screen);
		h.Do("click CopyPoint_Captain(Clone)/ReturnBtn");
		Assert.True(h.WaitUntil(() => !h.Show().Contains("CopyPoint_Captain(Clone)")));
		Assert.Contains("V_GuildCopy", h.Show());
	}

}
