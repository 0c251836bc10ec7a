/*
 * Holds one recharge entry's button, icon, texts, purchase marker and per-promotion objects and
 * labels.
 */
using UnityEngine;

public class V_RechargeItem : MonoBehaviour {
	public MVCEventTrigger RechargeBtn;
	public UISprite MainIcon;
	public UILabel Name;
	public UILabel Desc;
	//Multi promotion
	public GameObject[] RechargeObjects;
	public UILabel[] RechargeFirstDebates;
	public UILabel[] RechargeAgainDebates;
	public UILabel BtnText;
	public GameObject HasBuyPic;
}
