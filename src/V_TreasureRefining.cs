/*
 * Fields only, set in the Inspector. The Next group repeats each Cur field and adds three objects
 * for the next level, so adding a Cur field without its Next twin leaves the two sides unequal.
 */
using UnityEngine;

/// <summary>
/// View for treasure refining: the treasure now and after the next refine level, and its costs.
/// </summary>
public class V_TreasureRefining : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger RefiningBtn;
	public MVCEventTrigger[] ConsumeGoodBtns;

	/// <summary>
	/// A texture widget rather than an atlas sprite like CurIconBg, so it takes a texture, not a
	/// sprite name.
	/// </summary>
	public UITexture CurIcon;
	public UISprite CurIconBg;
	public UILabel CurName;
	public UILabel CurName2;
	public UILabel CurQuality;
	public UILabel CurRefineLv;
	public UISprite[] CurRefineStones;
	public UILabel CurBouns;

	public UITexture NextIcon;
	public UISprite NextIconBg;
	public UILabel NextName;
	public UILabel NextName2;
	public UILabel NextQuality;
	public UILabel NextRefineLv;
	public UISprite[] NextRefineStones;
	public UILabel NextBouns;
	public GameObject NextLevelIcon;
	public GameObject NextLevelProperty;
	public GameObject NoNextLevelTips;

	public GameObject ConsumeGoods;
	/// <summary>
	/// ConsumeGoodIcons, both ConsumeGoodIconBgs arrays, RefineNeedNums and ConsumeGoodBtns are
	/// separate arrays. Their lengths match only if the Inspector sets them to.
	/// </summary>
	public UISprite[] ConsumeGoodIcons;
	public UISprite[] ConsumeGoodIconBgs1;
	public UISprite[] ConsumeGoodIconBgs2;
	public UILabel[] RefineNeedNums;
	public UILabel RefineCost;

	public UILabel Fight;
	public UILabel Coin;
	public UILabel Gold;
}
