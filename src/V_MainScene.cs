/*
 * Plain holder of inspector references for the main scene: buttons as MVCEventTrigger, red-marker
 * GameObjects, tip labels, tweens and a panel for the More button, and a grid of top icons. It
 * holds no logic of its own.
 */
using UnityEngine;

public class V_MainScene : MonoBehaviour 
{
	public MVCEventTrigger GeneralsBtn;
	public MVCEventTrigger EquipBagBtn;
	public MVCEventTrigger SignInBtn;
	public MVCEventTrigger LoginRewardBtn;
	public MVCEventTrigger LoginDayBtn;
	public MVCEventTrigger LevelGiftBtn;
	public MVCEventTrigger RefineBtn;
	
	public MVCEventTrigger MailBtn;
	public MVCEventTrigger ChatBtn;
	public MVCEventTrigger MenuBtn;
	public MVCEventTrigger FriendBtn;
	public MVCEventTrigger DestinyBtn;
	public MVCEventTrigger GuildBtn;
	public MVCEventTrigger TaskBtn;
	public MVCEventTrigger AstrologyBtn;
	public MVCEventTrigger FamousGeneralBtn;
	public MVCEventTrigger WonderfulActivityBtn;

	public MVCEventTrigger FightSoulBtn;
	
	public MVCEventTrigger RankingBtn;
	public MVCEventTrigger FunctionBtn;
	public MVCEventTrigger PetBtn;
	public MVCEventTrigger RechargeBtn;
	public MVCEventTrigger RewardCenter;
	public MVCEventTrigger LimitLottery;
	public MVCEventTrigger AdviceBtn;
	public MVCEventTrigger UserCenter;
	public MVCEventTrigger FirstRechargeBtn;
	public MVCEventTrigger MonthSigninBtn;
	public MVCEventTrigger GrowthBtn;
	public MVCEventTrigger MonthGiftBtn;
	public MVCEventTrigger CrossWarBtn;
	public MVCEventTrigger ClassWarBtn;
	public MVCEventTrigger SeventDaysBtn;
	public MVCEventTrigger AtlasBtn; //图鉴
	public MVCEventTrigger VIPPrivilege;
  	public MVCEventTrigger GiftBtn;
	public MVCEventTrigger MoreBtn;
	/// <summary>
	/// The More button carries both an alpha tween and a scale tween, alongside MoreBtnPanel and
	/// MoreBtnBgClick further down.
	/// </summary>
	public TweenAlpha MoreBtnAlpha;
	public TweenScale MoreBtnScale;
	
	public MVCEventTrigger PlunderBtn;
	public MVCEventTrigger MestryShopBtn;
	public MVCEventTrigger RedCardBtn;//兑换码入口
	public MVCEventTrigger LimitTuanGouBtn;
	public MVCEventTrigger LimitYouHuiBtn;
	public MVCEventTrigger GetVipBtn;
	public MVCEventTrigger GashaponBtn;
	 
	/// <summary>
	/// Red markers are plain GameObjects, so showing or hiding one means changing whether it is
	/// active.
	/// </summary>
	public GameObject StarGeneralRed ;
	public GameObject GeneralsRed ;
	public GameObject EquipRed ;
	public GameObject SquapRed ;
	public GameObject AsterRed ;
	public GameObject DestinyRed ;
	public GameObject PetRed ;
	public GameObject TeamRed ;
	public GameObject FriendRed ;
	public GameObject MailRed ;
	public GameObject ChatRed ;
	public GameObject DailytaskRed ;
	public GameObject GiftRed ;
	public GameObject LogindaysRed;
	public GameObject LevelgiftRed;
	public GameObject SuccessionsRed;
	public GameObject LoginRewardRed;//登录有礼
	public GameObject WonderfulActivityRed;
	public GameObject RewardCenterRed;
	public GameObject LimitLotteryRed;
	public GameObject MonthSigninRed;
	public GameObject GrowthRed;
	public GameObject SeventDayRed;
	
	public GameObject MestryRed;
	public GameObject PlunderRed;
	public GameObject ResolveCenterRed;
	public GameObject MoreRed;
	public GameObject LimitTuanGouRed;
	public GameObject LimitYouHuiRed;
	public GameObject FirstRechargeRed;
	
	/// <summary>
	/// Two labels for army fight tips and army fight time tips.
	/// </summary>
	public UILabel ArmyFightTips;
	public UILabel ArmyFightTimeTips;
	
	public MVCEventTrigger LoginDayCardBtn;
	public UILabel LoginDayCardTips;
	public GameObject MoreBtnPanel;
	public MVCEventTrigger MoreBtnBgClick;
	
	/// <summary>
	/// A UIGrid arranges its child icons into a grid each time it is repositioned.
	/// </summary>
	public UIGrid TopIconGrid;
}
