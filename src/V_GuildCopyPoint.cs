/*
 * Holds widget references for a guild copy point screen: nine action buttons, a coin label, a
 * grid, Transforms named PointItem, InvitationItem and HireItem, and labels, a boss icon, panels
 * and tip objects for team count, gains and copy name.
 */
using UnityEngine;

public class V_GuildCopyPoint : MonoBehaviour {
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger CreateTeamBtn;
    public MVCEventTrigger ChatBtn;
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger InvitationBtn;
    public MVCEventTrigger OrderBtn;
    public MVCEventTrigger AutoSelectBtn;
    public MVCEventTrigger ViewDropBtn;
    public MVCEventTrigger HireBtn;

    public UILabel Coin;

    public UIGrid Grid;

    public Transform PointItem;
    public Transform InvitationItem;
    public Transform HireItem;

    /// <summary>
    /// A plain setting rather than a widget; it stays false unless something changes it.
    /// </summary>
    public bool IsCaptain = false;

    public GameObject AutoSelected;

    public UILabel TeamNum;

    public UILabel GainCoins;

    public UILabel CopyName;

    public Transform RewardWindow;

    public UITexture BossIcon;

    public Transform TipsPanel;

    public UILabel ReturnBtnLabel;

    public Transform FightSortPanel;

    public GameObject NoTeamTips;
}
