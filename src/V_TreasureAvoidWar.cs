/*
 * Avoid-war dialog references: close, card and gold buttons, and a count label.
 */
using UnityEngine;

public class V_TreasureAvoidWar : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger AvoidWarCardBtn;
	public MVCEventTrigger GoldBtn;
	public UILabel PropNum;
}
