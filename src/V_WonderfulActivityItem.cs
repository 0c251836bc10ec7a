/*
 * Scene references for one hub button: its icon, a second atlas, the red dot and the selected
 * marker.
 */
using UnityEngine;

public class V_WonderfulActivityItem : ViewBase {
  public UISprite Icon;
  public UIAtlas ActivityAtlas2;
  public MVCEventTrigger IconBtn;
  public GameObject RedDot;
  public GameObject SelectedState;
}
