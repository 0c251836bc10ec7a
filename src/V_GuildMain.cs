/*
 * Holds widget references for the main guild screen: announcement, message, other-guilds, fight,
 * module and upgrade buttons; labels for guild name, level, members, experience and contributions;
 * an upgrade popup; manager, members, chat and dynamic buttons with red-point objects; currency
 * labels; and an experience bar sprite.
 */
using UnityEngine;
// auto generator
public class V_GuildMain : MonoBehaviour
{
    public MVCEventTrigger AnnouncementBtn;
    public MVCEventTrigger MessageBtn;
    public MVCEventTrigger OtherGuildsBtn;
    public MVCEventTrigger GangFightBtn;
    public MVCEventTrigger[] ModuleBtns;
    public MVCEventTrigger UpgradeBtn;

    public UILabel Levels;
    public UILabel Announcement;
    public UILabel GuildName;
    public UILabel GuildLevel;
    public UILabel NextContribution;
    public UILabel PersonalContribution;
    public UILabel GuildNum;
    public UILabel GuildExp;
    public Transform UpgradePop;
    public UILabel ArmyFightTips;
    public MVCEventTrigger CloseBtn;

    public MVCEventTrigger ManagerBtn;
    public MVCEventTrigger MembersBtn;
    public MVCEventTrigger ChatBtn;
    public MVCEventTrigger DynamicBtn;

    public GameObject MembersRedPoint;
    public GameObject ChatRedPoint;
    public GameObject DynamicRedPoint;

    public UILabel FightValue;
    public UILabel CopperValue;
    public UILabel GoldValue;

    public UISprite ExpPipePic;
}
