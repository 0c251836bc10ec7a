/*
 * Inspector references for a result view with eight buttons and Self, its root GameObject; the
 * field names match V_OccupyFightLost one for one.
 */
using UnityEngine;

public class V_GrabFightLost : MonoBehaviour {
	
	public MVCEventTrigger WeaponStrengthen;
	public MVCEventTrigger RoleStrengthen;
	public MVCEventTrigger GetNewRole;
	public MVCEventTrigger RaisePet;
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger FightReport;
	public MVCEventTrigger FightReplay;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
