/*
 * Scene references the shop model uses: period and countdown labels, the grid and scroll view, and
 * prefabs for entries and the reward window.
 */
using UnityEngine;

public class V_LimitShop : MonoBehaviour
{
	public UILabel time;
	public UILabel restTime;
	public UIGrid grid;
	public UIScrollView scrollView;
	public Transform item;
	public Transform RewardMC;
	public V_LimitShop ()
	{
	}
}
