/*
 * Widget references for one star-level block: two resizable backgrounds, star and item templates
 * and their grids.
 */
using UnityEngine;

public class V_SearchTreasureItem : ViewBase
{
	
	public UISprite Bg1;
	public UISprite Bg2;

    public Transform Stars;
	public UIGrid StarsGrid;
	
	public Transform Item;
	public UIGrid ItemGrid;
}
