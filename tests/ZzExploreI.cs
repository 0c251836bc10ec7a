using System.IO;
using Xunit;

public class ZzExploreI
{
	[Fact]
	public void Explore()
	{
		using var h = ModesTests.Home();
		var o = new System.Text.StringBuilder();
		foreach (string cmd in File.ReadAllLines("/tmp/geni/explore/cmds.txt")) {
			o.Append("### " + cmd + "\n" + h.Do(cmd) + "\n");
		}
		o.Append("### RECV\n" + string.Join("\n", h.Received));
		File.WriteAllText("/tmp/geni/explore/out.txt", o.ToString());
	}
}
