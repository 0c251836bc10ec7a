/*
 * Holds the boss icon, a user name label, and cancel and confirm triggers.
 */
using UnityEngine;

public class V_RebelBoss_Invite : MonoBehaviour {

	public UITexture BossIcon;
	public MVCEventTrigger CancleBtn;
	public MVCEventTrigger ConfirmBtn;
	//用户名
	public UILabel UserName;

}
