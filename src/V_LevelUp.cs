/*
 * Labels, icon template, grid and recharge-hint objects that M_LevelUp fills in on level up.
 */
using UnityEngine;

public class V_LevelUp : MonoBehaviour {
	public MVCEventTrigger ConfirmBtn;
	public UILabel Level;
	public UILabel LineupTips;
	public Transform IconTrsf;
	public UIScrollView ScrollView;
	public UIGrid Grid;

	public GameObject RechargeTip;
	public UILabel NextVIP;
	public UILabel ExtraGold;
}
