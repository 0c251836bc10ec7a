/*
 * References that M_OccupyFightLost wires: eight buttons routed to on_click, and Self, which is
 * deactivated while the squad viewer is open.
 */
using UnityEngine;

public class V_OccupyFightLost : MonoBehaviour {
	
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
