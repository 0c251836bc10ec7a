/*
 * Cross-server fight screen widget references, set in the Inspector. The class has no methods.
 */
using UnityEngine;

public class V_CrossServerFight : MonoBehaviour {
	public Transform CompeteContinue;
	public UILabel CompeteNow;
	public Transform CompeteOver;
	public UILabel LeftTime;
	public UISprite[] line;
	public MVCEventTrigger myPrizesBtn;
	public MVCEventTrigger personalRewardBtn;
	public MVCEventTrigger PKReportBtn;
	public MVCEventTrigger PKRewardsBtn;
	/// <summary>
	/// The Players arrays are sized separately in the Inspector, and nothing here makes their
	/// lengths match.
	/// </summary>
	public UISprite[] PlayersHead;
	public UILabel[] PlayersLevel;
	public Transform[] PlayersLose;
	public UILabel[] PlayersName;
	public Transform[] PlayersWin;
	public MVCEventTrigger refreshBtn;
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger[] SeeFightDetails;
	public MVCEventTrigger[] TeamsBtn;
	public MVCEventTrigger[] zhuwei;
}
