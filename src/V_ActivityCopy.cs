/*
 * Holds the NGUI widget references for one activity copy entry, such as its condition, remaining
 * count, cost and click triggers.
 */
using UnityEngine;

public class V_ActivityCopy : MonoBehaviour
{	
	public UISprite Bg;
    public UILabel OpenCondition;
    public UILabel RemainNums;
    public UILabel Rewards;
    public MVCEventTrigger BgClick;
    public MVCEventTrigger AddBtn;
    public GrayColor Gray;
    public UILabel CostPhysical;
    public UISprite PicBg;
    public Transform DescTrsf;
}
