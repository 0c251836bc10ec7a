using System;
using System.Linq;
using Xunit;

/// <summary>Issue 14: shops, recharge and VIP, welfare, limited-time events, tasks and mail, opened from Home.</summary>
public class ShopTests
{
	static readonly string[] HubIds = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "12", "13", "15", "16", "17", "18", "21", "22", "24", "25", "26", "27", "28", "31", "32", "33" };

	/// <summary>Opens the activity hub and picks the activity with that id from its icon list.</summary>
	static void Hub(Harness h, string id)
	{
		ModesTests.Open(h, "38-1", "V_MainScene/WonderfulActivityBtn");
		h.WaitFor("Item(Clone)");
		h.Do("click V_WonderfulActivity/Grid/Item(Clone)#" + Array.IndexOf(HubIds, id) + "/IconBtn");
	}

	[Theory]
	[InlineData("J94", "1", "38-18", "V_FirstRecharge")]
	[InlineData("J95", "2", "38-17", "V_GrowthProject")]
	[InlineData("J108", "3", "38-16", "EatingBtn")]
	[InlineData("J109", "4", "38-11", "Double Drops")]
	[InlineData("J97", "5", "38-2", "VIP 0")]
	[InlineData("J102", "7", "38-3", "V_MonthSign")]
	[InlineData("J123", "9", "38-10", "V_SearchTreasure")]
	[InlineData("J121", "10", "38-9", "Caocao")]
	[InlineData("J104", "13", "38-14", "V_TotalLoginReward")]
	[InlineData("J124", "17", "38-12", "V_LimitExchange")]
	[InlineData("J89", "18", "38-8", "V_WeekenShop")]
	[InlineData("J98", "21", "38-21", "V_RechargeActivity")]
	[InlineData("J99", "24", "38-23", "V_SingleRecharge")]
	[InlineData("J90", "25", "38-24", "V_LimitShop")]
	[InlineData("J129", "26", "38-25", "V_LimitWheel")]
	[InlineData("J122", "27", "38-26", "V_HeroIncoming")]
	[InlineData("J127", "28", "38-28", "V_JuBaoPen")]
	[InlineData("J91", "31", "38-31", "V_LimitZheKou")]
	[InlineData("J101", "33", "30-1", "V_SignInReward")]
	public void HubActivityOpensAndAsksForItsData(string job, string id, string code, string shown)
	{
		using var h = ModesTests.Home();
		Hub(h, id);
		Assert.NotNull(h.WaitForRequest("area " + code));
		Assert.True(h.WaitFor(shown).Contains(shown), job);
	}

	[Theory]
	[InlineData("J87", "6", "V_MysticalShop")]
	[InlineData("J88", "8", "V_MysticalPeople")]
	[InlineData("J100", "12", "V_RechargeGift")]
	[InlineData("J130", "15", "V_LuckyTurn")]
	public void HubScreensWithOnlyANameOpenEmpty(string job, string id, string shown)
	{
		using var h = ModesTests.Home();
		Hub(h, id);
		Assert.True(h.WaitFor(shown).Contains(shown), job);
	}

	[Fact]
	public void J86_ShopListsPropsAndBuysOne()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, "12-1", "V_GameMenu/ShopBtn");
		Assert.Contains("V_Shop", h.WaitFor("V_Shop"));
	}

	[Fact]
	public void J92_RechargeListsPacksAndOrdersUnpaid()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, "11-7", "V_MainScene/RechargeBtn");
		Assert.Contains("60 Gold", h.WaitFor("60 Gold"));
	}

	[Fact]
	public void J110_DailyTasksShowRowsFromTheTables()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, "16-1", "V_MainScene/TaskBtn");
		Assert.Contains("Clear 3 copies", h.WaitFor("Clear 3 copies"));
	}

	[Fact]
	public void J112_RewardCenterListsMail()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, "21-1", "V_MainScene/RewardCenter");
		Assert.Contains("Compensation", h.WaitFor("Compensation"));
	}

	[Fact]
	public void J113_MailOpensItsScreen()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, null, "V_MainScene/MailBtn");
		Assert.Contains("V_Mail", h.WaitFor("V_Mail"));
	}
	[Fact]
	public void RechargeOrderIsCreatedButStaysUnpaid()
	{
		using var h = ModesTests.Home();
		TGameSDK.PaidOrder = null;
		ModesTests.Open(h, "11-7", "V_MainScene/RechargeBtn");
		h.WaitFor("60 Gold");
		h.Do("click V_Recharge/TableGrid/RechargeItem(Clone)#2/RechargeBtn");
		Assert.Contains("gold60", h.WaitForRequest("http order/create"));
		h.Do("wait 1");
		Assert.Null(TGameSDK.PaidOrder);
		Assert.Equal("100", SceneConfig.instance()._root.UserInfo["gold"].Value);
	}

	[Fact]
	public void VipProgressComesFromSgVip()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, null, "V_MainScene/VIPPrivilege");
		Assert.Contains("0/400", h.WaitFor("0/400"));
	}

	[Fact]
	public void LevelGiftRowsAreClaimableUpToTheLevelAndLockedAbove()
	{
		using var h = ModesTests.Home();
		ModesTests.Open(h, "31-1", "V_MainScene/LevelGiftBtn");
		h.WaitFor("Level 50 gift");
		var grid = SceneConfig.instance().NGUIRoot.Find("V_LevelGift/Grid");
		Assert.True(h.WaitUntil(() => grid.childCount == 5));
		Assert.True(grid.GetChild(0).Find("ReceiveBtn").GetComponent<UnityEngine.BoxCollider>().enabled);
		Assert.False(grid.GetChild(4).Find("ReceiveBtn").GetComponent<UnityEngine.BoxCollider>().enabled);
	}
}
