using System.IO;
using System.Reflection;
using Xunit;

public class ZzExploreI
{
	[Fact]
	public void Explore()
	{
		using var h = new Harness();
		h.WaitFor("S2");
		h.Do("click V_Login/AreaGrid/AreaItem(Clone)#1/BgBtn");
		h.Do("click V_Login/StartBtn");
		h.WaitFor("V_MainScene", 8);
		var igd = UnityEngine.Object.FindObjectOfType(typeof(InitGameData));
		string s = "igd=" + (igd != null);
		if (igd != null) s += " recv=" + typeof(InitGameData).GetField("receiverNums", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(igd);
		File.WriteAllText("/tmp/geni/explore/igd.txt", s + "\n" + string.Join("\n", h.Received));
	}
}
