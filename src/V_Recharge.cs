/*
 * Holds the recharge panel's widget references, grouped as header, content list, first-recharge
 * block and footer.
 */
using UnityEngine;

public class V_Recharge : MonoBehaviour {
	//header
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger VipBtn;
	public UISprite CurrentVipLevel;
	public UISprite NextVipLevel;
	public UILabel ProgressLabel;
	public UILabel RechargeTip1;
	public UILabel RechargeTip2;
	//contentbg
	public UIScrollView ScrollView;
	public UIGrid TableGrid;
	public Transform RechargeItem;
	public UIWidget RechargeBg;

	//first recharge
	public GameObject FirstRechargeObj;
	public UILabel FirstRechargName;
	public UIScrollView FirstScrollView;
	public UIGrid Grid;
	public Transform IconItem;

	//foot
	public UISprite ProgressPic;
    //其他的标签
	public GameObject NextRechargeTip;
}
