using UnityEngine;

public class V_Bag : MonoBehaviour
{
	/// <summary>
	/// Tab 0 props, tab 1 treasures (BagParam.BagBtnType).
	/// </summary>
	public MVCEventTrigger[] BtnMenuM;
	public UISprite[] BtnMenuS;
	public MVCEventTrigger SellBtn;
	public UILabel Capacity;
	public UIGrid Grid;
	public UIScrollView Scroll;
	public Transform BagItem;			// V_EquipBagItem row template
	public Transform GoodUsePropPanel;	// V_BuyProp quantity popup template
}
