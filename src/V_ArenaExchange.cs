/*
 * Widget references of one arena exchange entry, set in the Inspector. The class has no logic of
 * its own.
 */
using UnityEngine;

public class V_ArenaExchange : MonoBehaviour {
	public UISprite CommonIconTrsf;
	public UILabel Content;
	public UISprite DiscountPic;
	public UILabel Essence;
	public GameObject EssenceObj;
	public MVCEventTrigger ExchangeBtn;
	public GameObject ExchangePartObj;
	public MVCEventTrigger GetRewardBtn;
	public UILabel LevelLimit;
	public UISprite MainCostPic;
	public UILabel Name;
	public UILabel NumTips;
	public UILabel Prestige;
	public GameObject[] StatusPic;
}
