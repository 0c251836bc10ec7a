/*
 * UI references for M_RewardPreview; ItemTrsf is cloned once per reward entry into Grid.
 */
using UnityEngine;

public class V_RewardPreview : MonoBehaviour 
{
	public UILabel RewardIssueTime;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public Transform ItemTrsf;
	
	public MVCEventTrigger CloseBtn;
}
