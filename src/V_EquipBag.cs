/*
 * Inspector references for the equipment bag screen: row prefabs and grids, tab arrays of
 * triggers, sprites, buttons and labels, sell and expand buttons, and a scroll view; no logic.
 */
using UnityEngine;

public class V_EquipBag : MonoBehaviour
{
	public Transform EquipItem;
	public Transform EquipSPItem;
    public MVCEventTrigger[] BtnMenuM;
	public MVCEventTrigger SellBtn;
	public MVCEventTrigger ExpandBtn;
    public UISprite[] BtnMenuS;
    public UIButton[] BtnMenuB;
    public UILabel[] BtnMenuL;
    public UILabel Capacity;
    public UIGrid EquipGrid;
    public UIGrid EquipSPGrid;
	public UIGrid EquipSZGrid;
	public Transform TipsPanel;
	public Transform CombineReward;
	public UIScrollView Scroll;
	public UISprite RedTip;
	public ScrollViewControl SVC;
}
