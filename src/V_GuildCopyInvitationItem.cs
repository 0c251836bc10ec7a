/*
 * One invitation row: invite and hire buttons, player name, guild, fight and level labels, a
 * player icon and a hired marker sprite.
 */
using UnityEngine;

public class V_GuildCopyInvitationItem : MonoBehaviour
{
    public MVCEventTrigger InvitationBtn;
    public MVCEventTrigger HireBtn;

    public UILabel PlayerName;
    public UILabel GuildName;
    public UILabel PlayerFight;
    public UILabel PlayerLevel;
    public UISprite PlayerIcon;
    public UISprite HasHirePic;
}
