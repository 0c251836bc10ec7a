/*
 * Holds the inspector-assigned buttons, labels and panel transform for a view; it has no behaviour
 * of its own.
 */
using UnityEngine;
using System;

[Serializable()]
public class V_JuBaoPen : MonoBehaviour {
	public MVCEventTrigger JuBaoPenBtn;
	public MVCEventTrigger FortuneBtn;
	public UILabel Desc1;
	public UILabel Desc2;
	public UILabel TodayFortuneCount;
	public UILabel FortuneCoolTime;
	public Transform SignRewardPanelTrsf;
}
