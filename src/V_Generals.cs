/*
 * Holds the editor-assigned widgets of the generals screen, namely the buttons, the grids and item
 * prefabs for generals and souls, the tips and reward prefabs, and the scroll view; it has no
 * behaviour of its own.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class V_Generals : MonoBehaviour {
    public MVCEventTrigger GeneralsBtn;
    public MVCEventTrigger GeneralsSoulBtn;
    public MVCEventTrigger EnLargeTeamBtn;
    public MVCEventTrigger SellBtn;
    public UILabel GeneralsNum;
    public GameObject ScrollNode;
    public TabButton[] TabBtn;
    public GameObject CarrySign;
    public UIGrid Grid;
    public UIGrid SoulGrid;
    public Transform GeneralsItem;
    public Transform SoulItem;
    public Transform TipsPanel;
    public Transform CombineReward;
    public UIScrollView Scroll;
    public ScrollViewControl SVC;
    public UIWidget Container;
}
