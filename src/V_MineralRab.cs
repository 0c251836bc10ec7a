/*
 * References for a rival list: a close button, scroll view, grid and the row template transform.
 */
using UnityEngine;

public class V_MineralRab : MonoBehaviour {
	public MVCEventTrigger ClostBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform MineralRabItemTrsf;
}
