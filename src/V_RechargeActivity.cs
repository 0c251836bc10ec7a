/*
 * Holds the activity panel's labels, icon and title sprite. M_RechargeActivity clones Item into
 * Grid for each row and RewardMC under RewardParent for the reward window.
 */
using UnityEngine;

public class V_RechargeActivity : MonoBehaviour {

	public UILabel Title;
	public UILabel ActivityTime;
	public UILabel LeftTime;
	public UILabel NowGold;
	public UITexture Icon;
	public UILabel Tips;
	public UISprite TitleSprite;

	public Transform Item;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public Transform RewardMC;
	public Transform RewardParent;
}
