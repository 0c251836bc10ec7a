using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Issue 8: Home shell, player detail, new-feature notice, chat, friends, bag use popup.</summary>
public class HomeTests
{
	/// <summary>Boots with every module on at level 30 (the default 11-1 has none on) and reaches Home.</summary>
	public static Harness Home(Action<Harness> replies = null, string level = "30")
	{
		var h = new Harness(false);
		string mods = "{" + string.Join(",", "bag chat destiny friend refund fightsoul pet equip".Split(' ').Select(m => "\"" + m + "\":\"1\"")) + "}";
		string user = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "area", "11-1.json"));
		h.Reply("area/11-1", user.Replace("\"modules\":{}", "\"modules\":" + mods).Replace("\"level\":\"5\"", "\"level\":\"" + level + "\""));
		replies?.Invoke(h);
		h.Boot();
		h.WaitFor("S2");
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#1/BgBtn");
		h.Do("click V_Login/StartBtn");
		Assert.Contains("V_MainScene", h.WaitFor("V_MainScene"));
		h.Do("click V_Announce/CloseBtn");
		return h;
	}

	[Fact]
	public void J11_HomeShowsSceneTopBarMenuAndNotices()
	{
		using var h = Home();
		string s = h.Show();
		foreach (string v in new[] { "V_MainScene", "V_PeopleInfo", "V_GameMenu", "V_SystemNotice" })
			Assert.Contains("\n" + v + "\n", "\n" + s);
		Assert.Contains("Name \"Player\"", s);
	}

	[Fact]
	public void J17_PlayerDetailAndRename()
	{
		using var h = Home();
		h.Do("click V_PeopleInfo/BgClick");
		Assert.Contains("V_UserInfo", h.WaitFor("V_UserInfo"));
		h.Do("click V_UserInfo/OpenChangeNameBtn");
		h.Do("type V_UserInfo/ChangeName NewName");
		h.Do("click V_UserInfo/ChangeNameBtn");
		Assert.Contains("\"nickname\":\"NewName\"", h.WaitForRequest("area 11-2"));
		Assert.Contains("Nickname changed.", h.WaitFor("Nickname changed."));
	}

	[Fact]
	public void J116_ChatListAndSend()
	{
		using var h = Home();
		h.Do("click V_MainScene/ChatBtn");
		Assert.Contains("Hello world", h.WaitFor("Hello world"));
		h.Do("type V_Chat/SendMsg hi");
		h.Do("click V_Chat/SendBtn");
		Assert.Contains("\"content\":\"hi\"", h.WaitForRequest("area 15-2"));
	}

	[Fact]
	public void J117_FriendsOpensAndGoesBack()
	{
		using var h = Home();
		h.Do("click V_MainScene/FriendBtn");
		Assert.Contains("V_FriendsMain", h.WaitFor("V_FriendsMain"));
		h.Do("click V_FriendsMain/BackBtn");
		Assert.Contains("V_GameMenu", h.WaitFor("V_GameMenu"));
	}

	[Fact]
	public void J31_UsePropWithQuantityPopup()
	{
		using var h = Home();
		h.Do("click V_GameMenu/BagBtn");
		Assert.Contains("Stamina Pill", h.WaitFor("Stamina Pill"));
		h.Do("click V_Bag/Grid/0/Btns[2]");
		Assert.Contains("Up to 5 at a time", h.WaitFor("GoodUsePropPanel(Clone)"));
		h.Do("click GoodUsePropPanel(Clone)/PropAddBtn");
		h.Do("click GoodUsePropPanel(Clone)/PropConfirmBtn");
		string use = h.WaitForRequest("area 13-8");
		Assert.Contains("\"user_item_id\":\"2\"", use);
		Assert.Matches("\"count\":\"?2\"?[,}]", use);
	}

	[Fact]
	public void J19_J20_LevelUpThenNewFeatureNotice()
	{
		using var h = Home(x => x.Reply("area/13-8", "{\"code\":0,\"content\":{\"itemlist\":[],\"purse\":{\"level\":\"10\"},\"rewards\":{}}}"), "5");
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("Stamina Pill");
		h.Do("click V_Bag/Grid/0/Btns[2]");
		h.Do("click GoodUsePropPanel(Clone)/PropConfirmBtn");
		Assert.Contains("Level \"10\"", h.WaitFor("V_LevelUp"));
		h.WaitForRequest("area 11-12");
		h.Do("click V_LevelUp/ConfirmBtn");
		Assert.Contains("Elite Copies unlocked.", h.WaitFor("Elite Copies unlocked."));
	}
}
