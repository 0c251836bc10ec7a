/*
 * Holds only references assigned in the Inspector: buttons, the treasure's labels and sprites, two
 * panel objects, a grid and a scroll view. It has no methods.
 */
using UnityEngine;

/// <summary>
/// View for the treasure detail panel.
/// </summary>
public class V_TreasureInfo : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public MVCEventTrigger ShowTreasureAttrBtn;
	public MVCEventTrigger ShowTreasureAddBtn;
	public MVCEventTrigger StrengthBtn;
	public MVCEventTrigger RefineBtn;
	public MVCEventTrigger ChangeBtn;
	public MVCEventTrigger DischargeBtn;

	public UILabel Name;
	public UISprite Icon;
	/// <summary>
	/// IconBgs is an array set in the Inspector, and its length is not fixed here.
	/// </summary>
	public UISprite[] IconBgs;
	public UILabel Level;
	public UILabel Quality;
	public UILabel CurrentBouns;
	public UILabel RefineLevel;
	public UILabel RefineAttr;
	public GameObject RefineObj;
	public UILabel Desc;
	public Transform DescObj;

	public GameObject AttrPanelObj;
	public GameObject AddPanelObj;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public Transform TreasureJiBanItemTrsf;
}
