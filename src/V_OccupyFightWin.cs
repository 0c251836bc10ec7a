/*
 * References used by M_OccupyFightWin: four buttons, and Self, which is hidden during squad
 * viewing.
 */
using UnityEngine;

public class V_OccupyFightWin : MonoBehaviour {
	
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger Replay;
	public MVCEventTrigger Report;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
