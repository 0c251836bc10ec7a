/*
 * Widget references for the VIP welfare window; M_VIPWelfare indexes the day arrays in parallel,
 * so DayGrids, DayScrollViews and VipDescs need one entry per VIP reward.
 */
using UnityEngine;

public class V_VIPWelfare : ViewBase
{
	public UILabel VIPLevel;
	public Transform Item;
	public Transform RewardMC;

	public MVCEventTrigger[] OptionsBtns;
	public UIScrollView[] DayScrollViews;
	public UIGrid[] DayGrids;
	public MVCEventTrigger[] DayRewardBtns;
	public UILabel[] VipDescs;
	
	public GameObject DayPanelObj;
	public UIScrollView WeekScrollView;
	public UIGrid WeekGrid;
	public GameObject WeekPanelObj;
	public Transform VIPWelfareWeekItemTrsf;//VIPWelfareWeekItem
	public GameObject WeekRedDot;
	public GameObject WeekObj;
}
