/*
 * Settlement row labels; RewardObj is shown only on the row carrying the reward.
 */
using UnityEngine;

public class V_TreasureRobSettlementItem : MonoBehaviour
{
	public UILabel CountTitle;
	public UILabel Copper;
	public UILabel Exp;
	public UILabel Cost;
	public GameObject RewardObj;
	public UILabel RewardName;
}
