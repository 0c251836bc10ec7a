/*
 * References for one recharge row, filled by M_SingleRechargeItem: the labels, the claim button's
 * trigger, grey tint, collider and text, the icon sprites, a finished marker, and two reward
 * areas. Only one of the two reward areas is shown at a time.
 */
using UnityEngine;

public class V_SingleRechargeItem : ViewBase
{
	public UILabel ActivityTitle;
	public UILabel ActivityDes;
	public UILabel ActivityTime;                           

	//领取按钮
	public MVCEventTrigger RewardBtn;
	public GrayColor RewardBtnColor;
	public BoxCollider RewardBtnCollider;
	public UILabel RewardBtnTips;

	//奖励图标
	public Transform RewardIconParent;
	public UISprite IconFrame;
	public UISprite IconSprite;

	//已领取标签
	public Transform FinishTip;

	/// <summary>
	/// The template cloned for each reward icon; new icons are parented to IconGrid or, for a gift,
	/// to GiftGrid.
	/// </summary>
	public Transform CommonIconTrsf;
	public UIGrid IconGrid;
	public UIScrollView ScrollView;

	public GameObject SelectGiftObj;
	public UIScrollView GiftScrollView;
	public UIGrid GiftGrid;
	public Transform GiftTrsf;
}
