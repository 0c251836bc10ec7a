/*
 * Holds references for a single boss panel: name, level, escape timer, icon, life label and bar,
 * escape and death tips, challenge count, attack triggers, and a use-prop panel template with its
 * parent. It has no logic of its own.
 */
using UnityEngine;

public class V_RebelBoss_Boss : MonoBehaviour {

	public MVCEventTrigger CloseBtn;

	public UILabel BossName;
	public UILabel BossLevel;
	//逃跑时间
	public UILabel RunAwayTime;
	public UITexture BossIcon;
	public MVCEventTrigger LineupBtn;
	public GameObject BossEscapeTip;
	public GameObject BossDeathTip;
	//血量百分比数值
	public UILabel LifeValue;
	//血量进度条
	public UISprite LifeProgressPic;

	//挑战次数
	public UILabel ChallengeTimes;
	public MVCEventTrigger AddChllgeTimesBtn;
	//普通攻击
	public MVCEventTrigger NormalAtkBtn;
	//致命一击
	public MVCEventTrigger HoleAtkBtn;

	public Transform GoodUsePropPanel;
	//使用的位置
	public Transform PanelParent;
}
