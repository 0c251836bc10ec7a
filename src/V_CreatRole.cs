using UnityEngine;

/// <summary>
/// Character creation. The gender arrays are indexed by gender (0 and 1); the children of the
/// scroll view that CenterChild snaps to are named "0" and "1".
/// </summary>
public class V_CreatRole : MonoBehaviour {
	public MVCEventTrigger RandomBtn;
	public MVCEventTrigger CreatBtn;
	public MVCEventTrigger[] GenderBtn;
	public MVCEventTrigger[] ChageBtn;
	public GameObject[] GenderShowObjs;
	public UIWidget[] IconBgs;
	public UITweener[] RoleAlphas;
	public UITweener[] RoleScales;
	public TweenAlpha[] MoveAlphaAnima;
	public UICenterOnChild CenterChild;
	public UIScrollView ScrollView;
	public UIInput NickName;
}
