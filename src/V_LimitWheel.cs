/*
 * Scene references read by M_LimitWheel: start button, cost label, ring item template and parent,
 * selector, reward panel and time labels.
 */
using UnityEngine;

public class V_LimitWheel : MonoBehaviour {
    public MVCEventTrigger startBtn;

    public UILabel costKC;

    public Transform rewardParent;

    public Transform item;

    public Transform SelectObj;

    public Transform RewardMC;

    public UILabel ActivityPeriod;

    public UILabel EndLeftTime;

    public V_LimitWheel() {
    }
}
