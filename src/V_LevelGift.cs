/*
 * Parts of the level-gift screen that M_LevelGift reads.
 */
using UnityEngine;

public class V_LevelGift : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignInItemMC;
	public Transform SignInRewardMC;
}
