/*
 * One invite row: an accept button, player name, guild, fight and level labels, a player icon and
 * a node title label.
 */
using UnityEngine;

public class V_GuildCopyInviteMainItem : MonoBehaviour
{
    public MVCEventTrigger AcceptBtn;

    public UILabel PlayerName;
    public UILabel GuildName;
    public UILabel PlayerFight;
    public UILabel PlayerLevel;
    public UISprite PlayerIcon;

    public UILabel NodeTitle;
}
