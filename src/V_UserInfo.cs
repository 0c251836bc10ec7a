/*
 * Holds the detailed user panel's references; M_UserInfo fills the resource, currency and
 * countdown labels, drives ExpProgress, binds the close, confirm and rename buttons and reads the
 * typed name from ChangeName.
 */
using UnityEngine;

public class V_UserInfo : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger ConfirmBtn;
    
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel VipLevel;
    public UILabel UserId;
    public UILabel Coin;
    public UILabel Gold;
    public UILabel HeroSoul;
    public UILabel JadeSoul;
    public UILabel Power;
    public UILabel Exp;
    public UILabel Reputation;
    public UILabel Fightgeste;
    public UILabel Prestige;
    public UILabel Devote;
    public UILabel Physical;
    public UILabel Endurance;

    public UIProgressBar ExpProgress;

    public UILabel PhysicalNextTime;
    public UILabel PhysicalFullTime;

    public UILabel EnduranceNextTime;
    public UILabel EnduranceFullTime;

    public UILabel FightToken;
    public UILabel FightTokenNextTime;
    public UILabel FightTokenFullTime;

    /// <summary>
    /// The rename box, shown or hidden by the open and close buttons and hidden again after a
    /// successful rename.
    /// </summary>
    public GameObject ChangeNameObj;
    public MVCEventTrigger OpenChangeNameBtn;
    public MVCEventTrigger CloseChangeNameBtn;
    public MVCEventTrigger ChangeNameBtn;
    public UIInput ChangeName;
}
