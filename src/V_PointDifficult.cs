/*
 * Holds the point detail popup's references for M_PointDifficult and has no logic.
 */
using UnityEngine;

public class V_PointDifficult : MonoBehaviour 
{
		public MVCEventTrigger CloseBtn;
		public MVCEventTrigger BgBtn;

	public UILabel Name;
	
	public UISprite Icon;
	public UISprite IconBg;
	public UISprite BossTag;
	/// <summary>
	/// M_PointDifficult indexes the array fields here by difficulty row, while init wires Fight,
	/// MupFight and ResetBtns over their own lengths.
	/// </summary>
	public UILabel[] TodayNums;
	public UILabel CostPhy;

	public UISprite[] Stars;
	
	public UISprite BgObj;
	public UISprite DiffBgObj;
	public Transform TopObj;
	public Transform DropObj;
	public Transform[] DiffObjs;
	public UIGrid Grid;
	public UILabel[] Coppers;
	public UILabel[] Souls;
	public UILabel[] Maxfights;
	
	public MVCEventTrigger[] Fight;
	public MVCEventTrigger[] MupFight;

	public GrayColor[] Gray;

	public Transform StarsObj;
	public Transform HeadIconObj;
	
	public Transform RewardMC;

	public UIGrid RewardGrid;

	public MVCEventTrigger LineupBtn;
	
	/// <summary>
	/// ResetObj is the reset dialog; ResetNum and ResetCost show the values computed in
	/// resetViewData.
	/// </summary>
	public GameObject ResetObj;
	public UILabel ResetNum;
	public UILabel ResetCost;
	
	public MVCEventTrigger[] ResetBtns;
	
	public MVCEventTrigger ConfirmResetBtn;
	public MVCEventTrigger CancelResetBtn;
	
	public UILabel Tips;

	public GameObject[] FirstPasseNone;

	public UILabel[] FirstPassPlayerNames;
}
