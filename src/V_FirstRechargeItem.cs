/*
 * Scene references for one reward cell; setInfo picks an Atlas entry by index for hero and
 * equipment items.
 */
using UnityEngine;

public class V_FirstRechargeItem : ViewBase
{
    public UIRichLabel Name;
    public UIRichLabel Count;
    public UISprite Icon;
    public UISprite IconBorder;
    public MVCEventTrigger IconBtn;
    public UIAtlas[] Atlas;//0 英雄 1 装备
}
