using System.IO;
using Xunit;

public class ZzF2Explore
{
	[Fact]
	public void Explore()
	{
		var log = new StringWriter();
		using var h = ModesTests.Home();
		foreach (string line in File.ReadAllLines("/tmp/f2/cmds.txt")) {
			if (line.StartsWith("waitfor ")) { h.WaitFor(line.Substring(8)); continue; }
			log.WriteLine("> " + line);
			log.WriteLine(h.Do(line));
		}
		log.WriteLine(string.Join("\n", h.Received));
		File.WriteAllText("/tmp/f2/out.txt", log.ToString());
	}
}
