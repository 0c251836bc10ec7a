/*
 * Holds the buy-count dialog's buttons and labels, which M_BuyCountTips wires up and fills in.
 */
using UnityEngine;

public class V_BuyCountTips : MonoBehaviour {

	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;

	public UILabel Title;
	public UILabel BuyNums;
	public UILabel VipLevel;
	public UILabel FreeNums;
}
