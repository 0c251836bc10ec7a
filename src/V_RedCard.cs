/*
 * Holds the red card panel's references for currencies, luck progress, camp choice, summon buttons
 * and costs, sign-in rewards and the ring of hero balls.
 */
using UnityEngine;

public class V_RedCard : MonoBehaviour {
    //用于显示在界面上
	public UILabel FightValue;
	public UILabel CopperValue;
	public UILabel GoldValue;

	public MVCEventTrigger CloseBtn;

	public MVCEventTrigger LuckyBoxBtn;//查看幸运宝箱
	public UISprite LuckyExpPipe;//幸运值的进度条
	public UILabel LuckyValue_Cur;//当前的幸运值
	public UILabel LuckyValue_Total;//幸运值的总体

	public UISprite CampPic;
	public MVCEventTrigger SelectCampBtn;
	public UILabel RemainTime;

	public Transform MainHeroParent;
	public Transform MainHeroTrsf; //主将的transform ，方便使用parent
	public UILabel[] GetHeroNames;//用于显示得到的5个英雄的名字

	public MVCEventTrigger SummonOneBtn;
	public MVCEventTrigger SummonTenBtn;

	public GameObject TodayFreeObj;
	public UILabel TodayFreeNums;

	public UILabel SummonOneCost;
	public UILabel SummonTenCost;
	public UILabel TodayCanSummonTimes;

	public Transform SignInRewardPanelTrsf;// 签到的物品

	public Transform FlyTempNoticeTrsf;
	public Transform FlyParent;
    //红将选择新增的英雄图标
	public RedCardHeroBallItem[] HeroBalls;
	public GameObject HeroBallClickObj;
}
