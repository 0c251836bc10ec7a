/*
 * References for a reward popup: close, background and confirm triggers, a scrolling grid of
 * rewards and title labels.
 */
using UnityEngine;


public class V_RewardWindow : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgClick;
	public MVCEventTrigger ConfirmBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform RewardMC;
	public UILabel Title;
	public UILabel OldTili;
	public UILabel NewTili;
}
