using UnityEngine;

/// <summary>
/// View holder for one shop row; DiscountPic is shown only for nonzero discounts.
/// </summary>
public class V_LimitShopItem : MonoBehaviour
{
	public UILabel titleName;		//名字
	public UILabel previousPrice;	//原价
	public UILabel NowPrice;		//打折后
	public V_CommonIcon item;		//物品
	public UILabel description;		//描述
	public MVCEventTrigger buyBtn;			//购买按钮
	public UILabel num;				//剩余数量
	public UISprite previousCostType;//原价类型
	public UISprite nowCostType;		//现在类型
	public UISprite DiscountPic;

	public V_LimitShopItem ()
	{
	}
}
