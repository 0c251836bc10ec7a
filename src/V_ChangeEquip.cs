/*
 * Widget references for the equipment change panel; it has no logic.
 */
using UnityEngine;

public class V_ChangeEquip : MonoBehaviour 
{
    public MVCEventTrigger ReturnBtn;
    public Transform EquipItem;
    public UIGrid Grid;

	public UILabel Title;
}
