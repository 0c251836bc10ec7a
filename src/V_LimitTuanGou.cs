/*
 * Inspector references for the limited-discount screen, which M_LimitTuanGou reads and writes
 * through its Viewer field.
 */
using UnityEngine;

public class V_LimitTuanGou : MonoBehaviour {
	public UILabel FightValue;
	public UILabel CopperValue;
	public UILabel GoldValue;
	public GameObject ScoreRedTips;
	public MVCEventTrigger ScoreRewardBtn;
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ExplainBtn;
	public MVCEventTrigger RewardCenterBtn;
	public UILabel CurScore;
	public UILabel BuyFinishTime;
	public UILabel RewardFinishTime;
	public UISprite ProgressPic;
	/// <summary>
	/// Each needs at least five entries, one per discount tier written by setCurrentGoodInfo.
	/// </summary>
	public UILabel[] DiscountTxts;
	public UILabel[] DiscountNeedValues;
	public UILabel HasBuyCount;
	public UILabel CurDiscount;
	public UILabel ItemName;
	public Transform CommonIconTrsf;
	public UILabel ItemPrice;
	public UILabel ItemCurDiscount;
	public UILabel ItemBuyCount;
	public MVCEventTrigger ItemBuyBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform LimitTuanGouItemTrsf;
	public Transform SignInRewardPanelTrsf;
	public GameObject ExplainPanel;
	/// <summary>
	/// Needs at least two entries, since init wires the first two to close the explain panel.
	/// </summary>
	public MVCEventTrigger[] ExplainCloseBtn;
}
