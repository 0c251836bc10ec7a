/*
 * Holds the arena screen's widget references as public fields. The class has no methods, so every
 * value comes from the Inspector.
 */
using UnityEngine;

public class V_Arena : MonoBehaviour {
	public Transform ArenaItem;
	public MVCEventTrigger BackBtn;
	public UILabel Copper;
	public Transform CountDown;
	public GameObject Des;
	public Transform ExchangeItem;
	public UILabel ExchangePrestige;
	public Transform ExchangeProp;
	public UILabel Gold;
	public UIGrid Grid;
	public UILabel HeroJingHuaValue;
	public GameObject HeroJingPoObj;
	public MVCEventTrigger MailBtn;
	public GameObject MailRedObj;
	public UILabel Power;
	public UILabel Prestige;
	public UILabel Ranking;
	public GameObject RewardRedDot;
	public UIScrollView ScrollView;
	public Transform SignRewardPanelTrsf;
	/// <summary>
	/// TabBtns, TabLabels and TabSprites are sized separately in the Inspector, and nothing here
	/// keeps their lengths equal.
	/// </summary>
	public MVCEventTrigger[] TabBtns;
	public UIWidget[] TabLabels;
	public UISprite[] TabSprites;
}
