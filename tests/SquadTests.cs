using System;
using Xunit;

/// <summary>Squad, its slots and bonds, lineup order, another player's squad, souls, hunter soul and pets.</summary>
public class SquadTests
{
	/// <summary>
	/// Path of a lineup slot icon; a row number is appended after the '#', as Harness.Enter does
	/// for area items.
	/// </summary>
	const string Icon = "V_Squad/IconGroup/IconCopyObj(Clone)#";

	/// <summary>
	/// Boots into Home with the given reply edits, opens the squad screen from the game menu and
	/// waits for it; the caller disposes the Harness.
	/// </summary>
	static Harness Squad(Action<Harness> replies = null)
	{
		var h = Harness.Home(replies);
		h.Do("click V_GameMenu/BattleArrayBtn");
		// The wait's result is not asserted, so a squad screen that never opens fails only at the
		// test's own checks.
		h.WaitFor("V_Squad");
		return h;
	}

	[Fact]
	public void J56_SquadShowsLineupAndEquipsAllAtOnce()
	{
		using var h = Squad();
		string s = h.Show();
		Assert.Contains("HeroName \"[ED8C0C]Player\"", s);
		Assert.Contains("Icon [head_1002]", s);
		h.Do("click V_Squad/OneKeyEquipBtn");
		// One-key equip has to send 18-7 for user hero 1 before the Iron Sword shows.
		Assert.Contains("\"user_hero_id\":\"1\"", h.WaitForRequest("area 18-7"));
		Assert.Contains("Name \"[B7F12D]Iron Sword\"", h.WaitFor("Iron Sword"));
	}

	[Fact]
	public void BondsComeFromProfitRowsAndTheLineup()
	{
		using var h = Squad();
		h.Do("click " + Icon + "1/IconBtn");
		string s = h.WaitFor("HeroName \"Guan Yu\"");
		// Guan Yu's bonds (sg_hero.profit_ids 1,2,3): Liu Bei is in the lineup, Zhang Fei and the Iron Sword are not.
		Assert.Contains("[00FBFF]Attack +15%", s);
		Assert.Contains("[9C9C9C]Defence +10%", s);
		Assert.Contains("[9C9C9C]Attack +10%", s);
		Assert.Contains("Desc \"1 bonds active\"", s);
	}

	[Fact]
	public void J48_ChangeEquipmentOnASlotActivatesItsBond()
	{
		using var h = Squad();
		h.Do("click " + Icon + "1/IconBtn");
		h.WaitFor("HeroName \"Guan Yu\"");
		h.Do("click V_Squad/Equips[0]/AddBtn");
		Assert.Contains("Name \"[B7F12D]Iron Sword\"", h.WaitFor("V_ChangeEquip"));
		h.Do("click V_ChangeEquip/Grid/0/Btns[2]");
		// The slot was empty, so the change request carries an empty old item id.
		Assert.Contains("\"user_hero_id\":\"2\",\"old_user_item_id\":\"\",\"new_user_item_id\":\"1\"", h.WaitForRequest("area 18-10"));
		string s = h.WaitFor("Guan Yu activates Trusted Blade");
		Assert.Contains("[00FBFF]Attack +10%", s);
		Assert.Contains("Desc \"2 bonds active\"", s);
	}

	[Fact]
	public void J57_ChangeHeroIntoAnEmptySlot()
	{
		// SpareHero runs as the replies action, so the spare hero exists at boot; Zhang Fei, user
		// hero 3, is then offered for position 2.
		using var h = Squad(HeroTests.SpareHero);
		h.Do("click " + Icon + "2/AddBtn");
		h.Do("click V_Squad/HeroInfoBtn");
		Assert.Contains("Zhang Fei", h.WaitFor("V_ChangeHero"));
		h.Do("click V_ChangeHero/SVC/Grids[0]/ItemObj(Clone)/UpBtn");
		Assert.Contains("\"user_hero_id\":\"3\",\"position\":\"2\"", h.WaitForRequest("area 18-5"));
		Assert.Contains("Icon [head_1003]", h.WaitFor("Icon [head_1003]"));
	}

	[Fact]
	public void J58_LineupOrderShowsTheSixPlaces()
	{
		// UserInfo.site holds the sample hero id of each of the six places.
		using var h = Squad();
		h.Do("click V_Squad/DoubtfulBtn");
		string s = h.WaitFor("V_LineUp");
		Assert.Contains("HeroLineupObj[1]\n    Slot\n    1002\n      Name \"[ED8C0C]Guan Yu[00ff00] +0\"", s);
		// Closing without moving a card saves nothing.
		h.Do("click V_LineUp/CloseBtn");
		Assert.DoesNotContain("V_LineUp", h.Show());
		// WaitForRequest returns null on timeout, so half a second without an 18-9 request counts
		// as nothing saved.
		Assert.Null(h.WaitForRequest("area 18-9", 0.5));
		// Dropping Guan Yu on Liu Bei swaps their places; closing saves the new order.
		h.Do("click V_Squad/DoubtfulBtn");
		h.WaitFor("V_LineUp");
		// A successful drag is expected to print nothing.
		Assert.Equal("", h.Do("drag V_LineUp/HeroLineupObj[1]/1002 V_LineUp/HeroLineupObj[0]/1001"));
		Assert.Contains("HeroLineupObj[0]\n    Slot\n    1002", h.Show());
		h.Do("click V_LineUp/CloseBtn");
		// site lists hero ids by place, so after the swap 1002 comes before 1001.
		Assert.Contains("\"site\":[\"1002\",\"1001\",\"0\"", h.WaitForRequest("area 18-9"));
	}

	[Fact]
	public void J59_AnotherPlayersSquadFromTheArenaRanking()
	{
		using var h = Harness.Home();
		ModesTests.Open(h, "28-5", "V_GameMenu/ActivityBtn", "V_Activity/ArenaBtn");
		h.WaitFor("Caocao");
		h.Do("click V_Arena/TabBtns[1]");
		h.WaitFor("LineUpBtn");
		h.Do("click V_Arena/Grid/ArenaItem(Clone)/LineUpBtn");
		// Opening a ranked player's lineup asks for it with 18-20 and that player's user id.
		Assert.Contains("\"user_id\":\"20101\"", h.WaitForRequest("area 18-20"));
		string s = h.WaitFor("V_ViewOtherSquad");
		Assert.Contains("HeroName \"[ED8C0C]Caocao\"", s);
		Assert.Contains("Icon [head_1003]", s);
		// No slot starts selected, so another slot opens its hero.
		h.Do("click V_ViewOtherSquad/IconGroup/IconCopyObj(Clone)#1/IconBtn");
		// The name's colour is not fixed, so the pattern accepts any six-digit hex colour tag.
		Assert.Matches("HeroName \"\\[[0-9A-F]{6}\\]Zhang Fei\"", h.WaitFor("Zhang Fei\"", 3));
	}

	[Fact]
	public void J134_EquipASoulOnTheFirstSlot()
	{
		// The soul as the 18-10 reply returns it, worn by hero 1; the bag row copies it as an
		// insert with hero_id 0.
		string soul = "{\"action\":\"update\",\"id\":\"11\",\"item_id\":\"1301001\",\"type\":\"13\",\"count\":\"1\",\"hero_id\":\"1\",\"strengthlevel\":\"1\",\"strengthexp\":\"0\"}";
		using var h = Squad(x => {
			x.Item(soul.Replace("update", "insert").Replace("\"hero_id\":\"1\"", "\"hero_id\":\"0\""));
			string hero = x.Text("area/18-1");
			// Cuts the first hero record out of 18-1: from the first {"action" up to the first
			// "},", keeping the '}' (length is end minus start plus one), then marks it as an
			// update wearing the soul.
			hero = hero.Substring(hero.IndexOf("{\"action\""), hero.IndexOf("},") - hero.IndexOf("{\"action\"") + 1).Replace("insert", "update").Replace("\"fightsouldata\":[]", "\"fightsouldata\":[[\"1301001\",\"11\"]]");
			x.Reply("area/18-10", "{\"code\":0,\"content\":{\"herolist\":[" + hero + "],\"itemlist\":[" + soul + "]}}");
		});
		h.Do("click V_Squad/ZenSoulBtn");
		h.Do("click V_Squad/FightSoulT/Souls[0]/AddBtn");
		string s = h.WaitFor("V_SoulList");
		Assert.Contains("SoulName \"Flame Soul\"", s);
		Assert.Contains("Des \"Physical Defence+25\"", s);
		h.Do("click V_SoulList/SoulListGrid/item0/Upgrade");
		Assert.Contains("\"user_hero_id\":\"1\",\"new_user_item_id\":\"11\"", s = h.WaitForRequest("area 18-10"));
		// The same request must also name slot position 0.
		Assert.Contains("\"position\":\"0\"", h.WaitForRequest("area 18-10"));
		Assert.True(h.WaitUntil(() => !h.Show().Contains("V_SoulList")));
		// The menu drops back below the squad screen, as after the list's return button.
		Assert.Equal(10, UnityEngine.GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth);
		Assert.Contains("Souls[0]\n      SoulName \"[00E6F0]Flame Soul\"", h.WaitFor("SoulName \"[00E6F0]Flame Soul\""));
	}

	[Fact]
	public void FullHeroBagStopsTheSweepAndOpensTheHeroList()
	{
		using var h = Harness.Home(x => {
			HeroTests.SpareHero(x);
			// With the bag cut from 50 to 2 and SpareHero's extra hero, three heroes overflow it
			// (3/2).
			x.Patch("area/11-1", "\"bagsize\":{\"heroes\":\"50\"", "\"bagsize\":{\"heroes\":\"2\"");
			x.Copies(true);
		});
		// Copies(true) lists the next chapter too, and row "0" is passed to Stage.
		h.Stage("0");
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/MupFight[0]");
		Assert.Contains("Tips \"Player, your Hero bag is full. Make some room first.\"", h.WaitFor("V_BagFullTips"));
		h.Do("click V_BagFullTips/BagBtn");
		Assert.Contains("GeneralsNum \"3/2\"", h.WaitFor("V_Generals"));
		// No 17-2 request means the sweep was never sent.
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 17-2"));
	}
}
