/*
 * References for a scrolling list with a close button and item and reward templates.
 */
using UnityEngine;

public class V_LoginDays : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignInItemMC;
	public Transform SignInRewardMC;
}
