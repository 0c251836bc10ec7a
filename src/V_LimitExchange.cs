using UnityEngine;

public class V_LimitExchange : MonoBehaviour 
{
	public UIGrid ItemGrid;
	public Transform ItemT;
	
	public UILabel ActivityPeriod;	//活动开始结束时间
	public UILabel EndLeftTime;	//兑换剩余时间
	
	/// <summary>
	/// These are toggled through the active flag when the preview opens and closes.
	/// </summary>
	public Transform RewardPreview;	//预览界面
	public MVCEventTrigger ClosePreviewBtn;		//关闭预览界面
	public MVCEventTrigger PreviewBtn;	//预览按钮
	/// <summary>
	/// The row count that sets the height of each background assumes four columns.
	/// </summary>
	public UIGrid HerosoulGrid;		//魂将grid(uigrid排序)
	public UIGrid TreasureGrid;		//还魂grid
	public Transform PreviewItemT; // 预览物品模版
	public UIScrollView ListScrollView;	//活动头大UIScrollView
	public UIScrollView ExchangeScrollView;	//兑换ScrollView
	public UISprite RewardHeroBg;	//兑换大将框
	public UISprite RewardTreasureBg;	//兑换装备框
	
}
