/*
 * Holds the VIP screen's Inspector-assigned widgets; M_VIP registers handlers on the buttons and
 * writes the labels, sprites, gift grid and progress bar.
 */
using UnityEngine;

public class V_VIP : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;

	public UISlider PercentGraphic;
	public UILabel PercentNum;
	public Transform LevelItem;

	public UISprite VipLevel;	//Vip图片

	public UISprite NextVipLevel;
	public UILabel NextVipNeedExp;

	public MVCEventTrigger LeftBtn;
	public MVCEventTrigger RightBtn;
	public UISprite LeftSprite;
	public UISprite RightSprite;
	public UISprite VipLevelTitle;//vip图片
	public UILabel Content;//文字描述
	public UILabel VipLevelLabel;//Vip等级
	public UIScrollView ContentScrollView;//文字秘诀框

	public Transform GiftItem;//礼品预设
	public UIGrid Grid;//礼品表

	/// <summary>
	/// Its width is the progress fill, which M_VIP animates up to 346 pixels.
	/// </summary>
	public UISprite ProgressPic;
	public MVCEventTrigger RechargeBtn;//充值
}
