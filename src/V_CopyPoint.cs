/*
 * Holds inspector-assigned references for the chapter map screen and has no logic: header buttons
 * and labels, the box arrays, the point prefab and its parent, the box reward popup parts, prefabs
 * for the point detail and tips panels, a background atlas and the boss box prefab.
 */
using UnityEngine;

public class V_CopyPoint : MonoBehaviour 
{
	//公共部分
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger RankBtn;
	public MVCEventTrigger LineupBtn;
	public MVCEventTrigger LevelTurntableBtn;
	
	public UILabel CopyName;
	public UILabel CurrentStars;
	public UILabel MaxStars;
	public UILabel Level;
	public UILabel Exp;
	public UILabel Copper;
	public UILabel Physical;
	public UIProgressBar ExpProgress;
	public MVCEventTrigger NextChapterBtn;
	
	//宝箱开启
	public GameObject[] BoxObjs;
	public UILabel[] BoxStars;
	public UISprite[] BoxBgs;
	public UIButton[] BoxBgButtons;
	public MVCEventTrigger[] BoxBtns;
	public GameObject[] BoxCompleteEffects;
	
	//关卡部分
	public Transform PointObj;
	public Transform PointParent;
	
	//宝箱开启部分
	public GameObject BoxRewardObj;
	public UILabel BoxNeedStars;
	public MVCEventTrigger BoxRewardClose;
	public UIGrid RewardGrid;
	public Transform RewardItem;
	public MVCEventTrigger BoxRewardBtn;
	public GrayColor Gray;
	
	public UISprite Bg;

	//关卡详细部分
	public Transform PointDiffObj;
	public Transform TipsPanel;
	
	public Transform RewardMC;    
	
	public GameObject LevelTurntableObj;
		public TweenScale LevelTurntableEffect;

		//bg atlas
	public UIAtlas BgAtlas;

	public Transform BossBox;

		public Transform MouseTrsf;
}
