/*
 * References for one sign-in row: a claim trigger, a reward grid and a separate gift panel with
 * its own grid.
 */
using UnityEngine;

public class V_SignInItem : MonoBehaviour {
	public MVCEventTrigger ReceiveBtn;
	public UILabel Name;
	public GameObject Tag;
	public GrayColor Gray;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public Transform RewardMC;

	public GameObject SelectGiftObj;
	public UIScrollView GiftScrollView;
	public UIGrid GiftGrid;
	public Transform GiftTrsf;
}
