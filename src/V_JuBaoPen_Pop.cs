/*
 * Inspector-assigned parts of the reward popup that M_JuBaoPen_Pop fills in and toggles.
 */
using UnityEngine;
using System;

[Serializable()]
public class V_JuBaoPen_Pop : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public Transform CommonIconTrsf;
	public MVCEventTrigger GetRewardBtn;
	public UILabel Desc;
	public Transform SignRewardPanelTrsf;
	public GameObject InprogressPic;
}
