/*
 * Invite screen references: return and confirm buttons, a grid and an item Transform.
 */
using UnityEngine;

/// <summary>
/// 组队副本邀请界面
/// </summary>
public class V_GuildCopyInviteMain : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;

    public MVCEventTrigger ConfirmBtn;

    public UIGrid Grid;

    public Transform InvitationItem;
}
