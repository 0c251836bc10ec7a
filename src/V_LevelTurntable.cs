/*
 * Parts of the turntable screen. ItemParents is indexed by reward position, and Arror and
 * SelectEffect are rotated by M_LevelTurntable.
 */
using UnityEngine;

public class V_LevelTurntable : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RewardBtn;
	public MVCEventTrigger RunBtn;
	public UILabel PerLevel;
	public UILabel LeftCount;
	public UILabel NextLevel;
	public Transform[] ItemParents;
	public Transform IconItem;
	public Transform Arror;
	public Transform SelectEffect;
	public GameObject UnClickObj;
	public Transform RewardMC;
}
