/*
 * Holds two close triggers, an item template, a scroll view and grid, and a reward panel template.
 */
using UnityEngine;

public class V_RebelBoss_Gift : MonoBehaviour {

	public MVCEventTrigger CloseBtn_Top;
	public MVCEventTrigger CloseBtn_Bottom;

	//预制对象Item
	public Transform RebelBossGiftItemTrsf;
	//滚动列表ScrollView
	public UIScrollView ScrollView;
	//滚动项容器UIGrid
	public UIGrid Grid;

	//领取每日奖励面板
	public Transform SignRewardPanel;
}
