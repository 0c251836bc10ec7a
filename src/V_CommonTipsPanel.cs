/*
 * References to the common tips panel's two buttons, message label and confirm-button parts.
 */
using UnityEngine;

public class V_CommonTipsPanel : MonoBehaviour {
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;
	public UILabel Tips;
	public UISprite ButtonSprite;
	public UILabel ButtonLabel;
}
