using System.IO;
using Xunit;

public class ZzExploreI
{
	[Fact]
	public void Explore()
	{
		var o = new System.Text.StringBuilder();
		foreach (string part in File.ReadAllText("/tmp/geni/explore/cmds.txt").Split("---\n")) {
			using var h = ModesTests.Home();
			foreach (string cmd in part.Split('\n', System.StringSplitOptions.RemoveEmptyEntries))
				o.Append("### " + cmd + "\n" + h.Do(cmd) + "\n");
			o.Append("### RECV\n" + string.Join("\n", h.Received) + "\n");
		}
		File.WriteAllText("/tmp/geni/explore/out.txt", o.ToString());
	}
}
