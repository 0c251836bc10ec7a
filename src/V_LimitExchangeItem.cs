/*
 * Scene references for one exchange slot: title, refresh and exchange buttons, cost and count
 * labels, icon template and parent.
 */
using UnityEngine;

public class V_LimitExchangeItem : MonoBehaviour 
{
	public UILabel Title;
	public MVCEventTrigger RefreshBtn;
	public MVCEventTrigger ExchangeBtn;
	public UILabel RefreshCost;
	public Transform ItemT;
	public Transform ItemParent;
	public UILabel ExchangeTimes;
	public UILabel TotalTimes;
	public Transform item;
	
	public GameObject itemObj;
}
