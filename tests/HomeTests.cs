using System.Linq;
using Xunit;

/// <summary>Home and its shell, settings, rankings, chat, friends and the shared popups, opened from Home.</summary>
public class HomeTests
{
	[Fact]
	public void J11_HomeShowsSceneTopBarMenuAndNotices()
	{
		using var h = Harness.Home();
		string s = h.Show();
		foreach (string v in new[] { "V_MainScene", "V_PeopleInfo", "V_GameMenu", "V_SystemNotice" })
			Assert.Contains("\n" + v + "\n", "\n" + s);
		Assert.Contains("Name \"[ED8C0C]Player\"", s);
	}

	[Fact]
	public void J17_PlayerDetailTimersAndRename()
	{
		// Worked: 125 s is 00:02:05 and 3725 s is 01:02:05. Some seconds pass before the panel
		// opens, so the checks allow the last digit to be 0 to 4.
		using var h = Harness.Home(x => x.Patch("area/11-1", "\"physicaldata\":[\"0\",\"0\"", "\"physicaldata\":[\"125\",\"3725\""));
		h.Do("click V_PeopleInfo/BgClick");
		string s = h.WaitFor("PhysicalFullTime \"01:02:0");
		Assert.Matches("PhysicalNextTime \"00:02:0[0-4]\"", s);
		Assert.Matches("PhysicalFullTime \"01:02:0[0-4]\"", s);
		h.Do("click V_UserInfo/OpenChangeNameBtn");
		h.Do("type V_UserInfo/ChangeName NewName");
		h.Do("click V_UserInfo/ChangeNameBtn");
		// The rename request must carry the typed name.
		Assert.Contains("\"nickname\":\"NewName\"", h.WaitForRequest("area 11-2"));
		Assert.Contains("Nickname changed.", h.WaitFor("Nickname changed."));
	}

	[Fact]
	public void J116_ChatListAndSend()
	{
		using var h = Harness.Home();
		h.Do("click V_MainScene/ChatBtn");
		Assert.Contains("Hello world", h.WaitFor("Hello world"));
		h.Do("type V_Chat/SendMsg hi");
		h.Do("click V_Chat/SendBtn");
		Assert.Contains("\"content\":\"hi\"", h.WaitForRequest("area 15-2"));
	}

	[Fact]
	public void J117_FriendsOpensAndGoesBack()
	{
		using var h = Harness.Home();
		h.Do("click V_MainScene/FriendBtn");
		Assert.Contains("V_FriendsMain", h.WaitFor("V_FriendsMain"));
		h.Do("click V_FriendsMain/BackBtn");
		Assert.Contains("V_GameMenu", h.WaitFor("V_GameMenu"));
	}

	[Fact]
	public void J31_UsePropWithQuantityPopup()
	{
		using var h = Harness.Home();
		h.Do("click V_GameMenu/BagBtn");
		Assert.Contains("Stamina Pill", h.WaitFor("Stamina Pill"));
		h.Do("click V_Bag/Grid/0/Btns[2]");
		Assert.Contains("Up to 5 at a time", h.WaitFor("GoodUsePropPanel(Clone)"));
		h.Do("click GoodUsePropPanel(Clone)/PropAddBtn");
		h.Do("click GoodUsePropPanel(Clone)/PropConfirmBtn");
		string use = h.WaitForRequest("area 13-8");
		Assert.Contains("\"user_item_id\":\"2\"", use);
		// Starting from one, a single add click gives 2. The pattern accepts the count either as a
		// quoted string or as a bare number.
		Assert.Matches("\"count\":\"?2\"?[,}]", use);
	}

	[Fact]
	public void J19_J20_LevelUpThenNewFeatureNotice()
	{
		// The role starts at level 5 and the prop's reply puts the purse at level 10, so using the
		// pill triggers a level-up.
		using var h = Harness.Home(x => { x.Role("level", "5"); x.Reply("area/13-8", "{\"code\":0,\"content\":{\"itemlist\":[],\"purse\":{\"level\":\"10\"},\"rewards\":{}}}"); });
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("Stamina Pill");
		h.Do("click V_Bag/Grid/0/Btns[2]");
		h.Do("click GoodUsePropPanel(Clone)/PropConfirmBtn");
		string s = h.WaitFor("Name \"Copper\"");
		// Cutting at V_LevelUp limits the checks to that panel, since the same names can appear
		// earlier on screen.
		s = s.Substring(s.IndexOf("V_LevelUp"));
		Assert.Contains("Level \"10\"", s);
		// The newline and indent tie the 100 to the Copper row rather than to any other Nums line.
		Assert.Contains("Nums \"100\"\n      Name \"Copper\"", s);
		Assert.Contains("Name \"Stamina Pill\"", s);
		// The new-feature notice is only expected after the level-up panel is confirmed.
		h.WaitForRequest("area 11-12");
		h.Do("click V_LevelUp/ConfirmBtn");
		Assert.Contains("Elite Copies unlocked.", h.WaitFor("Elite Copies unlocked."));
	}

	static string Open(Harness h, string button, string shown)
	{
		h.Do("click " + button);
		return h.WaitFor(shown);
	}

	[Fact]
	public void J12_ActivityMenuShowsModesAndRedDots()
	{
		// The flags are inserted at the start of update. The checks expect ArenaRed and MineRed on
		// and BloodyPalaceRed off.
		using var h = Harness.Home(x => x.Patch("area/11-4", "\"update\":{", "\"update\":{\"arena\":\"1\",\"tower\":\"0\",\"flying\":\"1\","));
		string s = Open(h, "V_GameMenu/ActivityBtn", "V_Activity");
		Assert.Contains("FightValue \"1200\"", s);
		// Two leading spaces and a trailing newline match a child named exactly ArenaRed.
		Assert.Contains("  ArenaRed\n", s);
		Assert.Contains("  MineRed\n", s);
		Assert.DoesNotContain("BloodyPalaceRed", s);
		h.Do("click V_Activity/LeiTaiPKBtn");
		Assert.NotNull(h.WaitForRequest("area 34-1"));
	}

	[Fact]
	public void J12_LockedModesDotStaysOff()
	{
		// Arena and flying flags are set here too, but at level 19, to show that a level gate
		// keeps a dot off despite its flag.
		using var h = Harness.Home(x => {
			x.Role("level", "19");
			x.Patch("area/11-4", "\"update\":{", "\"update\":{\"arena\":\"1\",\"flying\":\"1\",");
		});
		string s = Open(h, "V_GameMenu/ActivityBtn", "V_Activity");
		Assert.Contains("  ArenaRed\n", s);
		Assert.DoesNotContain("MineRed", s); // mines open at level 20
	}

	[Fact]
	public void J13_TopBarShowsTheRoleAndOpensVipAndRecharge()
	{
		using var h = Harness.Home();
		string s = h.Show();
		Assert.Contains("Level \"60\"", s);
		Assert.Contains("Icon [head_20001]", s); // gender 1: the male lord's head
		Assert.Contains("Exp \"3000/6100\"", s);
		// VIP 0 comes from the default role.
		Assert.Contains("Content \"VIP 0 privileges\"", Open(h, "V_PeopleInfo/VIPBtn", "V_VIP"));
		h.Do("click V_PeopleInfo/RechargeBtn");
		Assert.NotNull(h.WaitForRequest("area 11-7"));
	}

	[Fact]
	public void J92_OnlyTheBoughtMonthCardShowsItsMarkerAndEachRowItsOwnPanel()
	{
		using var h = Harness.Home(h => h.Patch("area/11-7", "\"canbuy\": true}, {", "\"canbuy\": false}, {"));
		string s = Open(h, "V_PeopleInfo/RechargeBtn", "RechargeItem(Clone)");
		// Exactly one bought marker may appear on the recharge screen.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(s, "HasBuyPic"));
		Assert.DoesNotContain("RechargeObjects[3]", s);
		Assert.Contains("RechargeAgainDebates[0] \"1.5\"", s);
	}

	[Fact]
	public void J14_BottomMenuSwitchesScreens()
	{
		using var h = Harness.Home();
		Open(h, "V_GameMenu/BattleArrayBtn", "V_Squad");
		// The bag replaces Home on screen, and the Home button brings V_MainScene back.
		Assert.DoesNotContain("V_MainScene", Open(h, "V_GameMenu/BagBtn", "V_Bag"));
		Assert.Contains("V_MainScene", Open(h, "V_GameMenu/HomeBtn", "V_MainScene"));
		Open(h, "V_GameMenu/DuplicateBtn", "V_Duplicate");
		// Opening the stage list and the shop each sends its own data request.
		Assert.NotNull(h.WaitForRequest("area 17-1"));
		Open(h, "V_GameMenu/ShopBtn", "V_Shop");
		Assert.NotNull(h.WaitForRequest("area 12-1"));
	}

	/// <summary>The server drops the link; the player reconnects and the pushes sent on connect arrive.</summary>
	static string Reconnect(Harness h)
	{
		// Stop then Start drops the game's link. The first confirm is expected to bring up a
		// Reconnect button, and the second confirm reconnects.
		h.Server.Stop();
		h.Server.Start();
		Open(h, "V_CommonTipsPanel/ConfirmBtn", "ButtonLabel \"Reconnect\"");
		h.Do("click V_CommonTipsPanel/ConfirmBtn");
		return h.WaitFor("FlyNoticeText \"Welcome to the server!\"");
	}

	[Fact]
	public void J15_NoticePushScrollsAcrossTheTop()
	{
		using var h = Harness.Home();
		Assert.Contains("FlyNoticeText \"Welcome to the server!\"", Reconnect(h));
		// A push file added while the game runs is sent at once.
		h.Reply("push/10-3", "{\"code\":0,\"content\":[{\"type\":\"notice\",\"msg\":\"Double drops tonight\",\"count\":\"1\",\"queue\":\"1\",\"interval\":\"0\"}]}");
		h.Do("wait 15");
		Assert.Contains("FlyNoticeText \"Double drops tonight\"", h.WaitFor("Double drops tonight"));
	}

	[Fact]
	public void J16_AnnouncementsFromTheMenu()
	{
		using var h = Harness.Home();
		Open(h, "V_MainScene/MenuBtn", "V_Menu");
		Assert.Contains("ContentText \"Welcome\"", Open(h, "V_Menu/ListBtn[4]", "V_Announce"));
		// Two notice requests: one from boot, whose announcement Home closes, and one from this
		// menu entry.
		Assert.Equal(2, h.Received.Count(r => r.StartsWith("http public/notice")));
	}

	[Fact]
	public void J18_SettingsMenuSoundGiftCodeAndLogout()
	{
		using var h = Harness.Home();
		Open(h, "V_MainScene/MenuBtn", "V_Menu");
		h.Do("click V_Menu/ListBtn[1]");
		Assert.Contains("BgMusic [sclience_h]", h.Show());
		h.Do("click V_Menu/ListBtn[5]");
		Assert.Contains("Star_Reward", h.Show());
		h.Do("click V_Menu/ExchangeBtn");
		// Exchanging a code sends a request and then shows the reward panel.
		Assert.NotNull(h.WaitForRequest("area 11-3"));
		Assert.Contains("Name \"[ffffff]Stamina Pill\"", h.WaitFor("SignInRewardMC(Clone)"));
		h.Do("click V_Menu/ListBtn[6]");
		Assert.Contains("V_Login", h.WaitFor("V_Login"));
	}

	[Fact]
	public void J21_J68_FirstDefeatOpensTheLoseScreenAndStartsTheGuide()
	{
		// An unpassed chapter, a failing fight reply and isfirstfightlost 0 together set up the
		// first loss. The game is then expected to report 1 through area 11-8.
		using var h = Harness.Home(x => {
			x.Copies(false);
			x.Patch("area/17-2", "\"result\":true", "\"result\":false");
			x.Edit("area/11-1", c => c["configdata"]["isfirstfightlost"] = "0");
		});
		h.Stage();
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/Fight[0]");
		string s = h.WaitFor("Dialog \"Defeat is part of the road. Strengthen your heroes and try again.\"");
		Assert.Contains("V_FightLose", s);
		Assert.DoesNotContain("V_FightWin", s);
		// Only the marker of the fought difficulty shows.
		Assert.Contains("FightModeSimple", s);
		Assert.DoesNotContain("FightModeNormal", s);
		Assert.Contains("\"isfirstfightlost\":\"1\"", h.WaitForRequest("area 11-8"));
		// Two taps step the guide through its two dialogs, leaving only the lose screen.
		h.Do("click V_Guide/BgBtn");
		h.WaitFor("Dialog \"Upgrade equipment and level up heroes to raise your power.\"");
		h.Do("click V_Guide/BgBtn");
		Assert.DoesNotContain("V_Guide", h.WaitFor("V_FightLose"));
	}

	[Fact]
	public void J22_FreeVipIsClaimedOnce()
	{
		using var h = Harness.Home();
		Assert.Contains("Name \"Gold\"", Open(h, "V_MainScene/GetVipBtn", "V_FreeVIP"));
		h.Do("click V_FreeVIP/GetVipBtn");
		Assert.NotNull(h.WaitForRequest("area 11-10"));
		string s = h.WaitFor("SignInRewardPanelTrsf(Clone)");
		Assert.Contains("Gold \"200\"", s);
		// The two-line check asserts that GetVipBtn no longer sits directly before GashaponBtn
		// once the claim is done.
		Assert.DoesNotContain("  GetVipBtn\n  GashaponBtn", s);
	}

	[Fact]
	public void J23_NotEnoughGoldOpensTheRechargeGuide()
	{
		// With 0 gold against the price of 80 the buy can't go through, and VIP 2 sets the levels
		// the guide shows.
		using var h = Harness.Home(x => x.Role("gold", "0", "vip", "2"));
		Open(h, "V_MainScene/LimitTuanGouBtn", "ItemPrice \"80\"");
		string s = Open(h, "V_LimitTuanGou/ItemBuyBtn", "V_GuideRecharge");
		Assert.Contains("CurrentVipLevel [vip_2]", s);
		Assert.Contains("NextVipLevel [vip_3]", s);
		// No purchase request may be sent.
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 20-2"));
	}

	[Fact]
	public void J114_J24_RankingTabsAndAnotherPlayersCard()
	{
		using var h = Harness.Home();
		string s = Open(h, "V_MainScene/RankingBtn", "FightRankingItem(Clone)");
		Assert.Contains("MidLabel2 \"[ED8C0C]Cao Cao\"", s);
		Assert.Contains("Ranking \"3\"", s);
		// On the guild tab the role shows as not ranked.
		Assert.Contains("Ranking \"Not ranked\"", Open(h, "V_Ranking/TabBtns[2]", "GuildRankItem(Clone)"));
		Open(h, "V_Ranking/TabBtns[1]", "LevelRankingItem(Clone)");
		// The first level row's icon opens that player's card, and adding the friend sends user id
		// 7.
		Assert.Contains("Name \"[ED8C0C]Cao Cao\"", Open(h, "V_Ranking/Grid/LevelRankingItem(Clone)#0/IconClick", "V_IconInfo"));
		h.Do("click V_IconInfo/AddFriendBtn");
		Assert.Contains("\"friend_user_id\":\"7\"", h.WaitForRequest("area 14-2"));
		Assert.Contains("Friend request sent.", h.WaitFor("Friend request sent."));
	}

	[Fact]
	public void J25_AtlasListsHeroesByRank()
	{
		using var h = Harness.Home();
		string s = Open(h, "V_MainScene/AtlasBtn", "Name \"[ED8C0C]Liu Bei\"");
		Assert.Contains("Name \"[F63ECE]Zhang Fei\"", s);
		Assert.Contains("CollectMax \"2\"", s);
		Assert.Contains("StarTypeName \"[ED8C0C]5-Star\"", s);
		Assert.Contains("Name \"[F63ECE]Sun Shangxiang\"", Open(h, "V_Atlas/TypeBtns[1]", "Sun Shangxiang"));
	}

	[Fact]
	public void J25_TapOpensTheHeroAndHoldShowsBonds()
	{
		using var h = Harness.Home();
		string card = "V_Atlas/HeroTable/ItemList(Clone)/Grid/Item(Clone)";
		Assert.DoesNotContain("FocusBg", Open(h, "V_MainScene/AtlasBtn", "Liu Bei"));
		// A tap opens the hero's detail, while the held press below shows bonds instead.
		h.Do("tap " + card + "/IconBtn");
		string s = h.WaitFor("V_HeroInfo");
		Assert.Contains("HeroName \"[ED8C0C]Liu Bei\"", s);
		Assert.Contains("Physicaldefense \"60\"", s);
		Assert.DoesNotContain("V_HeroInfo", Open(h, "V_HeroInfo/CloseBtn", "V_Atlas"));
		h.Do("press " + card + "#1/IconBtn"); // Guan Yu: bonds with Liu Bei and Zhang Fei
		// Held past a second.
		h.Do("wait 1.2");
		// The split length minus one counts the highlights, which must be exactly three.
		Assert.Equal(3, h.Show().Split("FocusBg").Length - 1);
	}

	[Fact]
	public void J26_AdviceGroupShowsRecommendedLineups()
	{
		using var h = Harness.Home();
		string s = Open(h, "V_MainScene/AdviceBtn", "HeroItem(Clone)");
		Assert.NotNull(h.WaitForRequest("area 18-21"));
		Assert.Contains("ContentTips \"Shu brothers: a balanced front line.\"", s);
		Assert.Contains("Name \"Guan Yu\"", s);
		Open(h, "V_AdviceGroup/AtlasBtn", "V_Atlas");
	}

	[Fact]
	public void J27_ItemIconOpensItsTips()
	{
		using var h = Harness.Home();
		Open(h, "V_MainScene/VIPPrivilege", "GiftItem(Clone)");
		Assert.Contains("Intro \"Restores stamina.\"", Open(h, "V_VIP/Grid/GiftItem(Clone)#1/IconBtn", "V_PropItemTips"));
	}

	[Fact]
	public void J28_NotEnoughStaminaOffersToBuyOrUse()
	{
		using var h = Harness.Home(x => {
			x.Copies(false);
			x.Reply("area/17-2", "{\"code\":1012,\"content\":{}}");
			// This adds a shop row with store id 5. The stamina tip shows the first price in its
			// gold list, 20.
			x.Patch("area/12-1", "\"itemlist\": [", "\"itemlist\": [{\"id\": \"5\", \"item_id\": \"10032\", \"gold\": \"20,40\", \"buynums\": \"0\", \"maxbuynums\": \"5\", \"maxratio\": \"1\"}, ");
		});
		h.Stage();
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/Fight[0]");
		string s = h.WaitFor("V_NotEnoughTips");
		Assert.Contains("Name \"Stamina Potion： +60\"", s);
		Assert.Contains("CostGold \"20\"", s);
		h.Do("click V_NotEnoughTips/BuyBtn");
		Assert.Contains("\"store_id\":\"5\"", h.WaitForRequest("area 12-3"));
	}

	[Fact]
	public void J29_FullBagStopsTheSweep()
	{
		// A prop bag size of 0 makes the bag full, and the chapter is passed so the multi-fight is
		// offered.
		using var h = Harness.Home(x => { x.Copies(true); x.Edit("area/11-1", c => c["userinfo"]["bagsize"]["props"] = "0"); });
		h.Stage("0");
		h.Do("click V_CopyPoint/PointDiffObj(Clone)/MupFight[0]");
		Assert.Contains("Tips \"Player, your Prop bag is full. Make some room first.\"", h.WaitFor("V_BagFullTips"));
		Open(h, "V_BagFullTips/BagBtn", "V_Bag");
		// The sweep stops on the client, so no fight request goes out.
		Assert.DoesNotContain(h.Received, r => r.StartsWith("area 17-2"));
	}

	[Fact]
	public void J107_OnlineRewardCountsDown()
	{
		// 600 s shows as 00:10:00, and two seconds later it reads 00:09:5x.
		using var h = Harness.Home(x => x.Patch("area/11-4", "[{\"remainseconds\":\"0\"}]", "[{\"remainseconds\":\"600\"}]"));
		Assert.Contains("LeftTime \"00:10:00\"", h.Show());
		h.Do("wait 2");
		Assert.Contains("LeftTime \"00:09:5", h.Show());
		h.Do("click V_PeopleInfo/OnlineRewardBtn");
		// Opening the reward during the countdown shows no red dot.
		Assert.DoesNotContain("OnlinerewardRed", h.Show());
	}

	[Fact]
	public void J107_FinishedOnlineRewardIsClaimedAndTheNextCountdownShows()
	{
		// The default remainseconds of 0 shows the red dot at once. The claim reply's 1800 s then
		// displays as 00:30:00.
		using var h = Harness.Home(x => x.Reply("area/37-2", "{\"code\":0,\"content\":{\"onlinegiftlist\":[{\"remainseconds\":\"1800\"}]}}"));
		Assert.Contains("OnlinerewardRed", h.Show());
		h.Do("click V_PeopleInfo/OnlineRewardBtn");
		Assert.NotNull(h.WaitForRequest("area 37-2"));
		Assert.Contains("LeftTime \"00:30:00\"", h.WaitFor("LeftTime \"00:30:00\""));
	}

	[Fact]
	public void J115_ServerOpenRankingListsRanksAndRewards()
	{
		// Only one activity is listed, and opening the menu loads its ranking through area 38-30.
		using var h = Harness.Home(x => x.Reply("area/38-1", "{\"code\":0,\"content\":[{\"id\":\"23\",\"name\":\"Server Ranking\",\"status\":\"true\",\"tips\":\"false\",\"openlevel\":\"1\",\"day\":\"1\"}]}"));
		h.Do("click V_MainScene/WonderfulActivityBtn");
		string s = h.WaitFor("nickName \"Lu Bu\"");
		Assert.NotNull(h.WaitForRequest("area 38-30"));
		Assert.Contains("nickName \"Cao Cao\"", s);
		Assert.Contains("upInfoTip", s);
	}

	[Fact]
	public void RenameErrorShowsItsText()
	{
		// Error code 1086 is expected to show "Not enough gold." and leave the name unchanged.
		using var h = Harness.Home(x => x.Reply("area/11-2", "{\"code\":1086,\"content\":{}}"));
		Open(h, "V_PeopleInfo/BgClick", "V_UserInfo");
		h.Do("click V_UserInfo/OpenChangeNameBtn");
		h.Do("type V_UserInfo/ChangeName Taken");
		h.Do("click V_UserInfo/ChangeNameBtn");
		Assert.Contains("Not enough gold.", h.WaitFor("Not enough gold."));
		Assert.Contains("Name \"[ED8C0C]Player\"", h.Show());
	}

	[Fact]
	public void RedDotsFollowRedModeulesInfo()
	{
		// With mail 0 and chat 2 only the chat dot shows, and the friend dot stays off too.
		using var h = Harness.Home(x => x.Patch("area/11-4", "\"mail\":\"1\",\"chat\":\"0\"", "\"mail\":\"0\",\"chat\":\"2\""));
		string s = h.Show();
		Assert.Contains("  ChatRed\n", s);
		Assert.DoesNotContain("MailRed", s);
		Assert.DoesNotContain("FriendRed", s);
	}

	[Fact]
	public void LevelGatesFromSgSwitch()
	{
		// At level 15 the pet button is hidden while the red card button shows.
		using var h = Harness.Home(x => x.Role("level", "15"));
		string s = h.Show();
		Assert.DoesNotContain("  PetBtn\n", s);
		Assert.Contains("  RedCardBtn\n", s);
	}
}
