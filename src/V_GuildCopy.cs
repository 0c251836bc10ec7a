/*
 * Widget references for the guild copy screen: return and add-fight-times buttons, currency and
 * contribution labels, copy level and count labels, a grid, and Transforms named CopyItem,
 * CopyPoint, CopyPoint_Captain, TipsPanel and RewardWindow.
 */
using UnityEngine;

public class V_GuildCopy : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger AddFightTimesBtn;
    public UILabel PersonalContribute;
    public UILabel Coin;
    public UILabel Gold;


    public UILabel CopyLevel;
    public UILabel BulidExp;
    public UILabel NextLevelNeed;
    public UILabel LeftTimes;
    public UILabel AssistTimes;

    public Transform CopyItem;
    public Transform CopyPoint;
    public Transform CopyPoint_Captain;

    public UIGrid Grid;
   
    public Transform TipsPanel;

    public Transform RewardWindow;
}
