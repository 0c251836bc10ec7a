/*
 * Holds scene references for a boss screen: honor and rank labels, button triggers, the current
 * boss's icon, level and life display, challenge count and recovery labels, a fire effect, and
 * label arrays for player rank names and scores. It has no logic of its own; other code reads and
 * writes these fields.
 */
using UnityEngine;

public class V_GhoulBoss : MonoBehaviour
{
	//公用
	public UILabel MyHonor;
	public UILabel Highest;
	public UILabel RankNum;

	public MVCEventTrigger ExplainBtn;
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RankBtn;
	public MVCEventTrigger ExploitBtn;

	//正在挑战Boss
	public GameObject FightingBossObj;
	public UITexture BossIcon;
	public UILabel BossName;
	public UILabel BossLevel;
	public UILabel BossLifeValue;
	public UISprite BossLifePic;

	//挑战次数以及恢复时间
	public UILabel ChllgeRecoverTime;
	public UILabel ChllgeTimes;
	//火焰效果
	public GameObject FireEffectObj;

	//阵容->战报->增加次数
	public MVCEventTrigger LineupBtn;
	public MVCEventTrigger BattleReportBtn;
	public MVCEventTrigger AddChllgeTimeBtn;

	//当前无Boss挑战
	public GameObject NoTimeToFightObj;

	//Boss
	public Transform BossObj;
	/// 玩家排名
	public UILabel[] PlayRankNames;
	public UILabel[] PlayRankScores;
}
