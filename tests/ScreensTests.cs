/*
 * Checks that entering and leaving screens lands on the expected screen. Each test starts at Home,
 * opens screens by clicks, and checks which screen names do or do not appear in the rendered tree
 * after returning. The local Open waits for text and asserts it, unlike ModesTests.Open, which
 * waits for a request. A name followed by "\n" matches a node that ends at that name, not one
 * whose name only starts with it, and leading spaces such as "  zhuwei[3]" pin a node to one
 * indent depth.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>MVC entries that keep what their screens reach, and the screens they open or leave out.</summary>
public class ScreensTests
{
	/// <summary>Clicks each path in turn and returns the screen once it shows the text.</summary>
	static string Open(Harness h, string shown, params string[] paths)
	{
		foreach (string p in paths)
			h.Do("click " + p);
		// WaitFor returns the screen it saw, so callers assert on that snapshot and not on a later
		// one.
		string screen = h.WaitFor(shown);
		Assert.Contains(shown, screen);
		return screen;
	}

	[Fact]
	public void J112_ClaimingAMailKeepsHomeToGoBackTo()
	{
		// Renaming the stock "Compensation" mail gives a unique text to wait on.
		using var h = Harness.Home(x => x.Patch("area/21-1", "\"Compensation\"", "\"Tower prize\""));
		Open(h, "Tower prize", "V_MainScene/RewardCenter");
		// Row #1 is the second mail, and 21-7 carries its user_mail_id 2.
		h.Do("click V_RewardCenter/Grid/Item(Clone)#1/RecieveBtn");
		Assert.Contains("\"user_mail_id\":\"2\"", h.WaitForRequest("area 21-7"));
		// No clicks are passed here; this only waits for the reward window the claim opens.
		Open(h, "RewardWindow(Clone)");
		Assert.Contains("V_MainScene", Open(h, "V_GameMenu", "V_RewardCenter/CloseBtn"));
	}

	[Fact]
	public void J122_ScoreExchangeListsTheRowsAndReturnsToTheEvent()
	{
		// Two exchange rows replace the reply's list, and the first row's cost of 40 is what
		// CostScore shows.
		using var h = Harness.Home(x => x.Edit("area/38-26", c => c["exchangelist"] = JsonNode.Parse(
			"[{\"rewarddata\":\"3|3001|1\",\"cost\":\"40\"},{\"rewarddata\":\"2|2001|1\",\"cost\":\"90\"}]")));
		// Hub item #21 is the hero event that shows Sun Shangxiang.
		Open(h, "Sun Shangxiang", "V_MainScene/WonderfulActivityBtn", "V_WonderfulActivity/Grid/Item(Clone)#21/IconBtn");
		string s = Open(h, "V_HeroScoreExchge", "V_HeroIncoming/ScoreExchangeBtn");
		Assert.Contains("Iron Sword", s);
		Assert.Contains("CostScore \"40\"", s);
		s = Open(h, "V_WonderfulActivity", "V_HeroScoreExchge/ReturnBtn");
		// Return leaves the exchange screen entirely instead of keeping it under the hub.
		Assert.DoesNotContain("V_HeroScoreExchge", s);
		Assert.Contains("V_MainScene", Open(h, "V_MainScene", "V_GameMenu/HomeBtn"));
	}

	[Fact]
	public void J130_HubPageNotInTheFirstCommitLeavesTheHubAndItsMenu()
	{
		using var h = Harness.Home();
		Open(h, "V_LuckyTurn", "V_MainScene/WonderfulActivityBtn", "V_WonderfulActivity/Grid/Item(Clone)#12/IconBtn");
		Assert.Contains("V_MainScene", Open(h, "V_MainScene", "V_GameMenu/HomeBtn"));
	}

	[Fact]
	public void J73_CrossServerEntryShowsTheBracketAndReturnsToActivities()
	{
		using var h = Harness.Home(x => x.Patch("area/47-1", "\"Player3\"", "\"Lu Bu\""));
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		string s = Open(h, "Lu Bu", "V_Activity/CrossServerFightBtn");
		Assert.NotNull(h.WaitForRequest("area 47-1"));
		Assert.Contains("PlayersLevel[2] \"Power 9200\"", s);
		Assert.Contains("  zhuwei[3]", s); // the round of 16 is open for bets; nothing else is played yet
		Assert.DoesNotContain("zhuwei[4]", s);
		Assert.DoesNotContain("SeeFightDetails", s);
		Assert.DoesNotContain("PlayersWin", s);
		Assert.Contains("V_Activity", Open(h, "CampBattleBtn", "V_CrossServerFight/ReturnBtn"));
		Open(h, "Lu Bu", "V_GameMenu/HomeBtn", "V_MainScene/CrossWarBtn");
		// Opening the bracket again from Home's CrossWarBtn sends a second 47-1, so the screen
		// reloads instead of reusing the first reply.
		Assert.True(h.WaitUntil(() => h.Received.Count(r => r.StartsWith("area 47-1")) == 2));
	}

	[Fact]
	public void J73_FinalRoundShowsTheGroupWinner()
	{
		using var h = Harness.Home(x => {
			x.Patch("area/47-1", "\"Player5\"", "\"Ma Chao\"");
			// The match status moves to final01 and the first slot of final04user becomes 30005,
			// which puts the bracket in its group-final state.
			x.Edit("area/47-1", c => { c["matchinfo"]["status"] = "final01"; c["matchinfo"]["final04user"][0] = "30005"; });
		});
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		string s = Open(h, "PlayersName[10] \"Ma Chao\"", "V_Activity/CrossServerFightBtn");
		Assert.Contains("  PlayersWin[9]\n", s); // 30005 beat 30001 in the group final
		Assert.DoesNotContain("PlayersWin[8]", s);
		// SeeFightDetails[6] appears for the played match, and no bet buttons remain at this
		// stage.
		Assert.Contains("  SeeFightDetails[6]\n", s);
		Assert.DoesNotContain("zhuwei", s);
	}

	[Fact]
	public void J139_DragonPearlShowsTheMaintenanceTip()
	{
		using var h = Harness.Home();
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		// DragonPearl only raises a system tip, and the activities screen stays.
		string s = Open(h, "SystemTips(Clone)", "V_Activity/DragonPearlBtn");
		Assert.Contains("V_Activity", s);
	}

	[Fact]
	public void J72_CampBattleOpensAfterJoiningAndGoesBack()
	{
		using var h = Harness.Home();
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		string s = Open(h, "V_CampBattle", "V_Activity/CampBattleBtn");
		Assert.NotNull(h.WaitForRequest("area 41-1"));
		// The reward intro stays hidden until its button is pressed.
		Assert.DoesNotContain("RewardIntroView", s);
		Assert.Contains("RewardIntroView", Open(h, "RewardIntroView", "V_CampBattle/RewardIntroBtn"));
		s = Open(h, "V_Activity", "V_CampBattle/Return");
		Assert.DoesNotContain("V_CampBattle", s);
	}

	[Fact]
	public void J72_CampBattleFromHomeReturnsHome()
	{
		using var h = Harness.Home();
		Open(h, "V_CampBattle", "V_MainScene/ClassWarBtn");
		// Coming from Home, the camp battle screen replaces Home, and Return is expected to bring
		// Home back.
		Assert.DoesNotContain("V_MainScene", h.Show());
		Assert.Contains("V_MainScene", Open(h, "V_MainScene", "V_CampBattle/Return"));
	}

	[Fact]
	public void J72_CampBattleRefusedShowsTheTipAndStays()
	{
		// Code 1017 on 41-1 refuses entry: a tip shows and V_CampBattle never opens.
		using var h = Harness.Home(x => x.Reply("area/41-1", "{\"code\":1017,\"content\":{}}"));
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		string s = Open(h, "SystemTips(Clone)", "V_Activity/CampBattleBtn");
		Assert.DoesNotContain("V_CampBattle", s);
	}

	[Fact]
	public void J85_GuildWarShowsThePurseAndClosesBackToTheGuild()
	{
		// Role takes key/value pairs in turn. Here team_id 1 gives the player a guild, and gold
		// 345 is what the guild-war purse shows.
		using var h = Harness.Home(x => x.Role("team_id", "1", "gold", "345"));
		Open(h, "GuildName \"Oak\"", "V_MainScene/GuildBtn");
		string s = Open(h, "V_GangFight", "V_GuildMain/GangFightBtn");
		Assert.NotNull(h.WaitForRequest("area 46-1"));
		Assert.Contains("Gold \"345\"", s);
		Assert.DoesNotContain("V_GuildMain", s);
		// FAQPanel is matched as a whole line at two-space indent, so only that exact node is
		// ruled out.
		Assert.DoesNotContain("  FAQPanel\n", s);
		Assert.Contains("V_GuildMain", Open(h, "GangFightBtn", "V_GangFight/CloseBtn"));
	}

	[Fact]
	public void J132_MinesShowTheFightValueAndOpenTheirMail()
	{
		using var h = Harness.Home(x => x.Role("strength", "4321"));
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		string s = Open(h, "V_Mineral", "V_Activity/MineBtn");
		Assert.Contains("fighting \"4321\"", s);
		Assert.DoesNotContain("  journal\n", s);
		// The mail screen replaces the mineral screen, closing it restores V_Mineral, and back
		// leaves both for activities.
		Assert.DoesNotContain("V_Mineral\n", Open(h, "V_MineralMail", "V_Mineral/MailBtn"));
		Open(h, "V_Mineral\n", "V_MineralMail/closeBtn");
		Assert.DoesNotContain("V_Mineral\n", Open(h, "CampBattleBtn", "V_Mineral/backBtn"));
	}

	[Fact]
	public void J70_J71_ContestAndChampionshipNotInTheFirstCommitKeepTheActivities()
	{
		// With status final32, the contest tap only sends 34-1 and the activities screen stays.
		using var h = Harness.Home(x => x.Patch("area/34-1", "\"prepare\"", "\"final32\""));
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		h.Do("click V_Activity/LeiTaiPKBtn");
		Assert.NotNull(h.WaitForRequest("area 34-1"));
		h.Do("wait 1");
		Assert.Contains("V_GameMenu", Open(h, "CampBattleBtn", "V_Activity/FightingBtn"));
	}

	[Fact]
	public void J71_ClosedChampionshipSaysSo()
	{
		// Flipping the module flag to false makes the championship button show the not-open tip.
		using var h = Harness.Home(x => x.Patch("area/11-1", "\"championship\":true", "\"championship\":false"));
		Open(h, "V_Activity", "V_GameMenu/ActivityBtn");
		Assert.Contains("\"This feature is not open yet.\"", Open(h, "SystemTips(Clone)", "V_Activity/LeiTaiPKBtn"));
	}

	[Fact]
	public void HomeEntriesNotInTheFirstCommitKeepHome()
	{
		using var h = Harness.Home();
		foreach (string b in new[] { "MailBtn", "FightSoulBtn", "PetBtn", "FamousGeneralBtn" }) {
			// Each entry must leave Home and its bottom menu on screen.
			Assert.Contains("V_GameMenu", Open(h, "V_MainScene", "V_MainScene/" + b));
		}
	}

	[Fact]
	public void ScreensWhoseBackAddsOnlyTheirOwnScreenKeepTheBottomMenu()
	{
		using var h = Harness.Home();
		// Each tuple holds the entry button, the back button, and the screen expected after
		// pressing back.
		foreach (var (entry, back, landed) in new[] { ("V_MainScene/TaskBtn", "V_Task_New/BackBtn", "V_MainScene"), ("V_MainScene/RefineBtn", "V_Refine/ReturnBtn", "V_MainScene"),
			("V_MainScene/AdviceBtn", "V_AdviceGroup/CloseBtn", "V_MainScene"), ("V_MainScene/SeventDaysBtn", "V_7Days/ReturnBtn", "V_MainScene"),
			("V_Activity/RebelBossBtn", "V_RebelBoss/ReturnBtn", "V_Activity"), ("V_Activity/AttackOnMonsterBtn", "V_GhoulBoss/CloseBtn", "V_Activity") }) {
			// First goes to the screen holding the entry button: activities for V_Activity
			// entries, Home otherwise. The wait text is that screen's own name line.
			Open(h, entry.Split('/')[0] + "\n", entry.StartsWith("V_Activity") ? "V_GameMenu/ActivityBtn" : "V_GameMenu/HomeBtn");
			Open(h, back.Split('/')[0] + "\n", entry);
			// After back, the landed screen and V_GameMenu must show, and the opened screen's own
			// node must be gone.
			string s = Open(h, landed + "\n", back);
			Assert.Contains("V_GameMenu\n", s);
			Assert.DoesNotContain(back.Split('/')[0] + "\n", s);
		}
	}
}
