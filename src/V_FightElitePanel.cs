/*
 * Inspector references for the elite fight panel's confirm dialog, start button, revive prefab and
 * silver label.
 */
using UnityEngine;

public class V_FightElitePanel : ViewBase
{
	public Transform ConfirmPanel;
	public MVCEventTrigger ConfirmPanelOkBt;
	public MVCEventTrigger ConfirmPanelCancelBt;
	public MVCEventTrigger ConfirmPanelCloseBt;
	
	public MVCEventTrigger StartBattleBt;

	public Transform RevivePreb;
	
	public UILabel EliteSliverCoin;
}
