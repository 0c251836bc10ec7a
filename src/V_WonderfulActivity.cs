/*
 * Scene references for the activity hub: the button template, grid, scroll view and test button.
 */
using UnityEngine;

public class V_WonderfulActivity : ViewBase {
  public GameObject LeftBtn;
  public UIGrid Grid;
  public UIScrollView ScrollView;
  public Transform Item;
  public GameObject RightBtn;
  public GameObject Preview;
  public MVCEventTrigger TestBtn;
  
  public bool isPreScroll;
}
