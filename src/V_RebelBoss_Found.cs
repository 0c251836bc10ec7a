/*
 * Holds the boss icon, a description label and two attack triggers.
 */
using UnityEngine;

public class V_RebelBoss_Found : MonoBehaviour {
	
	public UITexture BossIcon;
	public MVCEventTrigger AtkLaterBtn;
	public MVCEventTrigger AtkNowBtn;
	public UILabel Desc;
}
