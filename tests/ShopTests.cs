/*
 * Tests shops, events and mail claims that share two helpers. Hub opens the activity hub and
 * clicks an icon by its position in HubIds. Claim rewrites a reply to grant 777 gold, clicks
 * through a claim, and checks that the request count rose and the screen changed. Theory rows give
 * a hub id or Home button, the code that screen loads, text to wait for, a semicolon-separated
 * click path, the claim code, an optional JSON patch merged into the claim reply, and the text
 * expected afterwards. Some tests also read live NGUI objects or static SDK state directly.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>Shops, recharge and VIP, welfare, limited-time events, tasks and mail, opened from Home.</summary>
public class ShopTests
{
	/// <summary>
	/// Ids in the order the hub grid lists its icons, where an id's array position is its
	/// Item(Clone)# index. Ids 11, 14, 19, 20, 23, 29 and 30 are absent, so "27" sits at index 21,
	/// matching Item(Clone)#21 in ScreensTests. J120 expects the grid to hold exactly these 26.
	/// </summary>
	static readonly string[] HubIds = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "12", "13", "15", "16", "17", "18", "21", "22", "24", "25", "26", "27", "28", "31", "32", "33" };

	/// <summary>Opens the activity hub and picks the activity with that id from its icon list.</summary>
	internal static void Hub(Harness h, string id)
	{
		// Waits for 38-1 and for an icon before clicking, so the indexed click lands after the
		// grid has items.
		ModesTests.Open(h, "38-1", "V_MainScene/WonderfulActivityBtn");
		h.WaitFor("Item(Clone)");
		// An id missing from HubIds gives IndexOf -1 and a path ending in #-1.
		h.Do("click V_WonderfulActivity/Grid/Item(Clone)#" + Array.IndexOf(HubIds, id) + "/IconBtn");
	}

	/// <summary>
	/// Makes the reply of code grant gold up to 777 (in purse and rewards, plus the content fields
	/// of patch), runs the clicks and checks that the request went out and the screen shows after
	/// (by default the purse's 777 gold).
	/// </summary>
	public static void Claim(Harness h, string code, string clicks, string patch = null, string after = null)
	{
		// Edit changes the stored reply for the claim code before the clicks, so the claim
		// response itself carries the purse and rewards: 677 gold added for a final 777.
		h.Edit("area/" + code, c => {
			c["purse"] = new JsonObject { ["gold"] = "777", ["level"] = "60" };
			c["rewards"] = JsonNode.Parse("{\"resource\":{\"increment\":{\"gold\":677},\"last\":{\"gold\":677},\"final\":{\"gold\":777}}}");
			if (patch != null)
				foreach (var p in JsonNode.Parse(patch).AsObject().ToList())
					c[p.Key] = p.Value.DeepClone();
		});
		// Waits until no loading overlay shows before counting and clicking.
		Assert.True(h.WaitUntil(() => !h.Show().Contains("Loading(Clone)")), "still loading");
		// The trailing space after the code keeps 38-1 from matching 38-18. Counting before the
		// clicks lets a code the screen already sent on load, such as 38-18 in J94, still prove a
		// fresh request.
		int sent = h.Received.Count(r => r.StartsWith("area " + code + " "));
		foreach (string p in clicks.Split(';')) {
			h.Do("click " + p);
			// A short wait after each click lets popups such as TipPanel open before the next
			// click targets them.
			h.Do("wait 0.2");
		}
		Assert.True(h.WaitUntil(() => h.Received.Count(r => r.StartsWith("area " + code + " ")) > sent), code + " not sent");
		// By default the check is the purse gold; rows whose screen shows the result elsewhere
		// name that field.
		after ??= "Gold \"777\"";
		Assert.Contains(after, h.WaitFor(after));
	}

	[Theory]
	[InlineData("J94", "1", "38-18", "V_FirstRecharge", "V_FirstRecharge/RecieveBtn", "38-18", "{\"tag\":\"2\"}", null)]
	[InlineData("J95", "2", "38-17", "V_GrowthProject", "V_GrowthProject/BuyBtn;TipPanel(Clone)/ConfirmBtn", "38-17", "{\"tag\":\"2\",\"isbuy\":true}", null)]
	[InlineData("J108", "3", "38-16", "EatingBtn", "V_AddPhysical/EatingBtn", "38-16", null, null)]
	[InlineData("J109", "4", "38-11", "Double Drops", null, null, null, null)]
	[InlineData("J97", "5", "38-2", "VIP 0", "V_VIPWelfare/DayRewardBtns[0]", "38-2", "{\"tag\":\"1\"}", null)]
	[InlineData("J102", "7", "38-3", "V_MonthSign", "V_MonthSign/ItemGrid/item(Clone)#4/Button;V_MonthSign/ConfirmBtn", "38-3", "{\"tag\":\"2\",\"state\":\"false\",\"signin\":\"5\"}", null)]
	[InlineData("J123", "9", "38-10", "V_SearchTreasure", "V_SearchTreasure/GoldOneBtn", "38-10", "{\"tag\":\"2\"}", "GoldCount \"777\"")]
	[InlineData("J104", "13", "38-14", "V_TotalLoginReward", "V_TotalLoginReward/Grid/Item(Clone)#0/RecieveBtn", "38-14", "{\"tag\":\"2\"}", null)]
	[InlineData("J124", "17", "38-12", "V_LimitExchange", "V_LimitExchange/ItemGrid/item0/RefreshBtn", "38-12", null, null)]
	[InlineData("J89", "18", "38-8", "V_WeekenShop", "V_WeekenShop/Grid2/Item2(Clone)#0/ChangeBtn", "38-8", "{\"tag\":\"2\",\"purse\":{\"jadesoul\":\"450\",\"level\":\"60\"}}", "JadesoulCount \"450\"")]
	[InlineData("J98", "21", "38-21", "V_RechargeActivity", "V_RechargeActivity/Grid/Item(Clone)#0/ReceiveBtn", "38-21", null, null)]
	[InlineData("J99", "24", "38-23", "V_SingleRecharge", "V_SingleRecharge/Grid/RechargeItem(Clone)#0/RewardBtn", "38-23", "{\"tag\":\"2\"}", null)]
	[InlineData("J90", "25", "38-24", "Name \"Stamina Pill\"", "V_LimitShop/grid/item(Clone)#0/buyBtn", "38-24", "{\"tag\":\"2\"}", null)]
	[InlineData("J129", "26", "38-25", "V_LimitWheel", "V_LimitWheel/startBtn", "38-25", null, null)]
	[InlineData("J122", "27", "38-26", "V_HeroIncoming", "V_HeroIncoming/ScrollView/Grid/HeroIncomingItem(Clone)#0/OneCardBtn", "38-26", "{\"tag\":\"2\",\"rewards\":{\"herolist\":[{\"id\":\"700001\",\"hero_id\":\"1002\",\"action\":\"insert\",\"lockon\":\"0\",\"position\":\"-1\",\"starlevel\":\"0\",\"strengthlevel\":\"1\",\"strengthexp\":\"0\",\"strengthexps\":\"0\",\"strengthcoppers\":\"0\",\"forwardlevel\":\"0\",\"forwardcoppers\":\"0\",\"fate_id\":\"0\",\"fateexp\":\"0\",\"herogrowdata\":[]}],\"resource\":{\"increment\":{\"gold\":677},\"final\":{\"gold\":777}}}}", null)]
	[InlineData("J127", "28", "38-28", "V_JuBaoPen", "V_JuBaoPen/FortuneBtn", "38-28", "{\"tag\":\"2\"}", null)]
	[InlineData("J91", "31", "38-31", "V_LimitZheKou", "V_LimitZheKou/Grid/ItemTrsf(Clone)#0/ExchangeBtn;V_SelectGoodPanel/Grid/ItemTrsf(Clone)#0/Toggle;V_SelectGoodPanel/ConfirmBtn", "38-31", null, null)]
	[InlineData("J101", "33", "30-1", "V_SignInReward", "V_SignInReward/Grid/item0/ReceiveBtn", "30-3", null, null)]
	public void HubActivityShowsItsDataAndClaims(string job, string id, string code, string shown, string clicks, string claim, string patch, string after)
	{
		using var h = Harness.Home(x => x.Role("vip", "1"));
		Hub(h, id);
		Assert.NotNull(h.WaitForRequest("area " + code));
		// The job name is the assertion message, so a failing row names itself.
		Assert.True(h.WaitFor(shown).Contains(shown), job);
		// J109 has no clicks, so that row only checks that the screen loads.
		if (clicks != null)
			Claim(h, claim, clicks, patch, after);
	}

	[Theory]
	[InlineData("J96", "V_MainScene/MonthGiftBtn", "38-7", "Supreme Card", "V_MonthGift/GetRewardBtn[1]", "38-7", "{\"tag\":\"3\"}", null)]
	[InlineData("J103", "V_MainScene/LoginDayBtn", "30-1", "Day 1 login gift", "V_LoginDays/Grid/item0/ReceiveBtn", "30-2", null, "SignInRewardMC(Clone)")]
	[InlineData("J105", "V_MainScene/SeventDaysBtn", "32-1", "Day 1 pack", "V_7Days/DaysBtns[0];V_7Days/UnPressBtns[1];V_7Days/Grid/DaysItem(Clone)#0/GetItBtn", "32-2", null, "RewardPanel(Clone)")]
	[InlineData("J125", "V_MainScene/LimitTuanGouBtn", "20-1", "Stamina Pill", "V_LimitTuanGou/ItemBuyBtn", "20-2", null, "GoldValue \"777\"")]
	[InlineData("J126", "V_MainScene/LimitYouHuiBtn", "23-1", "Stamina Pill", "V_LimitYouHui/LimitHeroItems[0]/BuyBtn;V_7daybuy/BuyBtn", "23-2", null, "GoldValue \"777\"")]
	[InlineData("J128", "V_MainScene/LimitLottery", "38-20", "Score: 40", "V_LimitLottery/RunOneBtn", "38-20", null, "RewardMC(Clone)")]
	public void HomeEventShowsItsDataAndClaims(string job, string button, string code, string shown, string clicks, string claim, string patch, string after)
	{
		using var h = Harness.Home();
		// NotNull checks that the event screen's load request was seen.
		Assert.NotNull(ModesTests.Open(h, code, button));
		Assert.True(h.WaitFor(shown).Contains(shown), job);
		Claim(h, claim, clicks, patch, after);
	}

	[Theory]
	[InlineData("J87", "6", "V_MysticalShop")]
	[InlineData("J88", "8", "V_MysticalPeople")]
	[InlineData("J100", "12", "V_RechargeGift")]
	[InlineData("J130", "15", "V_LuckyTurn")]
	public void HubScreensWithOnlyANameOpenEmpty(string job, string id, string shown)
	{
		using var h = Harness.Home();
		Hub(h, id);
		// These four rows only need their name to appear; nothing is claimed.
		Assert.True(h.WaitFor(shown).Contains(shown), job);
	}

	[Fact]
	public void J86_ShopListsPropsAndBuysOne()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "12-1", "V_GameMenu/ShopBtn");
		h.WaitFor("Copper \"5000\""); // the shop is filled
		h.Do("click V_Shop/Btns[1]");
		// Btns[1] switches tab, and the row's remaining-count text is what is waited on.
		Assert.Contains("Stamina Pill", h.WaitFor("Can buy 10 more"));
		Claim(h, "12-3", "V_Shop/Grid/0/BuyBtn;V_Shop/BuyPropItemParent/BuyPropItem(Clone)/PropConfirmBtn");
	}

	[Fact]
	public void J86_SummonPreviewListsEachTabsHeroesWithTheirTags()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "12-1", "V_GameMenu/ShopBtn");
		h.WaitFor("Copper \"5000\"");
		h.Do("click V_Shop/BuyPreviewBtn");
		string s = h.WaitFor("Token summon");
		Assert.Contains("Sun Shangxiang", s);
		// The exact newline and six-space indent pin the tag as the line right after the hero's
		// icon button in the same item.
		Assert.Contains("Name \"[ED8C0C]Guan Yu\"\n      IconBtn\n      Tag [tag_1]", s);
		h.Do("click V_ShopPreview/TabBtns[1]");
		s = h.WaitFor("Gold summon");
		// Splitting on the icon name gives one more piece than there are occurrences, so Length -
		// 1 counts two heroes on the gold tab.
		Assert.Equal(2, s.Split("HeroIconMC(Clone)").Length - 1);
		h.Do("click V_ShopPreview/CloseBtn");
		Assert.DoesNotContain("V_ShopPreview", h.Show());
	}

	[Fact]
	public void J110_DailyTasksShowRowsFromTheTablesAndClaimOne()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "16-1", "V_MainScene/TaskBtn");
		Assert.Contains("Clear 3 copies", h.WaitFor("Clear 3 copies"));
		Claim(h, "16-5", "V_Task_New/TaskGrid/TaskNewItemTrsf(Clone)#0/GainRewardBtn");
	}

	[Fact]
	public void J112_RewardCenterListsMailAndClaimsOne()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "21-1", "V_MainScene/RewardCenter");
		Assert.Contains("Compensation", h.WaitFor("Compensation"));
		// This claim waits for the reward window instead of the purse gold.
		Claim(h, "21-7", "V_RewardCenter/Grid/Item(Clone)#0/RecieveBtn", null, "RewardWindow(Clone)");
		Assert.Contains("btn1text \"Claimed\"", h.Show());
		// Do returns a status, and a second click on the claimed row reports a disabled collider,
		// so the row cannot be claimed twice.
		Assert.StartsWith("collider disabled", h.Do("click V_RewardCenter/Grid/Item(Clone)#0/RecieveBtn"));
	}

	[Fact]
	public void J121_LimitHeroShowsTheHeroAndDrawsOne()
	{
		using var h = Harness.Home();
		Hub(h, "10");
		Assert.Contains("Caocao", h.WaitFor("HeroTexture(Clone) [DialogHead/card_1001]"));
		Assert.Contains("heroName \"[ED8C0C]Liu Bei\"", h.Show());
		// Rewards from the stored 38-9 reply are copied into the patch. They replace Claim's
		// default gold-only rewards, so the drawn hero, Guan Yu, is what shows afterwards.
		var hero = JsonNode.Parse(h.Text("area/38-9"))["content"]["rewards"];
		Claim(h, "38-9", "V_LimitHero/GoldGetBtn;V_LimitHero/OneGodCard", new JsonObject { ["tag"] = "3", ["rewards"] = hero.DeepClone() }.ToJsonString(), "HeroName \"[ED8C0C]Guan Yu\"");
	}

	[Fact]
	public void J92_RechargeListsPacksAndOrdersUnpaid()
	{
		using var h = Harness.Home();
		// PaidOrder is static and so keeps its value across Harness instances; it is cleared
		// before the test.
		TGameSDK.PaidOrder = null;
		ModesTests.Open(h, "11-7", "V_MainScene/RechargeBtn");
		Assert.Contains("60 Gold", h.WaitFor("60 Gold"));
		h.Do("click V_Recharge/TableGrid/RechargeItem(Clone)#2/RechargeBtn");
		Assert.Contains("gold60", h.WaitForRequest("http order/create"));
		h.Do("wait 1");
		// The order is created but never paid, so no paid order is recorded and gold stays at 100.
		Assert.Null(TGameSDK.PaidOrder);
		Assert.Equal("100", SceneConfig.instance()._root.UserInfo["gold"].Value);
	}

	[Fact]
	public void J93_VipShowsProgressFromSgVipAndPagesThroughLevels()
	{
		using var h = Harness.Home(x => x.Role("vip", "1"));
		ModesTests.Open(h, null, "V_MainScene/VIPPrivilege");
		Assert.Contains("0/400", h.WaitFor("0/400"));
		Assert.Contains("VIP 1 privileges", h.Show());
		// With vip set to 1 the page opens on VIP 1, and RightBtn pages to VIP 2.
		h.Do("click V_VIP/RightBtn");
		Assert.Contains("VIP 2 privileges", h.WaitFor("VIP 2 privileges"));
	}

	[Fact]
	public void J120_HubListsTheOpenActivitiesAndOpensTheFirst()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "38-1", "V_MainScene/WonderfulActivityBtn");
		var grid = SceneConfig.instance().NGUIRoot.Find("V_WonderfulActivity/Grid");
		// Polls the grid's child count until it equals the 26 ids in HubIds.
		Assert.True(h.WaitUntil(() => grid.childCount == HubIds.Length));
		Assert.Contains("Icon [btn_shouchong]", h.Show());
		// Opening the hub alone also loads its first activity, id 1, which sends 38-18.
		Assert.NotNull(h.WaitForRequest("area 38-18"));
	}

	[Fact]
	public void J106_LevelGiftRowsAreClaimableUpToTheLevelLockedAboveAndClaimedOnce()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "31-1", "V_MainScene/LevelGiftBtn");
		h.WaitFor("Level 50 gift");
		var grid = SceneConfig.instance().NGUIRoot.Find("V_LevelGift/Grid");
		// Five level rows load: the first is claimable, and the fifth has its collider off because
		// it is locked above the player's level.
		Assert.True(h.WaitUntil(() => grid.childCount == 5));
		Assert.True(grid.GetChild(0).Find("ReceiveBtn").GetComponent<UnityEngine.BoxCollider>().enabled);
		Assert.False(grid.GetChild(4).Find("ReceiveBtn").GetComponent<UnityEngine.BoxCollider>().enabled);
		h.Do("click V_LevelGift/Grid/item0/ReceiveBtn");
		Assert.NotNull(h.WaitForRequest("area 31-2"));
		// After the claim, row 0's button hides and its Tag shows, so the row cannot be claimed
		// again.
		Assert.True(h.WaitUntil(() => !grid.GetChild(0).Find("ReceiveBtn").gameObject.activeSelf));
		Assert.True(grid.GetChild(0).Find("Tag").gameObject.activeSelf);
		Assert.Contains("SignInRewardMC(Clone)", h.Show());
	}
}
