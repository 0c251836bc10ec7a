/*
 * Widget references for the select-good panel: close and confirm buttons, item template, grid and
 * scroll view.
 */
using UnityEngine;
public class V_SelectGoodPanel : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform ItemTrsf;
}
