/*
 * Inspector references for one atlas star row, read by M_AtlasItemList.
 */
using UnityEngine;

public class V_AtlasItemList : ViewBase
{
	public UISprite Bg;

	public UILabel StarTypeName;
	public UILabel CollectCount;
	public UILabel CollectMax;

	public UIGrid Grid;
	public Transform Item;
}
