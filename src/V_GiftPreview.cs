/*
 * Holds the gift preview panel's buttons, reward list and VIP label references.
 */
using UnityEngine;

public class V_GiftPreview : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public Transform RewardItem;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public UILabel VipLevel;
	public MVCEventTrigger BuyBtn;
}
