/*
 * UI references for one reward row: rank, name and share button.
 */
using UnityEngine;

public class V_GangFightRewardItem : MonoBehaviour 
{
    public UILabel RankNum;//排名
    public UILabel Name;//姓名
    public MVCEventTrigger ShareBtn;//分享按钮
}
