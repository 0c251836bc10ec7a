/*
 * Victory view references: side names, gold, LinStoneNum and experience labels, icon and reward
 * Transforms, a grid and scroll view, and report and confirm buttons.
 */
using UnityEngine;

public class V_GuildCopyWin : MonoBehaviour
{
    public UILabel LeftName;
    public UILabel RightName;
    public UILabel GoldNum;
    public UILabel LinStoneNum;
    public UILabel ExpNum;
    public Transform CommonIcon;
    public Transform RewardNode;
    public UIGrid Grid;
    public UIScrollView ScrollView;

    public MVCEventTrigger CheckReportBtn;
    public MVCEventTrigger SendReportBtn;
    public MVCEventTrigger ConfirmBtn;
}
