/*
 * Widget references of a cross-server fight screen, assigned in the Inspector. The class has no
 * methods.
 */
using UnityEngine;

public class V_CrossServerFightOver : MonoBehaviour {
	public Transform Champion;
	public Transform CompeteContinue;
	public UILabel CompeteNow;
	public Transform CompeteOver;
	public UILabel Copper;
	public UILabel Gold;
	public UILabel LeftTime;
	public UISprite[] lines;
	public MVCEventTrigger personalReward;
	public MVCEventTrigger PKDetailReviewBtn;
	public MVCEventTrigger PKRewardsBtn;
	public Transform[] PlayersLose;
	public UILabel[] PlayersName;
	/// <summary>
	/// PlayersPic is typed as UIWidget, the common widget base, so sprite or texture widgets can
	/// both be assigned here.
	/// </summary>
	public UIWidget[] PlayersPic;
	public UILabel[] PlayersStrength;
	public Transform[] PlayersWin;
	public MVCEventTrigger[] prizes;
	public MVCEventTrigger prizesBtn;
	public MVCEventTrigger refreshBtn;
	public MVCEventTrigger reportBtn;
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger[] SeeFightDetails;
	public UILabel Strength;
}
