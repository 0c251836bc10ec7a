/*
 * Holds the editor-assigned labels, icons, state objects and buttons of one generals list row; it
 * has no behaviour of its own.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class V_GeneralsItem : MonoBehaviour {
    public UILabel Lv;
    public UILabel Name;
    public UILabel ForwardLv;
    public UILabel FateLv;
    public UILabel Quanlity;
    public UISprite Profession;
    public UISprite QuanlityIcon;
    public UISprite Icon;
    public GameObject LockObj;
    public GameObject OnStageLabelObj;
    public GameObject StrengthBtnObj;
    public GameObject FashionClothBtnObj;
    public MVCEventTrigger LvUpBtn;
    public MVCEventTrigger FashionClothBtn;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger IconBtn;
}
