/*
 * Inspector-wired widgets for the VIP gift prompt; GiftItem is the template cloned into Grid for
 * each reward.
 */
using UnityEngine;

public class V_GuideRecharge : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RechargeBtn;
	public UISprite
		CurrentVipLevel;
	public UISprite
		NextVipLevel;
	public UILabel VipTips;
	public UILabel TitleTips;
	public Transform GiftItem;
	public UIGrid Grid;
}
