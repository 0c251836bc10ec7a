/*
 * Scene references used by M_FreeVIP: its two buttons, icon slot and reward panel prefab.
 */
using UnityEngine;

public class V_FreeVIP : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public Transform CommonIconTrsf;

	public MVCEventTrigger GetVipBtn;

	public Transform SignInRewardPanelTrsf;
}
