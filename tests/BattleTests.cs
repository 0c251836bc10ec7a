/*
 * Drives the game end to end through a Harness for battle features: a test sets up the fake
 * server's replies and role fields, clicks controls by their scene path, then waits for text in
 * the dumped screen or for a request to reach the server and asserts on what came back. Prologue
 * starts a level-1 role that is sent straight into the story fight. OpenCopies starts at Home and
 * opens the elite or event list from the Activity menu, and EliteFight plays the first elite stage
 * to its result and back to the list. ScriptWords calls the fight-script lexer directly, without
 * the harness.
 */
using System;
using Xunit;

/// <summary>Jobs J60–J68: stage list and map, elite and event copies, sweeps and the level wheel, the fight request, the
/// battle script's playback (a story battle: the prologue), skipping, the result screens; and the script's words.</summary>
public class BattleTests
{
	/// <summary>
	/// Reads a text by code from the loaded language table, so tips are matched against whatever
	/// the database holds rather than a fixed string.
	/// </summary>
	static string Text(int code) => SceneConfig.instance()._root.getLanguageByCode(code);

	/// <summary>A level-1 player goes from the first load straight into the prologue fight (17-2, point 1001).</summary>
	static Harness Prologue(string vip = "0")
	{
		// vip stays a string and goes into the role fields as given; the skip tests use "0", where
		// skipping is refused, and "3", where it is allowed.
		var h = new Harness(x => x.Role("level", "1", "vip", vip));
		h.Enter();
		return h;
	}

	[Fact]
	public void J60_J61_J67_StageFightPlaysAndWinReturnsToTheMap()
	{
		// Level 5 role at Home with Copies(false); the sweep and wheel tests below pass true
		// instead.
		using var h = Harness.Home(x => { x.Role("level", "5"); x.Copies(false); });
		// Stage() returns the map screen; a copper reward of 290 on the first stage shows the
		// stage list was built from the replies.
		Assert.Contains("Coppers[0] \"290\"", h.Stage());
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/Fight[0]");
		// A normal stage asks for difficulty 0; the prologue test below expects -1 for the story
		// fight to the same point 1001.
		Assert.Contains("\"copy_id\":\"1\",\"point_id\":\"1001\",\"difficulty\":\"0\"", h.WaitForRequest("area 17-2"));
		// The round counter at 1/15 is the first sign that the battle script is playing; the name
		// label keeps its colour tag in the dumped text.
		Assert.Contains("NameLabel \"[F63ECE]Zhang Fei\"", h.WaitFor("RoundText \"1/15\""));
		h.WaitFor("GotSiviler \"120\"");
		h.Do("click V_FightWin/ConfirmBtnClick");
		string screen = h.WaitFor("V_CopyPoint");
		// Once the map is back, the battle view must no longer be in the screen.
		Assert.DoesNotContain("V_Battle", screen);
	}

	[Fact]
	public void ScriptWords()
	{
		var lexer = new FightLexer();
		// Worked input: the quoted "aa 06" stays one word with its space, "// map" up to the
		// newline is dropped, "" gives an empty word, and each ';' is a word of its own whatever
		// spaces surround it, giving the eleven words below.
		lexer.run("map add \"aa 06\";// map\nset buff_clear \"\"; wait 0.1 ;");
		Assert.Equal(new[] { "map", "add", "aa 06", ";", "set", "buff_clear", "", ";", "wait", "0.1", ";" }, lexer.Words);
	}

	[Fact]
	public void J66_J67_PrologueStoryFightIsRequestedAndPlayedToTheWinScreen()
	{
		using var h = Prologue();
		string request = h.WaitForRequest("area 17-2");
		// The story fight is requested with difficulty -1, one count and round 1, unlike the
		// difficulty 0 of a normal stage fight.
		Assert.Contains("\"point_id\":\"1001\",\"difficulty\":\"-1\",\"count\":\"1\",\"round\":\"1\"", request);
		string screen = h.WaitFor("RoundText \"1/15\"");
		Assert.Contains("NameLabel \"[ED8C0C]Liu Bei\"", screen);
		Assert.Contains("NameLabel \"[F63ECE]Zhang Fei\"", screen);
		// Captured when the win view first appears; the last assertion expects the enemy's name
		// label to be gone by then.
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
		// At vip 0 the skip click only brings up tip 10029 and the fight goes on.
		Assert.Contains(Text(10029), h.Show());
	}

	[Fact]
	public void J67_SkipJumpsToTheResult()
	{
		using var h = Prologue(vip: "3");
		h.WaitFor("RoundText \"1/15\"");
		h.Do("click V_Battle/BackwardBt");
		string screen = h.WaitFor("V_FightWin");
		// A skipped fight reaches the win view with the counter at 0/15 and Zhang Fei still
		// listed, whereas a fight played through has dropped his name by then.
		Assert.Contains("RoundText \"0/15\"", screen);
		Assert.Contains("Zhang Fei", screen);
	}

	/// <summary>A role at Home opens the elite (EliteCopyBtn) or event (ActivityCopyBtn) copies from the Activity menu.</summary>
	static Harness OpenCopies(string button, Action<Harness> replies = null)
	{
		// replies, when given, set up the fake server before Home is reached; the button name
		// picks which copy list opens.
		var h = Harness.Home(replies);
		h.Do("click V_GameMenu/ActivityBtn");
		h.WaitFor("V_Activity");
		h.Do("click V_Activity/" + button);
		return h;
	}

	static string EliteFight(Harness h)
	{
		// Three challenges left marks the elite list as loaded; the fight below must take it to
		// two.
		Assert.Contains("Elite Yellow Turbans", h.WaitFor("Challenges left: 3"));
		// Row "1" is the scroll-list child so named, whose dialog must show Zhang Jiao's Altar.
		h.Do("click V_DuplicateElite/ScrollviewList/1/BgBtn");
		string dialog = h.WaitFor("V_ElitePoint");
		Assert.Contains("CopyName \"Zhang Jiao's Altar\"", dialog);
		// The first-win renown of 50 is the amount the first-clear test later finds as RenownValue
		// on the list.
		Assert.Contains("Renown_FirstWin \"50\"", dialog);
		h.Do("click V_ElitePoint/FightBtn");
		// The fight click sends 17-3 for elite copy 200001; a stage with no attempts left must
		// never reach this request.
		Assert.Contains("\"elitecopy_id\":\"200001\"", h.WaitForRequest("area 17-3"));
		Assert.Contains("EnemyName \"Zhang Jiao's Altar\"", h.WaitFor("V_FightWin", 20));
		h.Do("click V_FightWin/ConfirmBtnClick");
		// One fight lowers the challenges from 3 to 2, and the list screen at that point is
		// returned for the callers to check.
		return h.WaitFor("Challenges left: 2");
	}

	[Fact]
	public void J62_EliteFirstClearShowsTheFirstWinRewardAndOpensTheNextStage()
	{
		using var h = OpenCopies("EliteCopyBtn");
		string screen = EliteFight(h);
		Assert.Contains("RenownValue \"50\"", screen);
		Assert.Contains("GoldValue \"20\"", screen);
		Assert.Contains("Name \"Elite Stage 3\"", screen);
		// The pattern wants Elite Hulao Pass with exactly three lines between it and an empty
		// OpenCondition, i.e. the next stage listed with nothing left to unlock.
		Assert.Matches("Name \"Elite Hulao Pass\"(\n.*){3}\n *OpenCondition \"\"\n", screen);
	}

	[Fact]
	public void J62_AStarredEliteStageGivesNoFirstWinReward()
	{
		// The patch marks the stage in the 17-1 reply as already cleared with three stars, so
		// finishing it must not bring up the first-win panel V_FirstKO.
		using var h = OpenCopies("EliteCopyBtn", x => x.Patch("area/17-1", "\"stars\":\"0\",\"passtime\":\"0\",\"dropranditem\"", "\"stars\":\"3\",\"passtime\":\"1\",\"dropranditem\""));
		Assert.DoesNotContain("V_FirstKO", EliteFight(h));
	}

	[Fact]
	public void J62_ElitePushPanelBuysTheDropWithGold()
	{
		using var h = OpenCopies("EliteCopyBtn");
		h.WaitFor("Challenges left: 3");
		h.Do("click V_DuplicateElite/ScrollviewList/1/HoardIconBtn");
		// HoardIconBtn opens the push panel priced 70 gold after discount; buying sends 17-18 and
		// the gold shown ends at 30.
		Assert.Contains("DiscountCost \"70\"", h.WaitFor("ElitePushTrsf(Clone)"));
		h.Do("click V_DuplicateElite/PanelParent/ElitePushTrsf(Clone)/BuyBtn");
		Assert.Contains("\"elitecopy_id\":\"200001\"", h.WaitForRequest("area 17-18"));
		Assert.Contains("Gold \"30\"", h.WaitFor("Gold \"30\""));
	}

	[Fact]
	public void J62_EliteFightWithNoAttemptsLeftOffersToBuyOneAtTheTablePrice()
	{
		// The 17-1 reply is patched to no attempts left and two already bought today, so pressing
		// fight opens the buy dialog instead of fighting.
		using var h = OpenCopies("EliteCopyBtn", x => x.Patch("area/17-1", "\"remainnums\":\"3\",\"buynums\":\"0\"", "\"remainnums\":\"0\",\"buynums\":\"2\""));
		h.WaitFor("Challenges left: 0");
		h.Do("click V_DuplicateElite/ScrollviewList/1/BgBtn");
		h.WaitFor("V_ElitePoint");
		h.Do("click V_ElitePoint/FightBtn");
		string dialog = h.WaitFor("V_BuyCountTips");
		// 40 gold is the price expected for the next buy with two bought today.
		Assert.Contains("Title \"Spend 40 gold for one more elite attempt?\"", dialog);
		Assert.Contains("BuyNums \"Bought today: 2\"", dialog);
		h.Do("click V_BuyCountTips/ConfirmBtn");
		Assert.NotNull(h.WaitForRequest("area 17-14"));
		// Confirming only buys the attempt with 17-14; no fight request 17-3 may have been sent.
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 17-3"));
	}

	[Fact]
	public void J63_EliteRankingAndShop()
	{
		using var h = OpenCopies("EliteCopyBtn");
		h.WaitFor("Challenges left: 3");
		h.Do("click V_DuplicateElite/RankBtn");
		// The rank list is ready once Cao Cao appears; the role itself stands at rank 2 with the
		// Yellow Turbans stage as its progress.
		string rank = h.WaitFor("Cao Cao");
		Assert.Contains("CurrentRank \"2\"", rank);
		Assert.Contains("CurrentPorgress \"Elite Yellow Turbans\"", rank);
		Assert.Contains("Progress \"Elite Stage 5\"", rank); // Cao Cao's max_elitecopy_id 200005
		h.Do("click V_DuplicateElite_Rank/CloseBtn");
		h.Do("click V_DuplicateElite/ShopBtn");
		string shop = h.WaitFor("V_DuplicateElite_Shop");
		// Goods are read from the screen that shows renown 100, while the star total is read from
		// the capture taken when the shop view appeared.
		Assert.Contains("Name \"[ffffff]Stamina Pill\"", h.WaitFor("RenownValue \"100\""));
		Assert.Contains("TotalStars \"3\"", shop);
		h.Do("click V_DuplicateElite_Shop/ShopGrid/DuplicateEliteShopItem(Clone)/ChgeBtn");
		h.WaitFor("PropConfirmBtn");
		h.Do("click BuyPropPanel(Clone)/PropConfirmBtn");
		// Exchanging goes through the shared purchase panel and sends 12-7 for one of shop item 1.
		Assert.Contains("\"fashionshop_id\":\"1\",\"count\":\"1\"", h.WaitForRequest("area 12-7"));
	}

	[Fact]
	public void J64_EventCopyFightAndMoneyTree()
	{
		using var h = OpenCopies("ActivityCopyBtn");
		// Patched after setup: the 17-4 fight reply now names copy 300001, the money-tree copy
		// that the first row's start button requests.
		h.Patch("area/17-4", "\"activitycopy_id\":\"300002\"", "\"activitycopy_id\":\"300001\"");
		Assert.Contains("Items and copper", h.WaitFor("Copper by damage"));
		// #0 picks the first of the clones sharing one name; it opens the money tree with 15000
		// copper shown for its first entry.
		h.Do("click V_DuplicateActivity/ScrollviewList/ActivitycopyObj(Clone)#0/BgClick");
		Assert.Contains("AccumulateCoppers[0] \"Copper: 15000\"", h.WaitFor("V_MoneyTree"));
		h.Do("click V_MoneyTree/StartBtn");
		Assert.Contains("\"activitycopy_id\":\"300001\"", h.WaitForRequest("area 17-4"));
		Assert.Contains("V_FightYaoQianShu", h.WaitFor("V_FightYaoQianShu"));
		// The money-tree fight screen comes first, then a rewards view with damage 300 and silver
		// 30 rather than the usual win view.
		string screen = h.WaitFor("V_MoneyTreeRewards", 20);
		Assert.Contains("Damage \"300\"", screen);
		Assert.Contains("Silver \"30\"", screen);
	}

	[Fact]
	public void J64_EventCopyLevelRowStartsTheFight()
	{
		using var h = OpenCopies("ActivityCopyBtn");
		h.WaitFor("Copper by damage");
		h.Do("click V_DuplicateActivity/ScrollviewList/ActivitycopyObj(Clone)#1/BgClick");
		// Row #1 opens the Training Grounds info with a recommended power of 20000; its first
		// level's challenge button starts the fight for 300002.
		Assert.Contains("RecommonFight \"20000\"", h.WaitFor("Title \"Training Grounds\""));
		h.Do("click V_ActivityCopyInfo/ActivityCopyInfoItemObjs[0]/ChallengeBtn");
		Assert.Contains("\"activitycopy_id\":\"300002\"", h.WaitForRequest("area 17-4"));
		Assert.Contains("EnemyName \"Training Grounds\"", h.WaitFor("V_FightWin", 20));
	}

	[Fact]
	public void J30_J64_EventAttemptsAreBoughtOnlyWhenUsedUpAndAskFirst()
	{
		// The patch zeroes the remaining attempts of the entry whose text matches; the assertions
		// expect row #0 still to have attempts and row #1 to have none.
		using var h = OpenCopies("ActivityCopyBtn", x => x.Patch("area/17-1", "\"remainnums\":\"2\",\"buynums\":\"0\",\"status\":\"open\",\"openinfo\":\"Open daily\"", "\"remainnums\":\"0\",\"buynums\":\"0\",\"status\":\"open\",\"openinfo\":\"Open daily\""));
		h.WaitFor("Copper by damage");
		h.Do("click V_DuplicateActivity/ScrollviewList/ActivitycopyObj(Clone)#0/AddBtn");
		// With attempts left, the add button only shows tip 10112 and no buy dialog opens.
		Assert.Contains(Text(10112), h.Show());
		Assert.DoesNotContain("V_BuyCountTips", h.Show());
		h.Do("click V_DuplicateActivity/ScrollviewList/ActivitycopyObj(Clone)#1/AddBtn");
		Assert.Contains("BuyNums \"Bought today: 0\"", h.WaitFor("V_BuyCountTips"));
		h.Do("click V_BuyCountTips/ConfirmBtn");
		// Confirming buys one attempt with 17-15 for 300002, after which the row shows one attempt
		// left.
		Assert.Contains("\"activitycopy_id\":\"300002\"", h.WaitForRequest("area 17-15"));
		Assert.Contains("Attempts left: 1", h.WaitFor("Attempts left: 1"));
	}

	[Fact]
	public void J65_SweepShowsOneRewardRowPerFight()
	{
		using var h = Harness.Home(x => x.Copies(true));
		h.Stage("0");
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/MupFight[0]");
		// The sweep asks for ten fights in one 17-2 request at difficulty 0.
		Assert.Contains("\"point_id\":\"1001\",\"difficulty\":\"0\",\"count\":\"10\"", h.WaitForRequest("area 17-2"));
		string screen = h.WaitFor("V_FightSettlement");
		// A row labelled Fight 2 shows that rows are made per fight, each with its drop and
		// copper.
		Assert.Contains("Counts \"Fight 2\"", screen);
		Assert.Contains("Name \"Stamina Pill\"", screen);
		Assert.Contains("Coin \"120\"", screen);
		// The confirm button shows once the rows have scrolled by.
		Assert.True(h.WaitUntil(() => h.Do("click V_FightSettlement/ConfirmBtn") == ""));
		Assert.DoesNotContain("V_FightSettlement", h.WaitFor("V_CopyPoint"));
	}

	[Fact]
	public void J61_SweepButtonShowsTheFightsLeftToday()
	{
		// Worked number: 996 fights already used today against the cap of 1000 leaves 4, shown
		// both as 4/1000 and on the sweep button.
		using var h = Harness.Home(x => { x.Copies(true); x.Patch("area/17-11", "\"lasttime\":\"0\"", "\"lasttime\":\"0\",\"todaynums\":[\"996\",\"0\",\"0\"]"); });
		string screen = h.Stage("0");
		Assert.Contains("TodayNums[0] \"4/1000\"", screen);
		Assert.Contains("Maxfights[0] \"Sweep 4 times\"", screen);
	}

	[Fact]
	public void J65_LevelWheelSpinsToTheRewardAndMovesToTheNextLevel()
	{
		using var h = Harness.Home(x => x.Copies(true));
		h.Stage("0");
		h.Do("click V_CopyPoint/LevelTurntableBtn");
		// The wheel opens aiming at level 70 with one spin left; its reward preview lists 12000.
		Assert.Contains("Left: 1", h.WaitFor("NextLevel \"Lv.70\""));
		h.Do("click V_LevelTurntable/RewardBtn");
		Assert.Contains("Nums \"12000\"", h.WaitFor("V_TurntablePreview"));
		h.Do("click V_TurntablePreview/CloseBtn");
		h.Do("click V_LevelTurntable/RunBtn");
		// A spin sends 31-3 naming level 60.
		Assert.Contains("\"level\":\"60\"", h.WaitForRequest("area 31-3"));
		Assert.Contains("Nums \"50\"", h.WaitFor("RewardMC(Clone)", 30));
		// The last request received once the reward shows must be 11-4.
		Assert.Contains("area 11-4", h.Received[^1]);
		h.Do("click V_LevelTurntable/RewardMC(Clone)/ConfirmBtn");
		// After confirming, no spins are left and the wheel's next level moves to 80.
		Assert.Contains("LeftCount \"Left: 0\"", h.WaitFor("NextLevel \"Lv.80\""));
	}
}
