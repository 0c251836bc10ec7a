/*
 * One member row: a Junwu button; name and level labels; an icon and background; rank objects;
 * arena ranking, contribution, remaining contribution and play-count labels; and status, job
 * status and power labels.
 */
using UnityEngine;

public class V_GuildMemberItem : MonoBehaviour
{
    public MVCEventTrigger JunwuBtn;
    public UILabel MemberName;
    public GameObject[] Rank;

    public UILabel Level;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel ArenaRanking;
    public UILabel PersonalContribute;

    public UILabel LeftContribute;
    public UILabel LeftPlayTimes;

    public UILabel MemberStatus; 
    public UILabel OnJobStatus;
    public UILabel Power;
}
