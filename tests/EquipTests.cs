/*
 * Tests the equipment bag and its follow-on screens through a Harness. Bag opens the bag from Home
 * and waits for the default Iron Sword, and tests click into its detail, strengthen and refine
 * views, checking both the requests sent and the values shown after each reply. Stones gives the
 * role five refine stones through an item update before Home is reached. The last test starts from
 * the squad screen instead and checks the drop sources of an empty slot.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>Equipment bag, detail, strengthen and refine, drop sources.</summary>
public class EquipTests
{
	/// <summary>
	/// First item of the first bag grid; tests append a child button name to it.
	/// </summary>
	const string Item = "V_EquipBag/SVC/Grids[0]/EquipItem(Clone)";

	static Harness Bag(Action<Harness> replies = null)
	{
		var h = Harness.Home(replies);
		h.Do("click V_MainScene/EquipBagBtn");
		h.WaitFor("Iron Sword");
		return h;
	}

	/// <summary>
	/// Inserts five refine stones (item 60021) as user item 12, which the refine tab then counts
	/// down.
	/// </summary>
	static void Stones(Harness h) => h.Item("{\"action\":\"insert\",\"id\":\"12\",\"item_id\":\"60021\",\"type\":\"3\",\"count\":\"5\"}");

	[Fact]
	public void J43_EquipmentBagListsGearAndExpands()
	{
		using var h = Bag();
		string s = h.Show();
		Assert.Contains("Capacity \"1/50\"", s);
		Assert.Contains("Level \"1\"", s);
		h.Do("click V_EquipBag/ExpandBtn");
		h.Do("click TipsPanel(Clone)/ConfirmBtn");
		Assert.Contains("\"index\":\"1\"", h.WaitForRequest("area 13-2"));
		// Expanding after confirmation sends 13-2 with index 1 and raises the capacity from 50 to
		// 75.
		Assert.Contains("Capacity \"1/75\"", h.WaitFor("1/75"));
	}

	[Fact]
	public void J44_EquipmentDetailShowsItsLevelCap()
	{
		using var h = Bag();
		h.Do("click " + Item + "/IconBtn");
		string s = h.WaitFor("V_EquipInfo");
		Assert.Contains("EquipName \"[B7F12D]Iron Sword\"", s);
		Assert.Contains("StrengthLv \"1/120\"", s);
	}

	[Fact]
	public void J45_StrengthenAndRefine()
	{
		using var h = Bag(Stones);
		h.Do("click " + Item + "/Btns[0]");
		string s = h.WaitFor("V_EquipStrength");
		Assert.Contains("StrengthCost \"100\"", s);
		h.Do("click V_EquipStrength/StrengthBtn");
		Assert.Contains("\"user_item_id\":\"1\",\"auto\":\"0\"", h.WaitForRequest("area 13-4"));
		s = h.WaitFor("StrengthLv[0] \"2/120\"");
		// At level 2 the next strengthen costs 150, up from 100, and the copper shown is 4900.
		Assert.Contains("StrengthCost \"150\"", s);
		Assert.Contains("Copper \"4900\"", s);
		h.Do("click V_EquipStrength/TabBtns[1]");
		Assert.Contains("RefineStones[0] \"5\"", h.WaitFor("Panels[1]"));
		h.Do("press V_EquipStrength/WashBtns[0]");
		h.Do("wait 0.6"); // held past half a second, the button repeats
		h.Do("release V_EquipStrength/WashBtns[0]");
		Assert.Contains("\"user_item_id\":\"1\",\"mode\":\"0\",\"item_id\":\"60021\"", h.WaitForRequest("area 13-15"));
		Assert.Contains("RefineStones[0] \"4\"", h.WaitFor("RefineStones[0] \"4\""));
	}

	[Fact]
	public void J45_AFailedRefineLetsTheNextTapSend()
	{
		// Refine replies with error code 10001; the button must not be left waiting, so a second
		// tap has to send a second 13-15.
		using var h = Bag(x => { Stones(x); x.Reply("area/13-15", "{\"code\":10001}"); });
		h.Do("click " + Item + "/Btns[0]");
		h.WaitFor("V_EquipStrength");
		h.Do("click V_EquipStrength/TabBtns[1]");
		h.WaitFor("Panels[1]");
		h.Do("tap V_EquipStrength/WashBtns[0]");
		h.WaitForRequest("area 13-15");
		h.WaitFor("SystemTips(Clone)");
		h.Do("tap V_EquipStrength/WashBtns[0]");
		// Two 13-15 requests must arrive within the wait; a single one would mean the failed reply
		// left the button blocked.
		Assert.True(h.WaitUntil(() => h.Received.Count(r => r.StartsWith("area 13-15")) == 2, 3));
	}

	[Fact]
	public void J49_EmptySlotShowsWhereItsGearDrops()
	{
		using var h = Harness.Home();
		h.Do("click V_GameMenu/BattleArrayBtn");
		h.WaitFor("V_Squad");
		h.Do("click V_Squad/Equips[1]/AddBtn");
		// Tapping the empty armour slot asks 17-19 for drop sources, here point 1001, and lists
		// both a stage and a shop source.
		Assert.Contains("\"point_ids\":[\"1001\"]", h.WaitForRequest("area 17-19"));
		string s = h.WaitFor("Village Gate");
		Assert.Contains("Name \"[00E6F0]Bronze Armour\"", s);
		Assert.Contains("DropName \"Stage\"", s);
		Assert.Contains("DropDesc \"[Yellow Turban Revolt - Village Gate]\"", s);
		Assert.Contains("DropName \"Secret Shop\"", s);
	}
}
