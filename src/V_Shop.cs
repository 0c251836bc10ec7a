/*
 * Holds scene references for the shop screens: the main shop, the card-draw result, gift and prop
 * entries, and a preview list. These classes contain no logic; other code reads and drives their
 * fields.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

using SimpleJSON;

public class V_Shop : MonoBehaviour
{
	public UIScrollView Scrollview;
	public UIGrid Grid;
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	/// <summary>
	/// BtnsBg, BtnsButton and Btns are sized in the inspector, and code that indexes them together
	/// must stay within the shortest one.
	/// </summary>
	public UISprite[] BtnsBg;
	public UIButton[] BtnsButton;
	public MVCEventTrigger[] Btns;
	public MVCEventTrigger RechargeBtn;
	
	//预览
	public MVCEventTrigger BuyPreviewBtn;
	public GameObject SummonViewObj;
	
	/// <summary>
	/// PropItem and GiftItem are Transform fields kept alongside Grid and Scrollview.
	/// </summary>
	public Transform PropItem;
	public Transform GiftItem;
	public Transform SignInRewardPanelTrsf;
	
	//卡片
	public GameObject GodCardObj;
	
	//礼包确认面板
	public GameObject BuyGiftObj;
	
	//抽卡红点
	public UILabel RedTips1;
	public UILabel RedTips2;
	
	//抽卡按钮相关
	public MVCEventTrigger[] CardBtns;
	public UILabel FirstCardTips;
	public UILabel GodCardPrice;
	public UILabel GodCardTips;
	public GameObject[] NextCardTxt;
	public GameObject TenCardTips;
	
	//神的召唤
	public MVCEventTrigger GodCardClose;
	public MVCEventTrigger OneGodCard;
	public MVCEventTrigger TenGodCard;
	
	//神的召唤面板
	public UILabel GodNums;
	public UILabel OneGodPrice;
	public UILabel TenGodOriginalPrice;
	public UILabel TenGodPrice;
	public GameObject GodFreeObj;
	
	//购买礼包确认面板属性
	public Transform BuyPropItem;
	public Transform BuyPropItemParent;
	public MVCEventTrigger BuyGiftClose;
	public MVCEventTrigger GiftConfirmBtn;
	public MVCEventTrigger GiftCancelBtn;
	public UILabel GiftName;
	public UILabel GiftIntro;
	public UILabel GiftPrice;
	public UILabel GiftVip;
	
	
	//神的召唤引导相关
	public Transform[] HeroTexture;
	public MVCEventTrigger LeftBtn;
	public MVCEventTrigger RightBtn;
	public Transform HeroParent;
	public UILabel HeroName;
	public GameObject[] HeroStars;
	public UIGrid StarGrid;
	public UILabel TotalRecruit;
	public UILabel TotalGold;
	public UILabel CostRecruit;
	public GameObject RecruitObj;
	public GameObject FirstTakeCard;
	
}

/// <summary>
/// References for the card-draw result: buttons for viewing, buying again, sharing and closing,
/// price and count labels, a hero icon and name, star objects, grids for multi-card results, and
/// effect objects for one and ten draws.
/// </summary>
public class V_ShopCard : MonoBehaviour
{
	public MVCEventTrigger ViewHeroBtn;
	public MVCEventTrigger ContinueBuyBtn;
	public MVCEventTrigger ShareBtn;
	public MVCEventTrigger CloseBtn;
	public UILabel Price;
	public UILabel PropNums;
	public UILabel OneMoreBuyTxt;
	public UILabel MupPrice;
	public GameObject FreeOneTag;
	public GameObject MupBtnsObj;
	public MVCEventTrigger OneCardBtn;
	public MVCEventTrigger TenCardBtn;
	public GameObject EnabledClick;
	public UISprite ColorDi;
	public GameObject RecruitObj;
	public UILabel CostRecruitCount;
	public GameObject OneRewardObj;
	public GameObject OneCard;
	public SpriteRenderer HeroIcon;
	public UILabel HeroName;
	public UIGrid Grid;
	public GameObject[] Stars;
	public UIGrid MupGrid;
	public Transform MupParent;
	public Transform HeroCard;
	public UILabel OneMore;
	public UILabel TenMore;
	public GameObject[] OneCardEffects;
	public GameObject TenCardEffect;
}

/// <summary>
/// References for one gift entry: name, price and description labels, buy and icon triggers, a
/// GrayColor component, and a reward item template with its own grid and scroll view.
/// </summary>
public class V_ShopGift : MonoBehaviour
{
	public UILabel Name;
	public UILabel OriginalPrice;
	public UILabel Price;
	public UILabel Des;
	public MVCEventTrigger BuyBtn;
	public MVCEventTrigger IconBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel BuyBtnLabel;
	public GrayColor Gray;
	public Transform RewardItem;
	public UIGrid Grid;
	public UIScrollView ScrollView;
}

/// <summary>
/// References for the preview list: a close trigger, a tips label, tab triggers with their sprites,
/// a hero icon template with its parent, and a scroll view with its grid.
/// </summary>
public class V_ShopPreview : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public UILabel Tips;
	public MVCEventTrigger[] TabBtns;
	public UISprite[] TabBtnsSprite;
	public Transform HeroIconMC;
	public Transform HeroIconParent;
	public UIScrollView Scrollview;
	public UIGrid Grid;
}

/// <summary>
/// References for one prop entry: icon and background sprites, name, description, price and
/// max-count labels, and a buy trigger.
/// </summary>
public class V_ShopProp : MonoBehaviour
{
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Des;
	public UILabel Price;
	public UILabel MaxNumTip;
	public MVCEventTrigger BuyBtn;
}
