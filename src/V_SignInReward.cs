/*
 * Read by M_SignInReward: the LoginDay label, the Item and rewardMC templates and the grid.
 */
using UnityEngine;

public class V_SignInReward : ViewBase
{
	public UILabel LoginDay;
	public UILabel ActivityTime;
	
	public Transform Item;
	public UIScrollView ScrollView;
	public UIGrid Grid;

	public Transform rewardMC;
}
