/*
 * Member screen references: return, reject-all, members and audit buttons; tab buttons; member and
 * audit panels, each with its own grid and item Transform; a Junwu popup; and an audit red point.
 */
using UnityEngine;

/// <summary>
/// 工会成员界面
/// </summary>
public class V_GuildMember : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger OnekeyRejectBtn;
    public MVCEventTrigger MembersBtn;
    public MVCEventTrigger AuditBtn;

    
    public Transform ItemObj;
    public UIGrid Grid;

    public Transform JunwuPop;

   public GameObject MemberPanel;

    public TabButton[] TabBtn;

    public GameObject AuditPanel;

    public UIGrid AuditGrid;
    public Transform AuditItemObj;

    public GameObject AuditRedPoint;
}
