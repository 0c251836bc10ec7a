/*
 * Holds inspector references for a task and sign-in list screen: exit and box buttons, score bar,
 * reward popup parts and result-window parts. It has no logic of its own.
 */
using UnityEngine;

/// <summary>
/// v_ task.任务，签到列表界面
/// </summary>
public class V_Task : MonoBehaviour {
	public MVCEventTrigger ExitBtn;
	public MVCEventTrigger[] BoxBtn;
	public MVCEventTrigger[] RewardBoxtn;
	public Transform ScrollView;
	public Transform TaskItem;
	public UILabel CurScore;
	/// <summary>
	/// Normal and reward sprites per box, with a matching effect array.
	/// </summary>
	public UISprite[] Box_normals;
	public UISprite[] Box_rewards;
	public GameObject[] BoxRewardEffects;
	public UISprite Bar;
	public GameObject RewardObj;
	public UILabel NeedIntegral;
	public MVCEventTrigger RewardBtn;
	public MVCEventTrigger CloseBtn;
	public UISprite RewardBtn_sprite;
	public UIButton btn;
	public UILabel num;
	public GameObject Silver;
	public GameObject Gold;
	public GameObject Gift;
	public Transform item;
	public Transform parentItem;
	//奖励窗口变量
	public MVCEventTrigger certainBtn;
	public MVCEventTrigger closeBtn;
	//result
	public Transform Item;
	public Transform ItemIcon;
	public GameObject RewardObj2;
	public UILabel comStatu;
	public UILabel label;
}
