/*
 * Holds close and tab triggers, arrays of rank objects, scroll views, grids and item templates,
 * and labels for own rank and reward.
 */
using UnityEngine;

public class V_RebelBoss_Rank : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn_Top;
	public MVCEventTrigger BattleRankBtn;
	public MVCEventTrigger RewardRankBtn;
	
	public GameObject[] RankObj;
	
	public UIScrollView[] ScrollView;
	public UIGrid[] Grid;
	public Transform[] RebelBossRankItemTrsf;
	
	public UILabel MyRank;
	public UILabel RankReward;
	
	public MVCEventTrigger CloseBtn_Bottom;

}
