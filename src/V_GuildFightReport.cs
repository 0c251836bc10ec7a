/*
 * Report popup references: a close button, a node Transform and a report row Transform.
 */
using UnityEngine;

/// <summary>
/// 弹出来的那个军团例表界面
/// </summary>
public class V_GuildFightReport : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;

    public Transform Node;

    public Transform ReportItem;
}
