/*
 * Inspector references for the refund list; UnCanGetObj is shown when no entry qualifies for a
 * row.
 */
using UnityEngine;

public class V_LimitTuanGou_RewardCenter : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform ItemTrsf;
	public MVCEventTrigger OneKeyGetRewardBtn;
	public GameObject UnCanGetObj;
	public Transform SignInRewardPanelTrsf;
}
