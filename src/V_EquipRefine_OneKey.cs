/*
 * Inspector references for the one-key refine dialog: current and target level labels, ±1 and ±5
 * step buttons, stone cost labels and confirm.
 */
using UnityEngine;

public class V_EquipRefine_OneKey : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public Transform CommonIconTrsf;
    public UILabel CurRefineLv;
    public UILabel NextRefineLv;
    public MVCEventTrigger PropDecBtn;
    public MVCEventTrigger PropDecFiveBtn;
    public MVCEventTrigger PropAddBtn;
    public MVCEventTrigger PropAddFiveBtn;
    public UILabel SelectRefineLv;
    public UILabel[] CostRefineStones;
    public MVCEventTrigger ConfirmBtn;
}
