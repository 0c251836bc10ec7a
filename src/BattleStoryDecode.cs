using System.Collections.Generic;

/// <summary>
/// Story parts of battle scripts: StartStr before the first round, EndStoryMap[round] after a
/// round, WinStr at the end, and DTSstr for a story played on its own. The first commit reads no
/// story data anywhere (no table, file or reply names it), so the story texts stay empty: a story
/// battle plays as a plain battle and a story played alone returns to the stage map at once.
/// </summary>
public class BattleStoryDecode
{
	public string PointId;
	public int NowRound;
	public string HeroName;
	public ConnDB ConnDBInc;
	public string DTSstr = string.Empty;
	public string StartStr = string.Empty;
	public string WinStr = string.Empty;
	public Dictionary<string, string> EndStoryMap = new Dictionary<string, string>();
	
	// Story parts of the battle at PointId, round NowRound.
	public virtual void run()
	{
	}
	
	// A story on its own (M_CopyPoint.start_story) ends by going back to the stage map.
	public virtual void run(string _StoryId)
	{
		DTSstr = "jumpto backToPoint;\n";
	}
}
