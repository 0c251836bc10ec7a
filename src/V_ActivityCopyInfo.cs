/*
 * Holds the NGUI widgets of the activity copy detail panel: title, challenge count, cost,
 * description, item list and scroll grid.
 */
using UnityEngine;

public class V_ActivityCopyInfo : MonoBehaviour 
{
	public UILabel Title;
	public MVCEventTrigger ClostBtn;
	public MVCEventTrigger AddChallengeBtn;
	public UILabel ChallengeCount;
	public UILabel CostPhysical;
	public UILabel Desc;
	public ActivityCopyInfoItem[] ActivityCopyInfoItemObjs;
    public UIScrollView ScrollView;
    public UIGrid Grid;
}
