/*
 * Holds the scene references for the draw screen: buttons, two scrolling text lists, labels, the
 * moving selection box, prefabs for grid cells and the reward window, and the help panel.
 * M_LimitLottery reads and writes all of them.
 */
using UnityEngine;

public class V_LimitLottery : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RunOneBtn;
	public MVCEventTrigger RunTenBtn;
	public MVCEventTrigger HelpBtn;

	public UITextList RewardInfo;
	public UITextList ScoreRankInfo;

	public UILabel ActivityTimes;
	public UILabel FreeTimes;
	public UILabel CostGold;
	public UILabel Scores;
	
	public Transform SelectObj;	//选择框（动） 中奖图片
	public Transform RewardItem;
	public Transform RewardMC;
	public GameObject HelpObj;	// 帮助面板
	public MVCEventTrigger HelpCloseBtn;	//帮助关闭按钮
    public MVCEventTrigger HelpConfirmBtn;	//帮助确认按钮
	public V_LimitLottery()
	{
	}

}
