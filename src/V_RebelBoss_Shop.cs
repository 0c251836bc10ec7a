using UnityEngine;

/// <summary>
/// Widget holder for the shop screen; rows are instantiated from RebelBossShopItemTrsf into Grid.
/// </summary>
public class V_RebelBoss_Shop : MonoBehaviour {
	
	//战斗力
	public UILabel FightValue;
	//铜币
	public UILabel Copper;
	//钻石
	public UILabel Diamond;
	public UILabel BattleValue;
	//剩余豪杰将魂值
	public UILabel HeroJHValue;

	public MVCEventTrigger ReturnBtn;
	//剩余豪杰将魂值，可放入英雄图标
	public GameObject HeroJH;

	/// <summary>
	/// 滚动列表ScrollView
	/// </summary>
	public UIScrollView ScrollView;
	/// <summary>
	/// 滚动项容器UIGrid
	/// </summary>
	public UIGrid Grid;
	/// 预制对象Item
	public Transform RebelBossShopItemTrsf;

	//领取每日奖励面板
	public Transform SignRewardPanel;
}
