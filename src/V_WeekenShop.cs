/*
 * Scene references for the weekend shop. The set ending in 1 is the not-open list with its
 * countdown, and the set ending in 2 is the purchase list with its countdown. The other fields are
 * the shop labels, the preview popup and the reward popup with their buttons.
 */
using UnityEngine;

public class V_WeekenShop : ViewBase {
  public GameObject HasOpenPanel;
  public GameObject NotOpenPanel;
  public Transform Item1;
  public UIGrid Grid1;
  public UIScrollView ScrollView1;
  public UILabel CoolTime1;
  public Transform Item2;
  public UIGrid Grid2;
  public UIScrollView ScrollView2;
  public UILabel CoolTime2;
  public UILabel ChangeTimes;
  public UILabel RefreshTimes;
  public UILabel JadesoulCount;
  public MVCEventTrigger PreviewBtn;
  public MVCEventTrigger RefreshBtn;
  public GameObject PreviewPanel;
  public MVCEventTrigger PreviewPanelCloseBtn;
  public UIGrid PreviewGrid;
  public UIScrollView PreviewScrollView;
  public GameObject RewardPanel;
  public UILabel RewardName;
  public UILabel RewardCount;
  public UISprite RewardIcon;
  public UILabel RewardIntro;
  public MVCEventTrigger RewardCloseBtn;
  public MVCEventTrigger RewardConfirmBtn;
}
