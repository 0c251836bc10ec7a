/*
 * Rob list references; RobItem is the row template that M_TreasureRobList clones under Grid for
 * each opponent.
 */
using UnityEngine;

public class V_TreasureRobList : MonoBehaviour
{
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger RefreshBtn;
	public UILabel FreeTime;
	public UILabel Endrance;
	public UIScrollView ScrollView;
	public UIGrid Grid;

	public Transform RobItem;
}
