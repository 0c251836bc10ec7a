/*
 * Holds the widgets of the main copy screen: the scrolling grid, the normal, elite and activity
 * copy templates, the currency labels, the navigation buttons and a panel parent.
 */
using UnityEngine;

public class V_Duplicate : MonoBehaviour
{
    public UIScrollView Scrollview;
    public Transform ScrollviewList;
    public UIGrid Grid;
    public UILabel EliteCopyTips;
    public Transform NormalcopyObj;
    public Transform ElitecopyObj;
    public Transform ActivitycopyObj;
    public MVCEventTrigger AddBtn;
    public UILabel Power;
    public UILabel Copper;
    public UILabel Gold;
    public UILabel Reputation;
    public MVCEventTrigger BackBtn;
    public MVCEventTrigger RankBtn;
    public MVCEventTrigger ShopBtn;
    public Transform ElitePushTrsf;
    public Transform PanelParent;
}
