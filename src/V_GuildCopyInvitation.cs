/*
 * Invitation view references: return, confirm and refresh buttons, a tips panel, a grid and an
 * item Transform.
 */
using UnityEngine;

public class V_GuildCopyInvitation : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger ConfirmBtn;
    public MVCEventTrigger RefreshBtn;

    public Transform TipsPanel;
    public UIGrid Grid;

    public Transform InvitationItem;
}
