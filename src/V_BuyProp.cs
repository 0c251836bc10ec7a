/*
 * Widget references of the prop purchase popup, set in the Inspector. The class has no methods, so
 * it does no counting or pricing itself.
 */
using UnityEngine;

public class V_BuyProp : MonoBehaviour
{
	public MVCEventTrigger BuyPropClose;
	public UILabel BuyPropNums;
	public MVCEventTrigger PropAddBtn;
	public MVCEventTrigger PropAddTenBtn;
	public MVCEventTrigger PropCancelBtn;
	public MVCEventTrigger PropConfirmBtn;
	public MVCEventTrigger PropDecBtn;
	public MVCEventTrigger PropDecTenBtn;
	public UILabel PropName;
	public UILabel PropNums;
	public UILabel PropPrice;
	public UILabel PropTip;
}
