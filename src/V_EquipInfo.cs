/*
 * Inspector references for the equipment detail panel: action buttons, icon and property labels, a
 * bond row prefab with its group, and per-piece suit arrays of grays, effects, icons, names,
 * bonuses and buttons; no logic.
 */
using UnityEngine;

public class V_EquipInfo : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger ReplaceBtn;
    public MVCEventTrigger UnloadBtn;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger WashBtn;
    public MVCEventTrigger ConfirmBtn;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel EquipName;
    public UILabel EquipName2;
    public UILabel Quality;
    public UILabel EquipDes;
    public UILabel CurrentProperty;
	public UILabel NextProperty;
    public UILabel RefineProperty;
	public UILabel StrengthLv;
    public Transform TreasurejibanItem;
    public Transform TreasurejibaGroup;
	public UITable Table;
	public UILabel StrengthLv2;
	/*********************以下是套装属性相关********************/
	public UILabel SuitTitle;
	public GrayColor[] SuitGrays;
	public GameObject[] SuitEffect;
	public UISprite[] SuitIcon;
	public UISprite[] SuitIconBg;
	public UILabel[] SuitName;
	public UILabel[] SuitBouns;
	public MVCEventTrigger[] SuitIconBtns;
}
