/*
 * Scene references for one purchase row: its labels, its sprites, the icon and buy buttons, and
 * the component that greys the row.
 */
using UnityEngine;

public class V_WeekenShopBuyItem : ViewBase {
  public UILabel Name;
  public UILabel Max;
  public UILabel Count;
  public UILabel NeedType;
  public UILabel NeedCost;
  public UISprite NeedTypeIcon;
  public UISprite Icon;
  public MVCEventTrigger IconBtn;
  public MVCEventTrigger ChangeBtn;
  public GrayColor Gray;
}
