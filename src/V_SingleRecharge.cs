/*
 * Read by M_SingleRecharge: the row and reward-window templates, the grid and the scroll view.
 */
using UnityEngine;

public class V_SingleRecharge : ViewBase
{
	public Transform ItemScroll;
	public UIScrollView ItemScollView;

	public Transform RechargeItem;		//充值项
	public Transform RewardWindow;		//充值奖励
	public UIGrid Grid;
}
