/*
 * References for the shortage dialog: four buttons, where close and background both close it, plus
 * labels for item, price and counts.
 */
using UnityEngine;

public class V_NotEnoughTips : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public MVCEventTrigger BuyBtn;
	public MVCEventTrigger UseBtn;
	public UILabel Content;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel CostGold;
	public UILabel OwnNums;
	public UILabel MaxBuyNum;
}
