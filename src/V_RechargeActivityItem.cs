/*
 * Holds one row's references. M_RechargeActivityItem fills Grid with RewardItem copies, or fills
 * GiftGrid and swaps ScrollView for SelectGiftObj when the row shows a gift.
 */
using UnityEngine;

public class V_RechargeActivityItem : MonoBehaviour {

	public MVCEventTrigger ReceiveBtn;
	public UILabel NeedGold;
	public UILabel Title;
	public UILabel ButtonLabel;
	public GrayColor Gray;

	public Transform RewardItem;
	public UIGrid Grid;
	public UIScrollView ScrollView;

	public GameObject SelectGiftObj;
	public UIScrollView GiftScrollView;
	public UIGrid GiftGrid;
	public Transform GiftTrsf;
	
}
