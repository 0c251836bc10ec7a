/*
 * Holds the view references for one camp battle reward ranking row.
 */
using UnityEngine;

public class V_CampBattleRewardItem : MonoBehaviour {
	public UILabel RankingNum;//排名
	public Transform IconItem;
	public UIGrid Grid;
	public UILabel Ranking;
}
