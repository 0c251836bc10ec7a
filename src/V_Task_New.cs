/*
 * Inspector references read by M_Task_New: tab and back buttons, two red dots, box buttons and
 * labels, the progress bar, both scroll grids and three prefabs.
 */
using UnityEngine;

public class V_Task_New : MonoBehaviour {
	//功能展示
	public MVCEventTrigger TaskBtn;
	public MVCEventTrigger AchievementBtn;
	public MVCEventTrigger BackBtn;
	/// <summary>
	/// Index 0 is the task tab's dot, and index 1 is the achievement tab's.
	/// </summary>
	public GameObject[] RedDot;
	//任务-活跃度-宝箱-奖励展示
	public GameObject TaskPanelObj;
	public MVCEventTrigger[] TaskBoxs_Close;//BoxTask_Close_0 1 2 3 4
	public UILabel[] TaskBoxNeedScore;		//读表填充宝箱需求积分
	public MVCEventTrigger[] TaskBoxs_Open; //BoxTask_Open_0  1  2	 3  4
	public GameObject[] TaskBoxEffects; 	//宝箱（待开启状态）的特效
	//进度显示
	public UISprite ProgressPic;			//当前值，随着Modeler中定时调度变化
	public UILabel CurrentScore;			//准确的当前值
	//任务条目插入
	public UIScrollView TaskScrollView;
	public UIGrid TaskGrid;
	//成就-成就-成就-成就-成就-成就-成就
	public GameObject AchievementPanelObj;
	public UIScrollView AchievementScrollView;
	public UIGrid AchievementGrid;
	//预制引用
	public Transform TaskNewItemTrsf;
	public Transform ShowBoxRewardPanelTrsf;
	public Transform SignInRewardPanelTrsf;
}
