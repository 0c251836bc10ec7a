using System;
using Xunit;

/// <summary>Destiny, refine choose (hero rows), hero and prop selling (selectable rows), props bag.</summary>
public class HeroTests
{
	/// <summary>Adds Zhang Fei off the lineup, so refine and sell have a hero to list.</summary>
	internal static void SpareHero(Harness h) => h.Patch("area/18-1", "],\"petlist\"", ",{\"action\":\"insert\",\"id\":\"3\",\"hero_id\":\"1003\",\"lockon\":\"0\",\"position\":\"-1\",\"starlevel\":\"0\",\"strengthlevel\":\"1\",\"strengthexp\":\"0\",\"strengthexps\":\"0\",\"strengthcoppers\":\"0\",\"forwardlevel\":\"0\",\"forwardcoppers\":\"0\",\"fate_id\":\"0\",\"fateexp\":\"0\",\"equipdata\":[],\"treasuredata\":[],\"fightsouldata\":[],\"dressdata\":[],\"destinydata\":\"\",\"equiprefinedata\":\"\",\"herogrowdata\":[]}],\"petlist\"");

	/// <summary>
	/// SpareHero runs before the test's own edits, so a test can patch text next to the inserted
	/// hero. All of it happens inside the Harness constructor, before boot, so the game reads the
	/// edited replies from the start.
	/// </summary>
	static Harness Generals(Action<Harness> replies = null)
	{
		var h = Harness.Home(x => { SpareHero(x); replies?.Invoke(x); });
		h.Do("click V_MainScene/GeneralsBtn");
		// Waiting for the spare hero's name confirms that the list has loaded with the inserted
		// row before the test clicks anything.
		h.WaitFor("Zhang Fei");
		return h;
	}

	const string Row = "V_Generals/SVC/Grids[0]/GeneralsItem(Clone)#";

	[Fact]
	public void J32_HeroListShowsHeroesAndExpandsTheBag()
	{
		using var h = Generals();
		string s = h.Show();
		Assert.Contains("Name \"Guan Yu\"", s);
		Assert.Contains("Lv \"Lv.1\"", s);
		// Three heroes against a capacity of 50, with the inserted Zhang Fei among them.
		Assert.Contains("GeneralsNum \"3/50\"", s);
		h.Do("click V_Generals/EnLargeTeamBtn");
		h.Do("click TipsPanel(Clone)/ConfirmBtn");
		// Expanding needs a confirm first. The request carries index 0, and the capacity is then
		// expected to rise by 25, from 50 to 75.
		Assert.Contains("\"index\":\"0\"", h.WaitForRequest("area 13-2"));
		Assert.Contains("GeneralsNum \"3/75\"", h.WaitFor("3/75"));
	}

	[Fact]
	public void J32_CombineSoulsIntoAHero()
	{
		// Ten souls under bag id 7, and the combine request below must name that same id.
		using var h = Generals(x => x.Item("{\"action\":\"insert\",\"id\":\"7\",\"item_id\":\"71004\",\"type\":\"7\",\"count\":\"10\"}"));
		h.Do("click V_Generals/GeneralsSoulBtn");
		h.WaitFor("Sun Shangxiang Soul");
		h.Do("click V_Generals/SVC/Grids[1]/SoulItem(Clone)/MixupBtn");
		Assert.Contains("\"user_item_id\":\"7\"", h.WaitForRequest("area 18-6"));
		h.WaitFor("CombineReward(Clone)");
		h.Do("click V_Generals/GeneralsBtn");
		// Back on the hero list the count is 4/50, one hero more than the 3 shown before
		// combining.
		Assert.Contains("GeneralsNum \"4/50\"", h.WaitFor("Sun Shangxiang\""));
	}

	[Fact]
	public void J33_HeroDetailShowsStatsAndLocks()
	{
		using var h = Generals();
		h.Do("click " + Row + "1/IconBtn");
		string s = h.WaitFor("V_HeroInfo");
		Assert.Contains("HeroName \"[ED8C0C]Guan Yu\"", s);
		Assert.Contains("Attack \"170\"", s); // attackbase 150 + quality 5 a level past 1, at Lv5
		Assert.Contains("UnlockBtnLabel \"Lock\"", s);
		h.Do("click V_HeroInfo/ChangeSkillBtn");
		Assert.Contains("under maintenance", h.WaitFor("under maintenance"));
		h.Do("click V_HeroInfo/UnlockBtn");
		Assert.Contains("\"user_hero_id\":\"2\",\"action\":\"1\"", h.WaitForRequest("area 18-16"));
		// Splitting on the row marker leaves the second row's text at index 2, because index 0 is
		// whatever comes before the first row. This waits for the lock mark on Guan Yu's row, not
		// just anywhere on screen.
		Assert.True(h.WaitUntil(() => h.Show().Split("GeneralsItem(Clone)")[2].Contains("LockObj")));
		// Once the hero is locked, the same button offers Unlock.
		Assert.Contains("UnlockBtnLabel \"Unlock\"", h.Show());
		h.Do("click V_HeroInfo/CloseBtn");
		Assert.DoesNotContain("V_HeroInfo", h.Show());
	}

	[Fact]
	public void J34_StrengthenFeedsAChosenHero()
	{
		using var h = Generals();
		h.Do("click " + Row + "1/StrengthBtn");
		Assert.Contains("ExpPersent \"0/300\"", h.WaitFor("V_HeroStrength")); // sg_levelup 11, lv6
		h.Do("click V_HeroStrength/CardAddHeroBtn[0]");
		h.WaitFor("V_StrengthChoose");
		h.Do("click V_StrengthChoose/Grid/HeroItem(Clone)/Check");
		h.Do("click V_StrengthChoose/ConfirmBtn");
		// Choosing Zhang Fei as feed is expected to give 100 exp for 100 coin, shown before
		// anything is sent.
		string s = h.WaitFor("CardGetExp \"100\"");
		Assert.Contains("CardCostCoin \"100\"", s);
		h.Do("click V_HeroStrength/CardStrengthBtn");
		Assert.Contains("\"user_hero_id\":\"2\",\"user_hero_ids\":[\"3\"]", h.WaitForRequest("area 18-14"));
		s = h.WaitFor("StrenghtLv \"6\"");
		Assert.Contains("Coin \"4900\"", s);
		// Act grows like the detail screen's attack: 150 + 5 × (6 − 1) = 175 at level 6, against
		// 170 at level 5.
		Assert.Contains("Act \"175\"", s);
	}

	[Fact]
	public void J35_AdvanceShowsNextStepAndSends()
	{
		using var h = Generals(); // the default 11-4 carries forwardlimit
		h.Do("click " + Row + "1/LvUpBtn");
		string s = h.WaitFor("V_GeneralsAdvanced");
		Assert.Contains("ForwardLevel[1] \"+1\"", s);
		// Index 0 is the current value and index 1 the value after one more step: 170 + 17 = 187.
		Assert.Contains("Attack[0] \"170\"", s);
		Assert.Contains("Attack[1] \"187\"", s); // a forward level adds a tenth
		Assert.Contains("CostMoney \"1000\"", s);
		h.Do("click V_GeneralsAdvanced/AdvancedBtn");
		Assert.Contains("\"user_hero_id\":\"2\"", h.WaitForRequest("area 18-2"));
		s = h.WaitFor("AdvanceSuccessPanel(Clone)");
		Assert.Contains("ForwardLevel[0] \"+1\"", s);
		// After advancing, the current step shows +1 and the next step's cost doubles from 1000 to
		// 2000.
		Assert.Contains("CostMoney \"2000\"", s);
	}

	[Fact]
	public void J36_AwakenSpendsPills()
	{
		// Four pills under bag id 9 back the CurAwakeDan count of 4, and each awakening costs one.
		using var h = Generals(x => x.Item("{\"action\":\"insert\",\"id\":\"9\",\"item_id\":\"60017\",\"type\":\"3\",\"count\":\"4\"}"));
		h.Do("click " + Row + "1/IconBtn");
		h.WaitFor("V_HeroInfo");
		h.Do("click V_HeroInfo/AwakeBtn");
		string s = h.WaitFor("V_HeroJueXing");
		Assert.Contains("AwakeLevel[0] \"Awakening +0\"", s);
		Assert.Contains("CurAwakeDan \"4\"", s);
		Assert.Contains("CostAwakeDan \"1\"", s);
		h.Do("press V_HeroJueXing/AwakeBtn");
		h.Do("wait 1.1"); // held past a second, the button repeats
		h.Do("release V_HeroJueXing/AwakeBtn");
		// The test only checks that an awaken request went out, not how many requests the repeat
		// produced.
		Assert.Contains("\"user_hero_id\":\"2\"", h.WaitForRequest("area 18-24"));
	}

	[Fact]
	public void J37_TrainingRollsAndKeeps()
	{
		using var h = Generals(x => x.Item("{\"action\":\"insert\",\"id\":\"8\",\"item_id\":\"60004\",\"type\":\"3\",\"count\":\"5\"}"));
		h.Do("click " + Row + "1/IconBtn");
		h.WaitFor("V_HeroInfo");
		h.Do("click V_HeroInfo/TrainBtn");
		h.WaitFor("V_HeroPeiYang");
		string s = h.Show();
		Assert.Contains("CurrentValues[0] \"0/800000\"", s);
		Assert.Contains("CurrentValues[1] \"0/9000\"", s); // 120 x Guan Yu's base defence 75, not awakened
		h.Do("click V_HeroPeiYang/SelectOptions[0]");
		h.Do("click V_HeroPeiYang/TrainBtn");
		// SelectOptions[0] is expected to send mode 1, and a single roll goes out as count 1.
		Assert.Contains("\"user_hero_id\":\"2\",\"mode\":\"1\",\"count\":\"1\"", h.WaitForRequest("area 18-22"));
		Assert.Contains("AddValues[3] \"[00ff00]10\"", h.WaitFor("[00ff00]10"));
		// Keeping the roll sends area 18-23 and moves the rolled 10 from AddValues[3] into
		// CurrentValues[3].
		h.Do("click V_HeroPeiYang/ReplayBtn");
		Assert.NotNull(h.WaitForRequest("area 18-23"));
		Assert.Contains("CurrentValues[3] \"10/", h.WaitFor("CurrentValues[3] \"10/"));
		// The kept attribute's effect plays, then the success tip shows.
		Assert.Contains("LiquidEffictObj[3]", h.Show());
		// After 1.5 game seconds the effect object is gone and only the tip remains.
		h.Do("wait 1.5");
		s = h.Show();
		Assert.Contains("SystemTips(Clone)", s);
		Assert.DoesNotContain("LiquidEffictObj", s);
	}

	[Fact]
	public void J39_HeroSoulDropSources()
	{
		using var h = Generals(x => x.Item("{\"action\":\"insert\",\"id\":\"7\",\"item_id\":\"71004\",\"type\":\"7\",\"count\":\"4\"}"));
		h.Do("click V_Generals/GeneralsSoulBtn");
		// Four of the ten souls needed; the owned count is wrapped in red colour markup.
		Assert.Contains("ProgressNum \"[FF0000]4/[6a3906]10\"", h.WaitFor("Sun Shangxiang Soul"));
		h.Do("click V_Generals/SVC/Grids[1]/SoulItem(Clone)/IconBtn");
		// Opening the soul's sources asks the server about point 1001, the Village Gate point of
		// the first chapter in the default replies.
		Assert.Contains("\"point_ids\":[\"1001\"]", h.WaitForRequest("area 17-19"));
		string s = h.WaitFor("Village Gate");
		Assert.Contains("DropDesc \"[Yellow Turban Revolt - Village Gate]\"", s);
		Assert.Contains("DropName \"Secret Shop\"", s);
		Assert.Contains("GoToObj", s); // the stage is passed: no locked mark on any row
		Assert.DoesNotContain("UnOpenObj", s);
	}

	[Fact]
	public void J40_FashionOpensWithoutAView()
	{
		// The first commit holds no fashion screen: the entry closes the list and builds only the model.
		using var h = Generals();
		// This uses row 0, not the row 1 used elsewhere. After the click, neither the hero list
		// nor the top bar is on screen.
		h.Do("click " + Row + "0/FashionClothBtn");
		string s = h.Show();
		Assert.DoesNotContain("V_Generals", s);
		Assert.DoesNotContain("V_PeopleInfo", s);
	}

	[Fact]
	public void J42_RedCardShowsLuckAndSummons()
	{
		using var h = Harness.Home();
		h.Do("click V_MainScene/RedCardBtn");
		// The screen fills once the summon data arrives: ten summons left and one free today.
		string s = h.WaitFor("TodayCanSummonTimes \"10\"");
		Assert.Contains("LuckyValue_Total \"100\"", s);
		Assert.Contains("GetHeroNames[1] \"[ED8C0C]Guan Yu\"", s);
		Assert.Contains("TodayFreeNums \"1\"", s);
		h.Do("click V_RedCard/SummonOneBtn");
		Assert.Contains("\"count\":\"1\"", h.WaitForRequest("area 48-2"));
		s = h.WaitFor("SignInRewardPanelTrsf(Clone)");
		// A single summon lowers the remaining count from 10 to 9 once the reward panel appears.
		Assert.Contains("TodayCanSummonTimes \"9\"", s);
	}

	[Fact]
	public void J41_DestinyShowsTheCurrentNode()
	{
		using var h = Harness.Home();
		h.Do("click V_MainScene/DestinyBtn");
		string s = h.WaitFor("Destiny I");
		Assert.Contains("DestinyRightName \"Destiny II\"", s);
		Assert.Contains("NeededStar \"Stars needed: 3\"", s);
		// The request is checked after the screen. This order works because WaitForRequest
		// searches every request received so far.
		Assert.NotNull(h.WaitForRequest("area 24-1"));
	}

	[Fact]
	public void J136_RefineChoosesAHeroAndSends()
	{
		// SpareHero is passed straight in as the replies action, without opening the hero list
		// first.
		using var h = Harness.Home(SpareHero);
		h.Do("click V_MainScene/RefineBtn");
		h.WaitFor("V_Refine");
		h.Do("click V_Refine/IconBtns[0]");
		Assert.Contains("Zhang Fei", h.WaitFor("V_RefineChoose"));
		h.Do("click V_RefineChoose/Grid/HeroItem(Clone)/Check");
		// Ticking the one spare hero shows 1 of at most 5 selections.
		Assert.Contains("SelectNums \"1/5\"", h.Show());
		h.Do("click V_RefineChoose/ConfirmBtn");
		Assert.Contains("IconLabels[0] \"[F63ECE]Zhang Fei\"", h.WaitFor("IconLabels[0] \"[F63ECE]Zhang Fei\""));
		h.Do("click V_Refine/RefineBtn");
		// The refine request lists id 3, the id SpareHero inserted.
		Assert.Contains("\"ids\":[\"3\"]", h.WaitForRequest("area 25-1"));
	}

	[Fact]
	public void J38_SellHeroesTicksRowsAndTotals()
	{
		using var h = Harness.Home(SpareHero);
		h.Do("click V_MainScene/GeneralsBtn");
		h.WaitFor("V_Generals");
		h.Do("click V_Generals/SellBtn");
		Assert.Contains("Price \"1000\"", h.WaitFor("HeroSellItem(Clone)"));
		h.Do("click V_GoodsSell/SVC/Grids[0]/HeroSellItem(Clone)/Check");
		string s = h.Show();
		Assert.Contains("SellNum \"1\"", s);
		// The total sums the ticked rows: one row at 1000 gives 1000.
		Assert.Contains("SellMoney \"1000\"", s);
		h.Do("click V_GoodsSell/SellBtn");
		// Selling heroes needs a TipsPanel confirm, whereas selling props below sends without one.
		h.Do("click TipsPanel(Clone)/ConfirmBtn");
		Assert.Contains("\"user_hero_ids\":[\"3\"]", h.WaitForRequest("area 18-3"));
		Assert.True(h.WaitUntil(() => !h.Show().Contains("HeroSellItem(Clone)")));
	}

	[Fact]
	public void J47_SellPropsTicksRowsAndTotals()
	{
		using var h = Harness.Home();
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("Stamina Pill");
		h.Do("click V_Bag/SellBtn");
		Assert.Contains("Price \"500\"", h.WaitFor("SpSellItem(Clone)"));
		h.Do("click V_GoodsSell/SVC/Grids[0]/SpSellItem(Clone)/Check");
		Assert.Contains("SellMoney \"500\"", h.Show());
		h.Do("click V_GoodsSell/SellBtn");
		Assert.Contains("\"user_item_ids\":[\"2\"]", h.WaitForRequest("area 13-3"));
		// The sold row is expected to vanish once the sell reply is applied.
		Assert.True(h.WaitUntil(() => !h.Show().Contains("SpSellItem(Clone)")));
	}

	[Fact]
	public void J55_PropsBagAndTreasureTab()
	{
		using var h = Harness.Home();
		h.Do("click V_GameMenu/BagBtn");
		// One item in the bag, the Stamina Pill, counted against 50.
		Assert.Contains("Capacity \"1/50\"", h.WaitFor("Stamina Pill"));
		h.Do("click V_Bag/BtnMenuM[1]");
		string s = h.Show();
		Assert.DoesNotContain("Stamina Pill", s);
		// The second tab shows no props and a count of 0, so Capacity counts only the tab on
		// screen.
		Assert.Contains("Capacity \"0/50\"", s);
	}
}
