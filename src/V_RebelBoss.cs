/*
 * Holds scene references for a boss main screen. These include top value labels, navigation and
 * action button triggers, exploit and damage labels, a red dot for reports, found and not-found
 * groups, a hero item template, and an explanation panel with two close triggers. It has no logic
 * of its own.
 */
using UnityEngine;

public class V_RebelBoss : MonoBehaviour {

	//顶部：最大战斗力 铜币 钻石
	public UILabel FightValue;
	public UILabel CopperValue;
	public UILabel GoldValue;

	public MVCEventTrigger BattleRewardBtn;
	public MVCEventTrigger BattleShopBtn;
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger ExplainBtn;
	
	//累计功勋
	public UILabel TotalExploit;
	//最高伤害
	public UILabel HighestHarm;
	//本周战斗力
	public UILabel BattleValue;
	//战报的小红点
	public GameObject BattleRedDot;

	//没有副本的提示
	public GameObject NoFoundObj;
	//有Guide副本的界面组(无副本时即为查找挑战界面)
	public GameObject HasFoundObj;

	public Transform RebelBossHeroItemTrsf;
	//英雄的位置
	public Transform BossPosParent;
	//挑战按钮
	public MVCEventTrigger GotoBattleBtn;
	//查看排名按钮
	public MVCEventTrigger RankBtn;
	//下一个
	public MVCEventTrigger NextBtn;
	//上一个
	public MVCEventTrigger PreviousBtn;

	//战报说明状态
	public GameObject ExplainPanel;
	public MVCEventTrigger ExplainCloseBtn_Top;
	public MVCEventTrigger ExplainCloseBtn_Bottom;
}
