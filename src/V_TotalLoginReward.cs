/*
 * References to the login-reward panel's labels, row template, scroll grid and reward-window
 * template.
 */
using UnityEngine;

public class V_TotalLoginReward : ViewBase {

	public UILabel LoginDay;
	public UILabel ActivityTime;
	public Transform Item;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform rewardMC;
}
