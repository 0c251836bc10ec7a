/*
 * Holds the list item prefab, grid and scroll view, plus the close and atlas buttons.
 */
using UnityEngine;

public class V_AdviceGroup : MonoBehaviour
{
	public V_AdviceGroup()
	{
	}

	public MVCEventTrigger CloseBtn;

	public Transform AdviceItem;

	public UIScrollView ScrollView;

	public UIGrid Grid;

	public MVCEventTrigger AtlasBtn;
}
