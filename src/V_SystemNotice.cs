/*
 * Holds the flying notice label plus templates the notice model instantiates.
 */
using UnityEngine;

public class V_SystemNotice : MonoBehaviour {
	
	public UILabel FlyNoticeText;
	public GameObject TeamCopyInvite;
	public GameObject InvitePanel;//团队本邀请面板

	public Transform CopyPoint_Captain;//团队队长界面
}
