/*
 * Inspector references for the sell screen: row prefabs for items, special items and heroes, the
 * grid and scroll view, count and money labels, and the by-colour popup prefab.
 */
using UnityEngine;

public class V_GoodsSell : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger StarSortBtn;
	public MVCEventTrigger SellBtn;
	public Transform SellItem;
	public Transform SpSellItem;
	public UIGrid ScrollGrid;
	public UIScrollView Scroll;
	public UILabel SellNum;
	public UILabel SellMoney;
	public Transform SellByStar;
	public Transform TipsPanel;
	public Transform HeroSellItem;
    public UISprite SellIconPic;
    public UIAtlas Btn2Atlas;
	public ScrollViewControl SVC;

}
