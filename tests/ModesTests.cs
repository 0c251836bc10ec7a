/*
 * Tests modes reached from Home. Each test starts from Harness.Home, opens a screen by clicking a
 * path of buttons, then checks the area request sent, the text on screen, or live NGUI objects.
 * Open is shared with ShopTests and returns the matching area request, or null without waiting
 * when sent is null, so screens that send nothing can still be opened. Setup lambdas edit or patch
 * canned replies before Home runs, which lets one test drive a case such as no stars left or a
 * level below a switch.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>Arena and PvP modes, trial tower, astrology and bosses, opened from Home.</summary>
public class ModesTests
{
	/// <summary>Clicks each path in turn and waits until the server got a request starting with sent.</summary>
	public static string Open(Harness h, string sent, params string[] paths)
	{
		foreach (string p in paths)
			h.Do("click " + p);
		// Prefixes "area " so callers pass only a code such as "28-5". With a null sent nothing is
		// awaited, and the caller must wait on the screen itself.
		return sent == null ? null : h.WaitForRequest("area " + sent);
	}

	[Fact]
	public void J69_ArenaShowsChallengersAndFightsThroughTheProxy()
	{
		using var h = Harness.Home();
		Assert.NotNull(Open(h, "28-5", "V_GameMenu/ActivityBtn", "V_Activity/ArenaBtn"));
		Assert.Contains("Caocao", h.WaitFor("Caocao"));
		h.Do("click V_Arena/Grid/ArenaItem(Clone)#0/FightBtn");
		// No request code is matched here: any request whose body holds the first challenger's id
		// 20101 as a nested object followed by a comma counts as the fight going out.
		Assert.True(h.WaitUntil(() => h.Received.Any(r => r.Contains("\"user_id\":\"20101\"},"))));
		Assert.Contains("V_Battle", h.WaitFor("V_Battle"));
	}

	[Fact]
	public void J137_TrialTowerShowsFloorAndResets()
	{
		using var h = Harness.Home();
		Open(h, "33-1", "V_GameMenu/ActivityBtn", "V_Activity/BloodyPalaceBtn");
		string s = h.WaitFor("Floor 3");
		Assert.Contains("Border Fort", s);
		// Sent is null because the reset prompt is local; 33-5 goes out only after the tip is
		// confirmed.
		Open(h, null, "V_TrialTower/ResetBtn");
		Assert.Contains("Reset the tower for free?", h.WaitFor("Reset the tower"));
		h.Do("click TipPanel(Clone)/ConfirmBtn");
		Assert.NotNull(h.WaitForRequest("area 33-5"));
		Assert.Contains("Floor 1", h.WaitFor("Floor 1"));
	}

	[Fact]
	public void J137_WonTowerFloorMovesTheTowerToTheNextFloor()
	{
		using var h = Harness.Home();
		Open(h, "33-1", "V_GameMenu/ActivityBtn", "V_Activity/BloodyPalaceBtn");
		h.WaitFor("Floor 3");
		// Patching 33-1 after the first load changes what later 33-1 replies return, so the screen
		// after the win reads tower_id 4.
		h.Patch("area/33-1", "\"tower_id\":\"3\"", "\"tower_id\":\"4\"");
		h.Do("click V_TrialTower/ChallengeBtn");
		Assert.NotNull(h.WaitForRequest("area 33-2"));
		// The second argument lengthens the wait to cover the fight playing out before V_FightWin
		// appears.
		Assert.Contains("EnemyName \"Border Fort\"", h.WaitFor("V_FightWin", 20));
		h.Do("click V_FightWin/ConfirmBtnClick");
		string s = h.WaitFor("LayerName \"Mountain Road\"");
		Assert.Contains("CurrentLayer \"Floor 4\"", s);
		Assert.DoesNotContain("LayerName \"Border Fort\"", s);
	}

	[Fact]
	public void TowerWithNoChallengesLeftOffersToBuyOne()
	{
		// With stars at 0 there is no challenge left, so ChallengeBtn offers a purchase (33-9) and
		// 33-2 is never sent.
		using var h = Harness.Home(x => x.Edit("area/33-1", c => c["usertower"]["stars"] = "0"));
		Open(h, "33-1", "V_GameMenu/ActivityBtn", "V_Activity/BloodyPalaceBtn");
		h.WaitFor("Floor 3");
		h.Do("click V_TrialTower/ChallengeBtn");
		Assert.Contains("No challenges left", h.WaitFor("No challenges left"));
		h.Do("click TipPanel(Clone)/ConfirmBtn");
		Assert.NotNull(h.WaitForRequest("area 33-9"));
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 33-2"));
	}

	[Fact]
	public void J131_AstrologyShowsStarsAndClaimsARewardRow()
	{
		using var h = Harness.Home();
		Assert.NotNull(Open(h, "22-1", "V_MainScene/AstrologyBtn"));
		Assert.Contains("Stars: 35", h.WaitFor("Stars: 35"));
		Open(h, null, "V_Astrology/RewardBtn");
		h.WaitFor("NeedStar");
		// Row #1 is the second reward row, and the claim sends it as index 1.
		h.Do("click V_AstrologyRewordPopup/Grid/RewardPopupItemTrsf(Clone)#1/GetBtn");
		Assert.Contains("\"index\":\"1\"", h.WaitForRequest("area 22-4"));
	}

	[Fact]
	public void J118_RebelBossShowsTheMeritsWithNoBossFound()
	{
		using var h = Harness.Home();
		Assert.NotNull(Open(h, "42-1", "V_GameMenu/ActivityBtn", "V_Activity/RebelBossBtn"));
		// The stock 42-1 reply finds no boss, which shows as NoFoundObj.
		Assert.Contains("NoFoundObj", h.WaitFor("NoFoundObj"));
	}

	[Fact]
	public void J118_RebelBossRankSwitchesBetweenItsTwoLists()
	{
		// A custom 42-8 reply gives one total-merit row and one reward block, so each of the two
		// lists has distinct text to wait on.
		using var h = Harness.Home(x => x.Reply("area/42-8", "{\"code\":0,\"content\":{\"rankingdata\":{\"ranking\":\"6\",\"rewarddata\":\"1|1|80\"},\"totalgestelist\":[{\"ranking\":\"1\",\"totalgeste\":\"9000\",\"userinfo\":{\"user_id\":\"7\",\"nickname\":\"Xu Chu\",\"gender\":\"1\",\"strength\":\"55000\"}}],\"rewardlist\":[{\"rankblock\":\"2-10\",\"rewarddata\":\"1|1|120\"}]}}"));
		Open(h, "42-1", "V_GameMenu/ActivityBtn", "V_Activity/RebelBossBtn");
		Open(h, "42-8", "V_RebelBoss/RankBtn");
		string s = h.WaitFor("Xu Chu");
		// RankObj[0] and RankObj[1] are the two lists; the asserts expect only one of them on
		// screen at a time.
		Assert.DoesNotContain("RankObj[1]", s);
		h.Do("click V_RebelBoss_Rank/RewardRankBtn");
		s = h.WaitFor("Rank 2-10");
		Assert.Contains("RankObj[1]", s);
		Assert.DoesNotContain("RankObj[0]", s);
	}

	[Fact]
	public void J119_GhoulBossOpens()
	{
		using var h = Harness.Home();
		Open(h, null, "V_GameMenu/ActivityBtn", "V_Activity/AttackOnMonsterBtn");
		Assert.Contains("V_GhoulBoss", h.WaitFor("V_GhoulBoss"));
	}

	[Fact]
	public void TowerIsLockedBelowItsSwitchLevel()
	{
		using var h = Harness.Home(x => {
			// Level 10 with the tower module flag on is expected to keep the button locked, so no
			// 33-1 goes out during the wait.
			x.Role("level", "10");
			x.Edit("area/11-1", c => c["modules"] = new JsonObject { ["tower"] = true });
		});
		Open(h, null, "V_GameMenu/ActivityBtn", "V_Activity/BloodyPalaceBtn");
		h.Do("wait 1");
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 33-1"));
	}

	[Fact]
	public void J69_ArenaExchangeListsPropsAndARewardClaimMarksTheRowFinished()
	{
		using var h = Harness.Home();
		Open(h, "28-5", "V_GameMenu/ActivityBtn", "V_Activity/ArenaBtn");
		Open(h, "28-2", "V_Arena/TabBtns[2]");
		Assert.Contains("Stamina Pill", h.WaitFor("Stamina Pill"));
		Open(h, "28-6", "V_Arena/TabBtns[3]");
		h.WaitFor("Reach 100 arena prestige");
		h.Do("click V_Arena/Grid/ExchangeItem(Clone)#0/GetRewardBtn");
		Assert.Contains("\"shopreward_id\":\"1\"", h.WaitForRequest("area 12-9"));
		// The row is held as a live Transform so its state can be polled after the claim.
		var row = SceneConfig.instance().NGUIRoot.Find("V_Arena/Grid").GetChild(0);
		Assert.True(h.WaitUntil(() => !row.Find("GetRewardBtn").gameObject.activeSelf));
		// Once GetRewardBtn hides, StatusPic[1] on the same row must already be active.
		Assert.True(row.Find("StatusPic[1]").gameObject.activeSelf);
	}
}
