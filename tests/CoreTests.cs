/*
 * Covers the data download and rules shared across screens, driving the game through a Harness as
 * the other test classes do. NewerDb builds a changed copy of the shipped database; the download
 * test serves it as a newer resource version and then proves it is in use by reading the changed
 * text on screen. The other tests check that a reward popup lands once in the open menu, that a
 * claimed tier's button is disabled, that a ten-draw asks first, and that a system tip goes away
 * after a wait.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>The data download and the core rules (event bus, shared helpers) through the jobs.</summary>
public class CoreTests
{
	/// <summary>The built data.db with sg_code 10025 (the prefix of every unknown code's text) changed.</summary>
	static byte[] NewerDb()
	{
		string file = Path.GetTempFileName();
		File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "data.db"), file, true);
		// Pooling is off so that disposing the connection closes the file before it is read and
		// deleted below.
		using (var db = new SqliteConnection("Data Source=" + file + ";Pooling=False")) {
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = "UPDATE sg_code SET content = $c WHERE code = 10025";
			// Only this text changes, so any screen showing an unknown code's message reveals
			// which database was loaded.
			cmd.Parameters.AddWithValue("$c", "Fault ");
			cmd.ExecuteNonQuery();
		}
		byte[] bytes = File.ReadAllBytes(file);
		File.Delete(file);
		return bytes;
	}

	[Fact]
	public void J01_NewerResversionDownloadsTheDatabase()
	{
		using var h = new Harness(x => {
			x.Reply("http/public/init", "{\"code\":0,\"content\":{\"resversion\":{\"code\":2,\"url\":\"http://127.0.0.1:{{HTTP_PORT}}/data.unity3d\"},\"notice\":\"\",\"versiondata\":null,\"betatest\":{\"status\":0},\"maintenance\":{\"status\":0,\"content\":\"\"}}}");
			// Registration answers code 1999, so role creation shows the text for an unknown code:
			// "Fault " from the new database followed by 1999.
			x.Reply("http/user/register", "{\"code\":1999,\"content\":{}}");
			File.WriteAllBytes(Path.Combine(x.Server.RepliesDir, "data.unity3d"), NewerDb());
		});
		// The newer version is fetched while loading, before the player enters.
		Assert.NotNull(h.WaitForRequest("http data.unity3d"));
		h.Enter(0);
		h.WaitFor("V_CreatRole");
		h.Do("click V_CreatRole/CreatBtn");
		Assert.Contains("Fault 1999", h.WaitFor("Fault 1999"));
	}

	[Fact]
	public void J18_ExchangeRewardReachesOnlyTheOpenMenu()
	{
		using var h = Harness.Home(x => x.Reply("area/11-3", "{\"code\":0,\"content\":{\"purse\":{\"gold\":\"150\"},\"rewards\":{\"resource\":{\"increment\":{\"gold\":50}}}}}"));
		h.Do("click V_MainScene/MenuBtn");
		h.WaitFor("V_Menu");
		h.Do("click V_MainScene/FriendBtn");
		h.WaitFor("V_FriendsMain");
		h.Do("click V_FriendsMain/BackBtn");
		Assert.DoesNotContain("V_Menu", h.WaitFor("V_GameMenu"));
		h.Do("click V_MainScene/MenuBtn");
		// Do returns an empty string when the action succeeds.
		Assert.Equal("", h.Do("type V_Menu/cardid XMAS-8888"));
		h.Do("click V_Menu/ExchangeBtn");
		Assert.Contains("\"cardid\":\"XMAS-8888\"", h.WaitForRequest("area 11-3"));
		string s = h.WaitFor("SignInRewardMC(Clone)");
		// Exactly one reward popup line: the reward must reach the open menu only, not a screen
		// closed earlier.
		Assert.Single(s.Split('\n'), l => l.Contains("SignInRewardMC(Clone)"));
		Assert.Contains("Gold \"150\"", s);
	}

	[Fact]
	public void J99_AClaimedTierTakesNoSecondClick()
	{
		using var h = Harness.Home(x => x.Role("vip", "1"));
		ShopTests.Hub(h, "24");
		h.WaitFor("RechargeItem(Clone)");
		const string Btn = "V_SingleRecharge/Grid/RechargeItem(Clone)#0/RewardBtn";
		ShopTests.Claim(h, "38-23", Btn, "{\"tag\":\"2\",\"limitactivitylist\":[{\"name\":\"Top up 60\",\"target\":\"60\",\"current\":\"60\",\"icoin\":\"60\",\"rewarddata\":\"1|0|8000\",\"starttime\":\"1700000000\",\"endtime\":\"1893456000\",\"status\":\"false\",\"candraw\":\"false\"}]}");
		Assert.Contains("FinishTip", h.Show());
		// A claimed tier's button answers a second click with its collider disabled, so no second
		// claim can be sent.
		Assert.Equal("collider disabled " + Btn, h.Do("click " + Btn));
	}

	[Fact]
	public void J122_TenDrawAsksFirstAndDrawsOnConfirm()
	{
		using var h = Harness.Home();
		ShopTests.Hub(h, "27");
		h.WaitFor("HeroIncomingItem(Clone)");
		h.Do("click V_HeroIncoming/ScrollView/Grid/HeroIncomingItem(Clone)#1/TenCardBtn");
		// The ten-draw click first shows a confirm panel with cost 1800; only confirming sends
		// 38-26.
		Assert.Contains("[D89B0F]1800[-]", h.WaitFor("TipPanelTrsf(Clone)"));
		h.Do("click TipPanelTrsf(Clone)/ConfirmBtn");
		Assert.Contains("\"type\":\"2\",\"count\":\"10\",\"index\":\"1\"", h.WaitForRequest("area 38-26 {\"code\":\"38-26\",\"data\":{"));
		Assert.DoesNotContain("TipPanelTrsf(Clone)", h.Show());
	}

	[Fact]
	public void SystemTipFadesAndGoes()
	{
		using var h = Harness.Home();
		h.Do("click V_GameMenu/ActivityBtn");
		h.WaitFor("V_Activity");
		h.Do("click V_Activity/DragonPearlBtn");
		Assert.Contains("SystemTips(Clone)", h.Show());
		// Three seconds of waiting are enough for the tip to fade and be removed.
		h.Do("wait 3");
		Assert.DoesNotContain("SystemTips(Clone)", h.Show());
	}
}
