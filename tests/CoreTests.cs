using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>Issues 5 and 7: the data download and the core rules (event bus, shared helpers) through the jobs.</summary>
public class CoreTests
{
	/// <summary>The built data.db with sg_code 10025 (the prefix of every unknown code's text) changed.</summary>
	static byte[] NewerDb()
	{
		string file = Path.GetTempFileName();
		File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "data.db"), file, true);
		using (var db = new SqliteConnection("Data Source=" + file + ";Pooling=False")) {
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = "UPDATE sg_code SET content = $c WHERE code = 10025";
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
		using var h = new Harness(false);
		h.Reply("http/public/init", "{\"code\":0,\"content\":{\"resversion\":{\"code\":2,\"url\":\"http://127.0.0.1:{{HTTP_PORT}}/data.unity3d\"},\"notice\":\"\",\"versiondata\":null,\"betatest\":{\"status\":0},\"maintenance\":{\"status\":0,\"content\":\"\"}}}");
		h.Reply("http/user/register", "{\"code\":1011,\"content\":{}}");
		File.WriteAllBytes(Path.Combine(h.Server.RepliesDir, "data.unity3d"), NewerDb());
		h.Boot();
		Assert.NotNull(h.WaitForRequest("http data.unity3d"));
		h.WaitFor("S2");
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#0/BgBtn");
		h.Do("click V_Login/StartBtn");
		h.WaitFor("V_CreatRole");
		h.Do("click V_CreatRole/CreatBtn");
		Assert.Contains("Fault 1011", h.WaitFor("Fault 1011"));
	}

	[Fact]
	public void J18_ExchangeRewardReachesOnlyTheOpenMenu()
	{
		using var h = HomeTests.Home(x => x.Reply("area/11-3", "{\"code\":0,\"content\":{\"purse\":{\"gold\":\"150\"},\"rewards\":{\"resource\":{\"increment\":{\"gold\":50}}}}}"));
		h.Do("click V_MainScene/MenuBtn");
		h.WaitFor("V_Menu");
		h.Do("click V_MainScene/FriendBtn");
		h.WaitFor("V_FriendsMain");
		h.Do("click V_FriendsMain/BackBtn");
		Assert.DoesNotContain("V_Menu", h.WaitFor("V_GameMenu"));
		h.Do("click V_MainScene/MenuBtn");
		h.Do("click V_Menu/ExchangeBtn");
		Assert.NotNull(h.WaitForRequest("area 11-3"));
		string s = h.WaitFor("SignInRewardMC(Clone)");
		Assert.Single(s.Split('\n'), l => l.Contains("SignInRewardMC(Clone)"));
		Assert.Contains("Gold \"150\"", s);
	}

	[Fact]
	public void J17_StaminaTimersShowHoursMinutesSeconds()
	{
		using var h = HomeTests.Home(x => x.Reply("area/11-1", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies", "area", "11-1.json")).Replace("\"physicaldata\":[\"0\",\"0\"", "\"physicaldata\":[\"125\",\"3725\"")));
		h.Do("click V_PeopleInfo/BgClick");
		string s = h.WaitFor("PhysicalFullTime \"01:02:0");
		Assert.Matches("PhysicalNextTime \"00:02:0[0-4]\"", s);
		Assert.Matches("PhysicalFullTime \"01:02:0[0-4]\"", s);
	}

	[Fact]
	public void J19_LevelUpShowsTheRewardNamesAndCounts()
	{
		using var h = HomeTests.Home(x => x.Reply("area/13-8", "{\"code\":0,\"content\":{\"itemlist\":[],\"purse\":{\"level\":\"10\"},\"rewards\":{}}}"), "5");
		h.Do("click V_GameMenu/BagBtn");
		h.WaitFor("Stamina Pill");
		h.Do("click V_Bag/Grid/0/Btns[2]");
		h.Do("click GoodUsePropPanel(Clone)/PropConfirmBtn");
		string s = h.WaitFor("Name \"Copper\"");
		s = s.Substring(s.IndexOf("V_LevelUp"));
		Assert.Contains("Nums \"100\"\n      Name \"Copper\"", s);
		Assert.Contains("Name \"Stamina Pill\"", s);
	}
}
