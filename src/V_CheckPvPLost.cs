using UnityEngine;

/// <summary>
/// Widget references for the PvP lose screen (M_CheckPvPLost).
/// </summary>
public class V_CheckPvPLost : MonoBehaviour
{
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
