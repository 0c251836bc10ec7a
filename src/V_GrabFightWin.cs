/*
 * Inspector references for a result view: four buttons and the root GameObject Self.
 */
using UnityEngine;

public class V_GrabFightWin : MonoBehaviour {
	
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger Replay;
	public MVCEventTrigger Report;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
