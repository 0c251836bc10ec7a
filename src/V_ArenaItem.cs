/*
 * Widget references of one arena list row, set in the Inspector. It has no logic.
 */
using UnityEngine;

public class V_ArenaItem : MonoBehaviour {
	public UISprite Bg;
	public UILabel Coin;
	public MVCEventTrigger FightBtn;
	public UILabel FightValue;
	public UISprite[] IconBgs;
	public UISprite[] Icons;
	public UILabel Level;
	public MVCEventTrigger LineUpBtn;
	public UILabel Name;
	public UILabel Prestige;
	public UILabel Ranking;
}
