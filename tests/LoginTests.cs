/*
 * Drives the login flow end to end through Harness. Each test builds a Harness, sometimes with
 * canned replies set before it starts. It then waits for outgoing requests in h.Received or for
 * text on the rendered screen, and clicks or types through h.Do. Reply keys use a slash, as in
 * "http/public/init", while received requests are matched by a prefix with a space, as in "http
 * public/init". Text reads language strings so that assertions follow the loaded tables, and Init
 * builds the public/init reply body that most variations start from.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs J01–J10: boot, main-server checks, sign-in, area list, new role, socket, first load, dialogs, logout.</summary>
public class LoginTests
{
	/// <summary>
	/// Resolves a language code through the root object of the SceneConfig singleton, so expected
	/// texts are whatever the loaded tables hold for 10026, 10027, 10028, 1009 or 1011.
	/// </summary>
	static string Text(int code) => SceneConfig.instance()._root.getLanguageByCode(code);

	/// <summary>
	/// Builds a public/init reply with code 0. Maintenance status is 1 exactly when the maintenance
	/// text is non-empty, and versiondata is spliced in as raw JSON, so the default yields
	/// "versiondata":null and callers must pass valid JSON. For example, Init(beta: 1) gives
	/// "betatest":{"status":1} with maintenance status 0. Maintenance text is inserted without
	/// escaping, so it must hold no quote or backslash.
	/// </summary>
	static string Init(int beta = 0, string maintenance = "", string versiondata = "null") =>
		"{\"code\":0,\"content\":{\"resversion\":{\"code\":1,\"url\":\"\"},\"notice\":\"\",\"versiondata\":" + versiondata
		+ ",\"betatest\":{\"status\":" + beta + "},\"maintenance\":{\"status\":" + (maintenance == "" ? 0 : 1) + ",\"content\":\"" + maintenance + "\"}}}";

	/// <summary>
	/// Counts received requests by prefix, so "connect" counts every connect whatever the id and a
	/// repeated request counts twice. Tests use it to show a step never happened (0) or happened
	/// again (2).
	/// </summary>
	static int Count(Harness h, string prefix) => h.Received.Count(r => r.StartsWith(prefix));

	[Fact]
	public void J01_J04_BootLoadsConfigAndDataAsksTheMainServerAndSignsIn()
	{
		using var h = new Harness();
		Assert.Contains("\"version\":\"1.0.0\"", h.WaitForRequest("http public/init"));
		// J01 treats a lookup result ending in the code number itself as a sign that the language
		// data did not load.
		Assert.False(Text(10026).EndsWith("10026"));
		Assert.Contains("\"account_id\":\"1001\"", h.WaitForRequest("http user/list"));
		// First throws if no token request is recorded yet, so this relies on public/token having
		// gone out before the user/list wait returned.
		Assert.Contains("\"Uin\":\"player1\"", h.Received.First(r => r.StartsWith("http public/token")));
	}

	[Fact]
	public void J02_Maintenance()
	{
		using var h = new Harness(x => x.Reply("http/public/init", Init(maintenance: "Back at noon")));
		Assert.Contains("Back at noon", h.WaitFor("Back at noon"));
		// Zero token requests shows that a maintenance reply stops sign-in.
		Assert.Equal(0, Count(h, "http public/token"));
	}

	[Fact]
	public void J02_Upgrade()
	{
		using var h = new Harness(x => x.Reply("http/public/init", Init(versiondata: "{\"newversion\":\"2.0\",\"packagesize\":\"5MB\",\"upgradetext\":\"Get newversion\",\"downloadurl\":\"http://dl\"}")));
		// The literal "newversion" in the upgrade text is replaced by the version tagged with
		// [00ffff], so "Get newversion" becomes "Get [00ffff]2.0".
		Assert.Contains("Get [00ffff]2.0", h.WaitFor("Get [00ffff]2.0"));
		Assert.Equal(0, Count(h, "http public/token"));
	}

	[Fact]
	public void J02_EmptyReply()
	{
		using var h = new Harness(x => x.Reply("http/public/init", ""));
		// Waiting for the request first makes sure the empty reply was served before the screen is
		// checked.
		h.WaitForRequest("http public/init");
		Assert.Contains(Text(10027), h.WaitFor(Text(10027)));
	}

	[Fact]
	public void J02_ErrorCodeShowsItsTextAndRetries()
	{
		using var h = new Harness(x => x.Reply("http/public/init", "{\"code\":1009,\"content\":{}}"));
		h.WaitForRequest("http public/init");
		Assert.Contains(Text(10028), h.WaitFor(Text(10028)));
		// The reply is swapped before confirming, so the retry that the confirm button triggers
		// gets a valid init and sign-in goes on to public/token.
		h.Reply("http/public/init", Init());
		h.Do("click V_CommonTipsPanel/ConfirmBtn");
		Assert.NotNull(h.WaitForRequest("http public/token"));
	}

	[Fact]
	public void J03_InviteCodeRequired()
	{
		using var h = new Harness(x => x.Reply("http/public/init", Init(beta: 1)));
		h.WaitFor("V_InviteCode");
		Assert.Equal(0, Count(h, "http public/token"));
		h.Do("type V_InviteCode/InputCode B123");
		h.Do("click V_InviteCode/ConfirmBtn");
		Assert.Contains("\"code\":\"B123\"", h.WaitForRequest("http public/beatcode"));
		Assert.NotNull(h.WaitForRequest("http public/token"));
		// Two init requests are expected: the one that asked for a code and a second one after the
		// code was accepted.
		Assert.Equal(2, Count(h, "http public/init"));
	}

	[Fact]
	public void J03_InviteCodeRefused()
	{
		using var h = new Harness(x => x.Reply("http/public/init", Init(beta: 1)));
		// A reply can also be set after construction, as long as it is set before that request
		// goes out; here that is before the invite code is confirmed.
		h.Reply("http/public/beatcode", "{\"code\":1011,\"content\":{}}");
		h.WaitFor("V_InviteCode");
		h.Do("type V_InviteCode/InputCode BAD");
		h.Do("click V_InviteCode/ConfirmBtn");
		string screen = h.WaitFor(Text(1011));
		Assert.Contains(Text(1011), screen);
		// The invite screen stays up under the refusal text, and no token is requested.
		Assert.Contains("V_InviteCode", screen);
		Assert.Equal(0, Count(h, "http public/token"));
	}

	[Fact]
	public void J05_J07_J08_ChosenAreaLogsInOpensTheSocketAndLoadsHome()
	{
		using var h = new Harness();
		// The server list labels area 2 as "S2 （1）" with full-width parentheses. Enter(1) picks
		// that entry, and the login body confirms it as area_id 2.
		Assert.Contains("S2 （1）", h.WaitFor("S2 （1）"));
		h.Enter(1);
		string login = h.WaitForRequest("http user/login");
		Assert.Contains("\"area_id\":\"2\"", login);
		Assert.Contains("\"user_id\":\"20001\"", login);
		Assert.NotNull(h.WaitForRequest("connect 20001"));
		Assert.Contains("\"user_id\":\"20001\"", h.WaitForRequest("area 11-1"));
		Assert.Contains("V_MainScene", h.WaitFor("V_MainScene"));
		Assert.Contains("Name \"[ED8C0C]Player\"", h.WaitFor("Name \"[ED8C0C]Player\""));
		// These follow-up loads are only checked as sent, in any order, after home shows.
		foreach (string code in new[] { "area 18-1", "area 13-1", "area 17-1", "area 11-4", "http public/notice" })
			Assert.Contains(h.Received, r => r.StartsWith(code));
	}

	[Fact]
	public void J06_CreateRole()
	{
		using var h = new Harness();
		// Entering index 0 leads to role creation instead of home, unlike Enter(1).
		h.Enter(0);
		h.WaitFor("V_CreatRole");
		h.Do("type V_CreatRole/NickName Caocao");
		h.Do("click V_CreatRole/CreatBtn");
		Assert.Contains("\"nickname\":\"Caocao\"", h.WaitForRequest("http user/register"));
		// The socket connects with id 10006 here, not the 20001 seen after a plain login.
		Assert.NotNull(h.WaitForRequest("connect 10006"));
	}

	[Fact]
	public void J06_RegisterErrorBelow1010()
	{
		using var h = new Harness(x => x.Reply("http/user/register", "{\"code\":1005,\"content\":{}}"));
		h.Enter(0);
		h.WaitFor("V_CreatRole");
		h.Do("click V_CreatRole/CreatBtn");
		h.WaitForRequest("http user/register");
		// Code 1005 shows the generic text 10028 rather than a text of its own.
		Assert.Contains(Text(10028), h.WaitFor(Text(10028)));
	}

	[Fact]
	public void J06_RegisterErrorFrom1010()
	{
		using var h = new Harness(x => x.Reply("http/user/register", "{\"code\":1011,\"content\":{}}"));
		h.Enter(0);
		h.WaitFor("V_CreatRole");
		h.Do("click V_CreatRole/CreatBtn");
		h.WaitForRequest("http user/register");
		// Code 1011 shows its own text, keeps the creation screen up, and opens no socket.
		string screen = h.WaitFor(Text(1011));
		Assert.Contains(Text(1011), screen);
		Assert.Contains("V_CreatRole", screen);
		Assert.Equal(0, Count(h, "connect"));
	}

	[Fact]
	public void J08_FailedReplyShowsItsText()
	{
		using var h = new Harness(x => x.Reply("area/13-1", "{\"code\":1009,\"content\":{}}"));
		h.Enter(1);
		h.WaitForRequest("area 13-1");
		Assert.Contains(Text(1009), h.WaitFor(Text(1009)));
	}

	[Fact]
	public void J09_DisconnectOffersReconnect()
	{
		using var h = Harness.Home();
		// Stopping the server drops the socket of the session Home set up. Restarting it before
		// confirming lets the reconnect be seen as a second connect for 20001.
		h.Server.Stop();
		Assert.Contains(Text(10026), h.WaitFor(Text(10026)));
		h.Server.Start();
		h.Do("click V_CommonTipsPanel/ConfirmBtn");
		Assert.True(h.WaitUntil(() => Count(h, "connect 20001") == 2));
	}

	[Fact]
	public void J10_LogoutReturnsToTheServerList()
	{
		using var h = Harness.Home();
		h.Do("click V_MainScene/MenuBtn");
		// ListBtn[6] is the seventh menu entry, which this test expects to log out.
		h.Do("click V_Menu/ListBtn[6]");
		Assert.Contains("V_Login", h.WaitFor("V_Login"));
		h.Do("click V_Login/StartBtn");
		// Two token requests are expected: one from the boot and one after pressing start on the
		// login screen again.
		Assert.True(h.WaitUntil(() => Count(h, "http public/token") == 2));
	}
}
