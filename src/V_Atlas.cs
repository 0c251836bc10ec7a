/*
 * Inspector references for the atlas screen: tabs, the return button, the row template and the
 * table that M_Atlas fills.
 */
using UnityEngine;

public class V_Atlas : MonoBehaviour 
{
	public MVCEventTrigger[] TypeBtns;
	public MVCEventTrigger  ReturnBtn;

	public GameObject[] TypeGameObject;

	// item列表;
	public Transform  ItemList;
	public UIScrollView HeroScrollVIew;
	public UITable HeroTable;
}
