using UnityEngine;

/// <summary>
/// References for the whole guild fight screen and its sub-panels; no logic here.
/// </summary>
public class V_GangFight : MonoBehaviour {

    public UILabel PlayerState;//玩家当前状态文本
    public UILabel GameLeftTime;//赛事时长文本
    public UILabel BossName;//boss名称文本
    public UILabel HPValue;//血量文本值
    public UIProgressBar HPSpriteBar;//血条
    public UILabel MyHitValue;//玩家伤害值文本
    public UILabel Copper;//铜钱文本
    public UILabel Gold;//元宝文本
    public UILabel Power;//战力文本
    public UILabel RankName;//当前段位职称文本
    public GameObject GameOverTips;//进入小战场flash
    public MVCEventTrigger ChatBtn;//公会频道按钮

    public MVCEventTrigger HitBtn;//技能攻击按钮
    public MVCEventTrigger CloseBtn;//关闭挑战界面按钮
    public MVCEventTrigger InfoBtn;//详情按钮（详情面板）
    public MVCEventTrigger BattleInfoBtn;//战况按钮
    public TabButton[] MainPanelTabBtn;//主界面切换按钮
    public TabButton[] BIPanelTabBtn;//赛事信息面板切换按钮
    public MVCEventTrigger FAQBtn;//FAQ详情
    public UISprite PlayerStateIcon;//玩家状态图标组件
    public GameObject RobotObj;//机器人机械图标
    public GameObject HPBarObj;//血条UISprite
    public GameObject FightBtnObj;//攻击按钮UISprite
    public UILabel HandTitle;//双手武器icon值
  

    /// <summary>
    /// Parent nodes that the sub-panels hang under.
    /// </summary>
    public Transform MainPanelNode;//主界面节点
    public Transform SEPanelNode;//选择仇敌界面节点
    public Transform BIPanelNode;//战况面板节点
    public Transform RewardPanelNode;//宝箱奖励面板节点
    public Transform OverPanelTopNode;//结算面板-结果公示节点
    public Transform OverPanelBottomNode;//结算面板-按钮节点
    public Transform BgObj;//背景大小img节点

    /// <summary>
    /// Pre-fight panel shown before a challenge starts.
    /// </summary>
    public GameObject ReadyPanel;//战前面板
    public MVCEventTrigger ReadyCloseBtn;//战前关闭按钮
    public MVCEventTrigger ReadyGoBtn;//挑战按钮
    public GameObject ReadyGoBtnObj;//挑战按钮的光
    public UILabel ReadyLeftTime;//挑战剩余时间
    public UILabel ReadyDefName;//挑战对象的名字
    public UILabel ReadyWelcomeText;//欢迎提示消息文本
  

    /// <summary>
    /// Shown while the player is dead, with cooldown and gold cost to revive.
    /// </summary>
    public GameObject RevivePanel;//复活面板
    public UILabel CurStateText;//当前死亡文本消息
    public UILabel CurCoolingTime;//剩余时间文本
    public MVCEventTrigger ReviveBtn;//复活按钮
    public UILabel CostGoldNum;//所需元宝文本
  
    /// <summary>
    /// Rules panel opened from FAQBtn.
    /// </summary>
    public GameObject FAQPanel;//详情面板
    public MVCEventTrigger FAQPanelQuitBtn;//详情面板关闭按钮

    /// <summary>
    /// Settlement panel with the final winner and the player's own result.
    /// </summary>
    public GameObject OverPanel;//结算面板
    public UILabel ResultTitle;//结果称号
    public UILabel FinalWinner;//本服大赢家
    public UILabel MyResult;//我的战果
    public UILabel MyResultReward;//我的战果奖励
    public MVCEventTrigger MyResultComfirmBtn;//点击确认退出
    public GameObject MyResultComfirmBtnObj;//特效box
    public MVCEventTrigger OverPanelCloseBtn;//点击退出

    /// <summary>
    /// Chest reward panel with the ranking scroll list.
    /// </summary>
    public GameObject RewardPanel;//宝箱奖励面板
    public UILabel BoxNum;//宝箱数量
    public UILabel RewardReleaseLeftTime;//发放奖励剩余时长
    public MVCEventTrigger RewardCloseBtn;//关闭按钮
    public UIScrollView RankScrollView;//排行
  

    /// <summary>
    /// Leave or stay prompt.
    /// </summary>
    public GameObject QuitPanel;//退出面板
    public MVCEventTrigger QuitConfirmBtn;//离开按钮
    public MVCEventTrigger QuitCancelBtn;//留下按钮
 

    /// <summary>
    /// Panel for picking an enemy to challenge.
    /// </summary>
    public GameObject SelectEnemyPanel;//选择仇敌面板
    public MVCEventTrigger SECloseBtn;//关闭按钮
    public UILabel SECurState;//当前状态文本信息

    /// <summary>
    /// Battle report panel, switchable between all-server and own reports.
    /// </summary>
    public GameObject BattleInfoPanel;//战况面板
    public MVCEventTrigger BICloseBtn;//关闭按钮
    public MVCEventTrigger BIAllBattleInfoBtn;//查看全服战况
    public MVCEventTrigger BIMyBattleInfo;//查看我的战况
    public UILabel BattleInfoText;//战况消息文本


    /// <summary>
    /// Five labels for the flying notice board.
    /// </summary>
    public UILabel FlyNoticeTextOne;//飞行消息板文本1
    public UILabel FlyNoticeTextTwo;//飞行消息板文本2
    public UILabel FlyNoticeTextThree;//飞行消息板文本3
    public UILabel FlyNoticeTextFour;//飞行消息板文本4
    public UILabel FlyNoticeTextFive;//飞行消息板文本5
}
