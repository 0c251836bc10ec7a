/*
 * Scene references for one display-only item row and its icon button.
 */
using UnityEngine;

public class V_WeekenShopItem : ViewBase {
  public UILabel Name;
  public UILabel Count;
  public UISprite Icon;
  public UISprite IconBorder;
  public MVCEventTrigger IconBtn;
}
