/*
 * Defeat view references: left and right name labels, plus buttons for stronger, train, equip,
 * artifact, report, replay and confirm.
 */
using UnityEngine;

public class V_GuildCopyLose : MonoBehaviour
{
    public UILabel LeftName;
    public UILabel RightName;
    public MVCEventTrigger StrongerBtn;
    public MVCEventTrigger TrainBtn;
    public MVCEventTrigger EquipBtn;
    public MVCEventTrigger ArtifactBtn;
    public MVCEventTrigger CheckReportBtn;
    public MVCEventTrigger ReplayBtn;
    public MVCEventTrigger ConfirmBtn;
}
