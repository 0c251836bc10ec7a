/*
 * References for one list entry: a button, a time label, a position tween, a name, and helper,
 * mine and flash sprites.
 */
using UnityEngine;

public class V_DragonItem : MonoBehaviour {
	public MVCEventTrigger button;
	public UILabel Flytime;
	public TweenPosition tween;
	public UILabel name;
	public UISprite[]  help;
	public UISprite mine;
	public UISprite flash;
	public V_DragonItem(){}

}
