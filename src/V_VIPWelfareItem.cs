/*
 * Widgets for one reward icon; IconAtlas[0] serves resources and items, and IconAtlas[1] serves
 * heroes.
 */
using UnityEngine;

public class V_VIPWelfareItem : ViewBase
{
	public UILabel name;
	public UILabel count;
	public UISprite iconBorder;
	public MVCEventTrigger iconBtn;
	
	public UIAtlas[] IconAtlas;
	public UISprite icon;
}
