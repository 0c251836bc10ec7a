/*
 * Scene references for the item drop window: its icon slot, labels and drop list grid.
 */
using UnityEngine;

public class V_GoodPointDrop : MonoBehaviour 
{
	public MVCEventTrigger ClostBtn;
	public Transform CommonIconTrsf;
	public UILabel Name;
	public UILabel OwnCount;
	
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform PointDropItemTrsf;
	public GameObject UnOpenTxtObj;
}
