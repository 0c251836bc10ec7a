/*
 * Tests drive the treasure hub, raid list, raid settlement, strengthen and refine screens through
 * a Harness. Each test builds Home from item records made by Item and navigates with click paths.
 * Server replies are set with Reply before the click that sends the request. The tests then check
 * screen text from WaitFor or Show, and the requests sent, through WaitForRequest and Received.
 * Hub and Bag are the shared navigation steps that lead into each screen.
 */
using System.Linq;
using Xunit;

/// <summary>The treasure hub (J50: combine, truce), raid list (J51) and detail (J52), opened from Home.</summary>
public class TreasureTests
{
	/// <summary>
	/// Builds an insert record with every strength, refine and wash field zeroed or empty.
	/// "insert", "\"strengthexps\":\"0\"" and "\"forwardlevel\":\"0\"" each occur once, so callers
	/// can change a field with a plain Replace.
	/// </summary>
	static string Item(string id, string itemId, string type, string count) =>
		"{\"action\":\"insert\",\"id\":\"" + id + "\",\"item_id\":\"" + itemId + "\",\"type\":\"" + type + "\",\"count\":\"" + count
		+ "\",\"hero_id\":\"0\",\"strengthlevel\":\"0\",\"strengthexp\":\"0\",\"strengthexps\":\"0\",\"strengthcoppers\":\"0\",\"forwardlevel\":\"0\",\"forwardexp\":\"0\",\"washdata\":\"\",\"washcount\":\"0\",\"refinedata\":\"\"}";

	/// <summary>Enters Home holding only the items.</summary>
	static Harness Home(params string[] items) => Harness.Home(x => x.Reply("area/13-1", "{\"code\":0,\"content\":{\"items\":[" + string.Join(",", items) + "],\"iteminfolist\":[]}}"));

	/// <summary>
	/// Every hub test starts here, so later clicks can assume V_Treasure is already shown.
	/// </summary>
	static Harness Hub(params string[] items)
	{
		var h = Home(items);
		h.Do("click V_MainScene/PlunderBtn");
		h.WaitFor("V_Treasure");
		return h;
	}

	/// <summary>
	/// Cuts the screen text from IconGrid up to ContentGrid, so a dot check sees only the icon grid
	/// and not tab dots such as MaskRedDot. Substring throws if IconGrid is missing or ContentGrid
	/// comes before it.
	/// </summary>
	static string Icons(string screen) => screen.Substring(screen.IndexOf("IconGrid"), screen.IndexOf("ContentGrid") - screen.IndexOf("IconGrid"));

	[Fact]
	public void J50_HubShowsPlatesPiecesAndPieceInfoAndOffersCombineOnlyWithEveryPiece()
	{
		// The first two ids are one mask's pieces, held twice and once, and the third is the other
		// mask's piece.
		using var h = Hub(Item("3", "5013011", "12", "2"), Item("4", "5013012", "12", "1"), Item("5", "5013021", "12", "1"));
		// Both masks have every piece held, so their tab and icons carry the dot; the badges have none.
		string screen = h.WaitFor("Tiger Mask");
		Assert.Contains("Icon [item_5013012]", screen);
		Assert.Contains("Num \"2\"", screen);
		Assert.Contains("MaskRedDot", screen);
		Assert.DoesNotContain("BadgeRedDot", screen);
		// The icon grid is separate from the tab, so this checks the per-piece dot.
		Assert.Contains("RedDot", Icons(screen));
		// #0 picks the first piece icon of the first plate, which opens its info with the coloured
		// name.
		h.Do("click V_Treasure/ContentGrid/TreasureMC(Clone)/IconMC(Clone)#0/IconBtn");
		Assert.Contains("Name \"[00E6F0]Tiger Mask Piece A\"", h.WaitFor("Piece A"));
		h.Do("click V_Treasure/TabBtns[1]");
		// After switching to the second tab, none of its icons should carry a dot.
		Assert.DoesNotContain("RedDot", Icons(h.WaitFor("item_502301")));
	}

	[Fact]
	public void J50_CombineWithEveryPieceSendsAndShowsTheNewTreasure()
	{
		using var h = Hub(Item("3", "5013011", "12", "1"), Item("4", "5013012", "12", "1"));
		// The combine reply deletes both pieces and inserts treasure 501301. With the pieces gone,
		// the hub has nothing left to mark with MaskRedDot.
		h.Reply("area/27-2", "{\"code\":0,\"content\":{\"itemlist\":[" + Item("3", "5013011", "12", "1").Replace("insert", "delete") + ","
			+ Item("4", "5013012", "12", "1").Replace("insert", "delete") + "," + Item("7", "501301", "11", "1") + "]}}");
		h.WaitFor("Tiger Mask");
		h.Do("click V_Treasure/CombineBtn");
		Assert.Contains("\"item_id\":\"501301\"", h.WaitForRequest("area 27-2"));
		string screen = h.WaitFor("V_TreasureInfo");
		Assert.Contains("Desc \"A treasure mask.\"", screen);
		Assert.DoesNotContain("MaskRedDot", screen);
	}

	[Fact]
	public void CombineWithAPieceMissingSaysSoAndSendsNothing()
	{
		// Only one of the two pieces is held, so combine must be refused on the client side.
		using var h = Hub(Item("3", "5013011", "12", "1"));
		h.WaitFor("Tiger Mask");
		h.Do("click V_Treasure/CombineBtn");
		Assert.Contains("Not enough items.", h.WaitFor("Not enough items."));
		// Received is checked directly because no 27-2 request should ever arrive to wait for.
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 27-2"));
	}

	[Fact]
	public void J50_TruceButtonsSendAndTheHubCountsTheTruceDown()
	{
		using var h = Hub();
		// truceremainseconds 7200 is 2 × 3600, shown as 02:00:00. The gold 77 in the purse checks
		// that the hub refreshes its currency.
		h.Reply("area/27-4", "{\"code\":0,\"content\":{\"itemlist\":[],\"purse\":{\"level\":\"60\",\"gold\":\"77\"},\"userinfo\":{\"truceremainseconds\":\"7200\"}}}");
		h.WaitFor("Tiger Mask");
		h.Do("click V_Treasure/AvoidWarBtn");
		h.Do("click V_Treasure/PieceInfoParentMc/AvoidWarMC(Clone)/GoldBtn");
		Assert.Contains("\"type\":\"2\"", h.WaitForRequest("area 27-4"));
		string screen = h.WaitFor("FreeTime \"Truce: 02:00:00\"");
		// Searching from "V_Treasure\n" keeps the match inside the hub panel, since the newline
		// rules out names like V_TreasureInfo.
		Assert.Contains("Gold \"77\"", screen.Substring(screen.IndexOf("V_Treasure\n")));
		// A confirmed truce must close the popup.
		Assert.DoesNotContain("AvoidWarMC(Clone)", screen);
		h.Do("click V_Treasure/AvoidWarBtn");
		h.Do("click V_Treasure/PieceInfoParentMc/AvoidWarMC(Clone)/AvoidWarCardBtn");
		// The card button should send type 1, against type 2 for gold. Received is polled because
		// the earlier 27-4 request is also in that list.
		Assert.True(h.WaitUntil(() => h.Received.Any(r => r.StartsWith("area 27-4") && r.Contains("\"type\":\"1\""))));
	}

	[Fact]
	public void J51_RaidListShowsTheRivalsAndARaidPlaysToItsSettlement()
	{
		using var h = Hub(Item("3", "5013011", "12", "2"));
		h.Reply("area/27-1", "{\"code\":0,\"content\":{\"armylist\":[{\"id\":\"7001\",\"nickname\":\"Yellow Bandit\",\"level\":\"21\",\"isnpc\":\"1\",\"hero_id\":\"1003\",\"gender\":\"1\",\"hero_ids\":[\"1003\"]},"
			+ "{\"id\":\"30303\",\"nickname\":\"Dongzhuo\",\"level\":\"47\",\"isnpc\":\"0\",\"hero_id\":\"1001\",\"gender\":\"1\",\"hero_ids\":[\"1001\",\"1003\"]}],\"userinfo\":{\"truceremainseconds\":\"0\"}}}");
		h.WaitFor("Tiger Mask");
		h.Do("click V_Treasure/ContentGrid/TreasureMC(Clone)/IconMC(Clone)#1/IconBtn");
		h.Do("click V_Treasure/PieceInfoParentMc/PieceInfoMC(Clone)/RobBtn");
		Assert.Contains("\"item_id\":\"5013012\"", h.WaitForRequest("area 27-1"));
		string screen = h.WaitFor("Dongzhuo");
		Assert.Contains("Name \"Yellow Bandit\"", screen);
		Assert.Contains("Level \"47\"", screen);
		Assert.Contains("Endrance \"30/30\"", screen);
		h.Do("click V_TreasureRobList/Grid/RobItem(Clone)#1/RobBtn");
		Assert.Contains("\"army_id\":\"30303\"", h.WaitForRequest("area 27-3"));
		// A longer wait is given so the fight can play out before the win screen appears.
		string win = h.WaitFor("V_PvpWin", 30);
		Assert.Contains("GotSilver \"+120\"", win);
		Assert.Contains("RobGoodsName \"Tiger Mask Piece B\"", win);
		h.Do("click V_PvpWin/ConfirmBtn");
		h.WaitFor("V_Treasure\n");
		h.Do("click V_Treasure/BackBtn");
		Assert.Contains("V_MainScene", h.WaitFor("V_MainScene"));
	}

	[Fact]
	public void J51_FiveRaidSweepShowsItsSettlementPerRound()
	{
		using var h = Hub(Item("3", "5013011", "12", "2"));
		// robcount 2 and the copper 110 in fixedresource are read back as CountTitle and Copper on
		// the settlement screen.
		h.Reply("area/27-3", "{\"code\":0,\"content\":{\"fightresult\":true,\"robresult\":true,\"robcount\":\"2\",\"multiluckyinfo\":\"3|3001|2\",\"fixedresource\":{\"copper\":\"110\",\"exp\":\"25\",\"endurance\":\"2\"},\"rewards\":{\"itemlist\":["
			+ Item("8", "5013012", "12", "1") + "]}}}");
		h.WaitFor("Tiger Mask");
		h.Do("click V_Treasure/ContentGrid/TreasureMC(Clone)/IconMC(Clone)#1/IconBtn");
		h.Do("click V_Treasure/PieceInfoParentMc/PieceInfoMC(Clone)/RobBtn");
		h.WaitFor("RobItem(Clone)");
		h.Do("click V_TreasureRobList/Grid/RobItem(Clone)#0/RobTenBtn");
		// The RobTenBtn sweep sends a count of 5.
		Assert.Contains("\"count\":\"5\"", h.WaitForRequest("area 27-3"));
		string screen = h.WaitFor("V_TreasureRobSettlement");
		Assert.Contains("RobName \"Tiger Mask Piece B\"", screen);
		Assert.Contains("CountTitle \"2\"", screen);
		Assert.Contains("Copper \"110\"", screen);
		h.Do("click V_TreasureRobSettlement/ConfirmBtn");
		// Confirming the settlement opens a reward popup before the hub comes back.
		Assert.Contains("Name \"Stamina Pill\"", h.WaitFor("SignInRewardMC(Clone)"));
		h.Do("click SignInRewardMC(Clone)/ConfirmBtn");
		screen = h.WaitFor("V_GameMenu");
		Assert.DoesNotContain("V_TreasureRobSettlement", screen);
		Assert.Contains("V_Treasure\n", screen);
	}

	[Fact]
	public void J52_PlateOpensTreasureDetail()
	{
		using var h = Hub();
		h.WaitFor("Tiger Mask");
		// Clicking the plate's own IconBtn, not a piece icon, opens the treasure detail.
		h.Do("click V_Treasure/ContentGrid/TreasureMC(Clone)/IconBtn");
		string screen = h.WaitFor("V_TreasureInfo");
		Assert.Contains("Desc \"A treasure mask.\"", screen);
		// Only the part from V_TreasureInfo onward is checked, so the detail for an unheld
		// treasure shows neither strengthen nor change buttons.
		Assert.DoesNotContain("StrengthBtn", screen.Substring(screen.IndexOf("V_TreasureInfo")));
		Assert.DoesNotContain("ChangeBtn", screen.Substring(screen.IndexOf("V_TreasureInfo")));
	}

	static Harness Bag(params string[] items)
	{
		var h = Home(items);
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("V_Bag");
		h.Do("click V_Bag/BtnMenuM[1]");
		// The closing quote makes the wait match a displayed name ending in Mask.
		h.WaitFor("Mask\"");
		return h;
	}

	[Fact]
	public void J53_StrengthenCostsFifteenCopperPerExpOfTheFedTreasuresAndSends()
	{
		// Each fed treasure gives sg_item.sellexp (10) plus its own strengthexps (20).
		using var h = Bag(Item("4", "501302", "11", "1"), Item("5", "501301", "11", "1").Replace("\"strengthexps\":\"0\"", "\"strengthexps\":\"20\""));
		h.Do("click V_Bag/Grid/0/Btns[0]");
		Assert.Contains("UserCoin \"5000\"", h.WaitFor("V_TreasureStrength"));
		h.Do("click V_TreasureStrength/AutoAddBtn");
		string screen = h.Show();
		// One fed treasure gives 10 + 20 = 30 exp, and 30 × 15 = 450 copper.
		Assert.Contains("CostCoin \"450\"", screen);
		Assert.Contains("GetExp \"30\"", screen);
		h.Do("click V_TreasureStrength/StrengthBtn");
		Assert.Contains("user_item_ids", h.WaitForRequest("area 13-10"));
	}

	[Fact]
	public void J54_RefineShowsTheTableCostsAndSendsTheRequest()
	{
		using var h = Bag(Item("4", "501301", "11", "1"), Item("6", "3002", "3", "1"));
		// The same record as an update with forwardlevel 1 is what the refine reply sends back.
		string refined = Item("4", "501301", "11", "1").Replace("insert", "update").Replace("\"forwardlevel\":\"0\"", "\"forwardlevel\":\"1\"");
		h.Reply("area/13-11", "{\"code\":0,\"content\":{\"itemlist\":[" + refined + "],\"purse\":{\"copper\":\"4000\"}}}");
		h.Do("click V_Bag/Grid/0/Btns[3]");
		// Level 0 needs one stone and another Tiger Mask (the refined one does not count) and 1000 copper.
		string screen = h.WaitFor("V_TreasureRefining");
		Assert.Contains("RefineCost \"1000\"", screen);
		// A white colour tag marks a need that is met, and red (ff0000) marks one that is short.
		Assert.Contains("RefineNeedNums[0] \"[ffffff]1/1\"", screen);
		Assert.Contains("RefineNeedNums[1] \"[ff0000]0/1\"", screen);
		h.Do("click V_TreasureRefining/RefiningBtn");
		Assert.Contains("\"user_item_id\":\"4\"", h.WaitForRequest("area 13-11"));
		// After the reply the next level's row is shown: two stones and 2000 copper.
		screen = h.WaitFor("RefineCost \"2000\"");
		Assert.Contains("NextRefineLv \"+2\"", screen);
		// The level 1 row needs two stones and one is held, so the count shows in red.
		Assert.Contains("RefineNeedNums[0] \"[ff0000]1/2\"", screen);
	}
}
