using UnityEngine;

/// <summary>
/// Invite-code entry: the code field and its confirm button.
/// </summary>
public class V_InviteCode : MonoBehaviour {
	public UIInput InputCode;
	public MVCEventTrigger ConfirmBtn;
}
