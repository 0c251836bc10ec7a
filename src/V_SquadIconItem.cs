/*
 * Widget references for one squad icon slot: add, hover and unlock objects, the unlock level
 * label, companion button and effect layers.
 */
using UnityEngine;

public class V_SquadIconItem : MonoBehaviour {
	public GameObject AddObj;
	public GameObject HoverObj;
	public UISprite Icon;
	public UISprite IconBg;
    public UISprite IconBg2;
	public MVCEventTrigger IconBtn;
	public MVCEventTrigger AddBtn;
	public MVCEventTrigger JiesuoBtn;
	public UISprite JiesuoIcon;
	public UILabel JiesuoLevel;
    public GameObject XiaohuobanObj;
    public MVCEventTrigger XiaohuobanBtn;
    public GameObject[] EffectBgs;
    public SpriteRenderer[] EffectLayers;
}
