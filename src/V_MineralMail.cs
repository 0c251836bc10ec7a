/*
 * Inspector references for a mail list: close, more and receive buttons, a scroll view with an
 * item template, and a reward object.
 */
using UnityEngine;

public class V_MineralMail : MonoBehaviour {
	public MVCEventTrigger closeBtn;
	public Transform ScrollView;
	public Transform Item;
	public MVCEventTrigger moreBtn;
	public UIScrollView view;
	public MVCEventTrigger recieveBtn;
	public Transform SignInRewardMC;
	public GameObject moreGameObject;
}
