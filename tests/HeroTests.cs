using System;
using System.IO;
using Xunit;

/// <summary>Issue 10: destiny, refine choose (hero rows), hero and prop selling (selectable rows), props bag.</summary>
public class HeroTests
{
	/// <summary>Adds Zhang Fei off the lineup, so refine and sell have a hero to list.</summary>
	static void SpareHero(Harness h)
	{
		string heroes = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "area", "18-1.json"));
		h.Reply("area/18-1", heroes.Replace("],\"petlist\"", ",{\"action\":\"insert\",\"id\":\"3\",\"hero_id\":\"1003\",\"lockon\":\"0\",\"position\":\"-1\",\"starlevel\":\"0\",\"strengthlevel\":\"1\",\"strengthexp\":\"0\",\"strengthexps\":\"0\",\"strengthcoppers\":\"0\",\"forwardlevel\":\"0\",\"forwardcoppers\":\"0\",\"fate_id\":\"0\",\"fateexp\":\"0\",\"equipdata\":[],\"treasuredata\":[],\"fightsouldata\":[],\"dressdata\":[],\"destinydata\":\"\",\"equiprefinedata\":\"\",\"herogrowdata\":[]}],\"petlist\""));
	}

	[Fact]
	public void J41_DestinyShowsTheCurrentNode()
	{
		using var h = HomeTests.Home();
		h.Do("click V_MainScene/DestinyBtn");
		string s = h.WaitFor("Destiny I");
		Assert.Contains("DestinyRightName \"Destiny II\"", s);
		Assert.Contains("NeededStar \"Stars needed: 3\"", s);
		Assert.NotNull(h.WaitForRequest("area 24-1"));
	}

	[Fact]
	public void J136_RefineChoosesAHeroAndSends()
	{
		using var h = HomeTests.Home(SpareHero);
		h.Do("click V_MainScene/RefineBtn");
		h.WaitFor("V_Refine");
		h.Do("click V_Refine/IconBtns[0]");
		Assert.Contains("Zhang Fei", h.WaitFor("V_RefineChoose"));
		h.Do("click V_RefineChoose/Grid/HeroItem(Clone)/Check");
		Assert.Contains("SelectNums \"1/5\"", h.Show());
		h.Do("click V_RefineChoose/ConfirmBtn");
		Assert.Contains("IconLabels[0] \"Zhang Fei\"", h.WaitFor("IconLabels[0] \"Zhang Fei\""));
		h.Do("click V_Refine/RefineBtn");
		Assert.Contains("\"ids\":[\"3\"]", h.WaitForRequest("area 25-1"));
	}

	[Fact]
	public void J38_SellHeroesTicksRowsAndTotals()
	{
		using var h = HomeTests.Home(SpareHero);
		h.Do("click V_MainScene/GeneralsBtn");
		h.WaitFor("V_Generals");
		h.Do("click V_Generals/SellBtn");
		Assert.Contains("Price \"1000\"", h.WaitFor("HeroSellItem(Clone)"));
		h.Do("click V_GoodsSell/SVC/Grids[0]/HeroSellItem(Clone)/Check");
		string s = h.Show();
		Assert.Contains("SellNum \"1\"", s);
		Assert.Contains("SellMoney \"1000\"", s);
	}

	[Fact]
	public void J47_SellPropsTicksRowsAndTotals()
	{
		using var h = HomeTests.Home();
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("Stamina Pill");
		h.Do("click V_Bag/SellBtn");
		Assert.Contains("Price \"500\"", h.WaitFor("SpSellItem(Clone)"));
		h.Do("click V_GoodsSell/SVC/Grids[0]/SpSellItem(Clone)/Check");
		Assert.Contains("SellMoney \"500\"", h.Show());
	}

	[Fact]
	public void J55_PropsBagAndTreasureTab()
	{
		using var h = HomeTests.Home();
		h.Do("click V_GameMenu/BagBtn");
		Assert.Contains("Capacity \"1/50\"", h.WaitFor("Stamina Pill"));
		h.Do("click V_Bag/BtnMenuM[1]");
		string s = h.Show();
		Assert.DoesNotContain("Stamina Pill", s);
		Assert.Contains("Capacity \"0/50\"", s);
	}
}
