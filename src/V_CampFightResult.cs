/*
 * Holds the view references for the camp fight result screen and its buttons.
 */
using UnityEngine;

public class V_CampFightResult : MonoBehaviour {

	public UISprite[] LeftGold;
	public UISprite[] RightGold;
	public UILabel LeftName,RightName;
	public MVCEventTrigger SureBtn;
	public MVCEventTrigger ReplayBtn;

	//胜负参数
	public UISprite leftText,leftPic,rightText,rightPic;
}
