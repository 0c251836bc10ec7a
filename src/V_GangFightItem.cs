using UnityEngine;

/// <summary>
/// Holds the labels for one damage ranking row; no logic.
/// </summary>
public class V_GangFightItem : MonoBehaviour 
{
    public UILabel Rank;//排行名次
    public UILabel Name;//姓名
    public UILabel HitValue;//伤害值
    public UILabel PlayerState;//玩家状态
}
