/*
 * Holds the money tree result panel's damage and silver labels and its confirm trigger.
 */
using UnityEngine;

public class V_MoneyTreeRewards : MonoBehaviour 
{
	public UILabel Damage;
	public UILabel Silver;
    public MVCEventTrigger ConfirmBtn;
}
