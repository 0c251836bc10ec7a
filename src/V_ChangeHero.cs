/*
 * Widget references for the hero change list, including its scroll view and grid.
 */
using UnityEngine;

public class V_ChangeHero : MonoBehaviour 
{
	public MVCEventTrigger ReturnBtn;

	public Transform ItemObj;
	public Transform ItemGroup;
	public ScrollViewControl SVC;
	public UIGrid Grid;
	public UIScrollView ScrollView;
}
