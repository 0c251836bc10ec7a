/*
 * Holds the UI references of one goods entry in a selection list: a toggle for checking it, icon
 * sprites, detail labels, the atlases its sprites use and a treasure level object.
 */
using UnityEngine;

public class V_GoodSelectItem : MonoBehaviour 
{
	public UIToggle Check;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Level;
	public UILabel Quality;
	
	public UILabel Price;
	public UILabel Stars;
	public UILabel Intro;
	public UILabel TypeName;
	public UILabel TreasureLevel;
	public UILabel TreasureDiamons;
	public UILabel Num;
	
	public UIAtlas ItemIconAtlas;
	public UIAtlas Btn2Atlas;
	
	public UISprite CoinIcon;
	public UIAtlas HeadIconAtlas;
	
	public GameObject TreasureForLv;
}
