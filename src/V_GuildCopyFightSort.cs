/*
 * Fight order view references: return and confirm buttons, a row Transform, a grid and a scroll
 * view.
 */
using UnityEngine;

public class V_GuildCopyFightSort : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger ConfirmBtn;
    public Transform item;
    public UIGrid Grid;

    public UIScrollView ScrollView;

}
