/*
 * Settlement references: three outcome panels with labels, the confirm button, and the Item and
 * SignInRewardMC templates cloned under Grid and the NGUI root.
 */
using UnityEngine;

public class V_TreasureRobSettlement : MonoBehaviour
{
	public MVCEventTrigger ConfirmBtn;
	public GameObject RobSuccessObj;
	public GameObject RobFailureObj;
	public GameObject FightFailureObj;
	public UILabel RobCount;
	public UILabel RobName;
	public UILabel RobCount1;
	public UILabel ButtonLabel;
	public UILabel Tips;

	public UIScrollView ScrollView;
	public Transform Grid;
	public Transform Item;
	public Transform SignInRewardMC;
}
