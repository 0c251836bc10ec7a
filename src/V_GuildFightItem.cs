/*
 * Left and right fighter names and icons, win and lose marker Transforms for each side, a round
 * number label, and a fight info Transform with its button.
 */
using UnityEngine;

/// <summary>
/// 就是比赛结果列表,一排内容
/// </summary>
public class V_GuildFightItem : MonoBehaviour
{
    public UILabel LeftName;
    public UILabel RightName;
    public Transform WinLeftMc;
    public Transform LoseLeftMc;
    public Transform WinRightMc;
    public Transform LoseRightMc;
    public UISprite LeftIconMc;
    public UISprite RightIconMc;
    public UILabel RoundNum;
    public Transform FightInfoMc;
    public MVCEventTrigger FightInfoBtn;
}
