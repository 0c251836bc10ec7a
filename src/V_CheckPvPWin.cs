using UnityEngine;

/// <summary>
/// Widget references for the PvP win screen (M_CheckPvPWin).
/// </summary>
public class V_CheckPvPWin : MonoBehaviour
{
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger Replay;
	public MVCEventTrigger Report;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
