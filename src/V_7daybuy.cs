using UnityEngine;

/// <summary>
/// View for the 7-day half-price purchase confirm dialog.
/// </summary>
public class V_7daybuy : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public MVCEventTrigger ClostBtn;
    /// <summary>
    /// 物品父节点
    /// </summary>
    public Transform CommonIconTrsf;
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel IconName;
    /// <summary>
    /// 花费
    /// </summary>
    public UILabel Cost;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public MVCEventTrigger CancleBtn;
    /// <summary>
    /// 购买按钮
    /// </summary>
    public MVCEventTrigger BuyBtn;

    /// <summary>
    /// Icon shown next to Cost.
    /// </summary>
    public UISprite CostIcon;
}
