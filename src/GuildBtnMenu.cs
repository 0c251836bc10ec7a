/*
 * Holds the guild menu's button triggers and red-dot objects for other code to wire up; it has no
 * logic.
 */
using UnityEngine;

public class GuildBtnMenu : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ManagerBtn;
	public MVCEventTrigger MembersBtn;
	public MVCEventTrigger ChatBtn;
	public MVCEventTrigger DynamicBtn;

	public GameObject MembersRedPoint;
	public GameObject ChatRedPoint;
	public GameObject DynamicRedPoint;
}
