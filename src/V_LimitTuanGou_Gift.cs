/*
 * Inspector references for the score-reward list used by M_LimitTuanGou_Gift.
 */
using UnityEngine;

public class V_LimitTuanGou_Gift : MonoBehaviour {
	public MVCEventTrigger[] CloseBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignInRewardPanelTrsf;
	public Transform ItemTrsf;
}
