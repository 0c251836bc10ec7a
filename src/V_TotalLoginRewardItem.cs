/*
 * References to one reward row's icon template, receive button, day label and normal grid, plus
 * the gift-mode objects used for gift rewards.
 */
using UnityEngine;

public class V_TotalLoginRewardItem : ViewBase {
	public Transform RewardItem;
	public MVCEventTrigger RecieveBtn;
	public UILabel RecieveBtnText;
	public UILabel DayText;
	public UIGrid Grid;
	public UIScrollView Scroll;
	public GameObject SelectGiftObj;
	public UIScrollView GiftScrollView;
	public UIGrid GiftGrid;
	public Transform GiftTrsf;
}
