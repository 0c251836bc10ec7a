/*
 * Close button, grid and row template used by M_TurntablePreview.
 */
using UnityEngine;

public class V_TurntablePreview : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public UIGrid Grid;
	public Transform LevelRewardItem;
	public UIScrollView ScrollView;
}
