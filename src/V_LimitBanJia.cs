/*
 * Countdown label, grid and prefab templates used by M_LimitBanJia.
 */
using UnityEngine;

public class V_LimitBanJia : MonoBehaviour {
	
	public UILabel ActivityRemainTime;				// 活动剩余时间
	public UIScrollView ScrollView;									// 滚动容器
	public UIGrid Grid;												// 网格
	public Transform ItemTrsf;
	public Transform SignInRewardPanelTrsf;
}
