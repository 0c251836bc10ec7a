using UnityEngine;

/// <summary>
/// Holds references for the camp battle screen, assigned on the prefab. It has no logic, so any
/// renamed field must be reassigned there.
/// </summary>
public class V_CampBattle : MonoBehaviour {
	public UILabel ActivityFinishTime;//活动时间倒计时
	public UILabel SpriteScore;//阵营积分
	public UILabel SpriteFightScore;//阵营战力积分
	public UILabel RocketScore;//阵营积分
	public UILabel RocketFightScore;//阵营战力积分
	public GameObject RewardIntroView;//奖励介绍界面
	/// <summary>
	/// Panel listing the players who join the battle, filled through JoinerGrid and
	/// JoinerScrollView.
	/// </summary>
	public GameObject JoinerBattleView;//开始战斗王（参展玩家）战斗界面
	/// <summary>
	/// Each side's top three ranked players, one label per rank, so each array is expected to hold
	/// three labels.
	/// </summary>
	public UILabel[] SpriteTop3;//前三名玩家
	public UILabel[] RocketTop3;
	public UILabel StateContent;//状态内容
	
	public MVCEventTrigger Return;//返回
	public MVCEventTrigger AllBattleStateBtn;//全服战况
	public MVCEventTrigger PersonalBattleStateBtn;//个人战况
	public MVCEventTrigger SpriteJoinerBtn;//精灵王参战
	public MVCEventTrigger RocketJoinerBtn;//火箭军
	public MVCEventTrigger JoinerCloseBtn;//关闭Btn
	public MVCEventTrigger RewardIntroBtn;//奖励详情
	public MVCEventTrigger AttackAddBtn;//攻击力增幅说明
	public MVCEventTrigger RewardIntroCloseBtn;//关闭奖励介绍界面
	/// <summary>
	/// The paired trigger and UIButton fields let code both react to these buttons and enable or
	/// disable them.
	/// </summary>
	public MVCEventTrigger LessThan60Btn;//不足1分钟免费
	public MVCEventTrigger MoreThan60Btn;//超过1分钟免费
	public MVCEventTrigger ChatBtn;//聊天
	public MVCEventTrigger EnActiveBtn;//设置活动为火箭为主题
	public MVCEventTrigger UnActiveBtn;//设置活动为可乐为主题
	public UIButton AllBattleStateBtn_Btn;
	public UIButton PersonalBattleStateBtn_Btn;
	public UIButton LessThan60Btn_Btn;
	public UIButton MoreThan60Btn_Btn;
	public UILabel UserCamp;//用户阵营
	public UILabel UserScore;//用户阵营积分
	public UILabel Copper;//阶段一铜币数量
	public UILabel Gold;//阶段二金币数量
	public UILabel FightScore;//战力积分满100无偿攻击
	public UILabel HighestContinueWin;//最高连胜
	public UILabel CurrentContinueWin;//当前连胜
	public UILabel HasGetExp;//已获得经验值
	public UILabel HasGetRep;//已获得积分
	public UILabel AttackAdd;//当前攻击力增幅
	public UILabel CurrentCost;//当前花费元宝
	public Transform CampBattleWinList;//记录滚动
	public UIGrid JoinerGrid;//参战精灵王grid
	public UIScrollView JoinerScrollView;//参战精灵王scrollview
	public UIScrollView FightInfoScrollView;
	public Transform TipsPanel;

	/// <summary>
	/// 积分说（战争排名）
	/// </summary>
	public Transform CampRewardItem;
	public UIScrollView RewardScrollView;//　积分说(战争排名)
	public UIGrid RewardGrid;

	public UISprite ChatRed;//聊天提示红

	public UISprite RedPic;
	public UISprite BluePic;

	//火粒子
	public Transform FireView;
}
