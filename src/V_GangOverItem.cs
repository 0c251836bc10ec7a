using UnityEngine;

/// <summary>
/// Holds the labels for one settlement ranking row; no logic.
/// </summary>
public class V_GangOverItem : MonoBehaviour 
{
    public UILabel Rank;//排名
    public UILabel Name;//姓名
    public UILabel Damage;//伤害值
}
