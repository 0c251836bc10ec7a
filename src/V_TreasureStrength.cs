/*
 * No methods here. Every reference, and the one float, is serialized and set in the Inspector.
 */
using UnityEngine;

/// <summary>
/// View for treasure strengthening: the treasure, its exp bar, five feed slots and the user's money.
/// </summary>
public class V_TreasureStrength : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger StrengthBtn;
	public MVCEventTrigger AutoAddBtn;
	/// <summary>
	/// AddGoodsBtn, GoodsIconBtn, AddGoodsIcons and GoodsIconBg are independent arrays, and nothing
	/// here ties their lengths together.
	/// </summary>
	public MVCEventTrigger[] AddGoodsBtn;
	public MVCEventTrigger[] GoodsIconBtn;
	public UISprite[] AddGoodsIcons;
	public UISprite[] GoodsIconBg;

	public UISprite Icon;
	public UISprite IconBg;
	public GameObject[] Stars;
	public UILabel Name;
	public UILabel Quality;
	public UILabel StrengthLv;
	public UILabel CurBouns;
	public UILabel NextBounds;
	public UISprite CurExpBar;
	public UITexture NextExpBar;
	public UILabel CostCoin;
	public UILabel GetExp;

	public UILabel UserLevel;
	public UILabel UserName;
	public UILabel UserVip;
	public UILabel UserCoin;
	public UILabel UserGold;

	public Transform CardAnimator;
	/// <summary>
	/// A plain float serialized with the component. It is 0 unless the Inspector sets another
	/// value.
	/// </summary>
	public float CardTimeInvoke;
	public Transform SuccessAnimator;
	public Transform SuccessPanleObj;
}
