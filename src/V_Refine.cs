/*
 * Holds the UI references of the refine screen, assigned in the editor: currency and power labels,
 * tab buttons with their sprites, labels and panels, slot buttons with their icons, backgrounds
 * and labels, per-type add buttons, red dots, the reborn slot and its controls, explanation panels
 * with close buttons, the hero, equip and goods atlases, and the buttons for confirming,
 * cancelling, closing, returning and opening the shops.
 */
using UnityEngine;

public class V_Refine : MonoBehaviour 
{
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	
	public MVCEventTrigger[] IconCancleBtns;
	public MVCEventTrigger IntroBtn;
	public MVCEventTrigger MysticShopBtn;
	
	public MVCEventTrigger[] TabBtns;
	public UISprite[] TabSprites;
	public UILabel[] TabLabels;
	public GameObject[] TabObjs;
	
	
	public MVCEventTrigger[] IconBtns;
	public GameObject[] IconObjs;
	public GameObject[] IconAddObjs;
	public UISprite[] IconSprites;
	public UISprite[] IconBgSprites;
	public UILabel[] IconLabels;
	
	public MVCEventTrigger RefineBtn;
	public MVCEventTrigger[] TypeAddBtns;
	public UILabel[] TypeLabels;
	
	public GameObject HeroRedDot;
	public GameObject EquipRedDot;

	public MVCEventTrigger RebornBtn;
	public MVCEventTrigger RebornAddBtn;
	public GameObject RebornAddObj;
	public GameObject RebornIconObj;
	public UISprite RebornIcon;
	public UISprite RebornIconBg;
	public UILabel RebornName;
	public UILabel RebornCost;
	public MVCEventTrigger RebornCancleBtn;
	public GameObject EffectObj;
	public Transform RewardMC;

	public GameObject[] ExplainObjs;
	public  MVCEventTrigger[] ExplainCloseBtns;
	public UIAtlas HeroAtlas;
	public UIAtlas EquipAtlas;	
	public UIAtlas GoodAtlas;
	public GameObject FiveStarHeroTipObj;

	public MVCEventTrigger ConfirmRefineBtn;
	public MVCEventTrigger CancelRefineBtn;
	public MVCEventTrigger CloseRefineBtn;
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger DuplicateEliteShopBtn;
}
