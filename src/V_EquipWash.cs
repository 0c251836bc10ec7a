/*
 * Inspector references read by the wash screen model. Three toggles choose the mode, three labels
 * hold the row-aligned name, base and bonus columns, and the first four arrows mark each row's
 * change.
 */
using UnityEngine;

public class V_EquipWash : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	//运算洗练
	public MVCEventTrigger WashBtn;
	public MVCEventTrigger WashBtn5;
	public MVCEventTrigger WashBtn10;
	//替换洗练
	public MVCEventTrigger ReplaceBtn;
	public MVCEventTrigger CancelBtn;
	public UIToggle[] ToggleArr;

	public UILabel WashStoneNum;
	public UILabel RoleName;
	public UILabel RoleLevel;
	public UILabel VipLevel;
	public UILabel Coin;
	public UILabel Gold;

	public UILabel WashDes;
	public UILabel WashDes2;
	public UILabel WashDes3;


	public UILabel Name;
	public UILabel StrengthLv;
	public UISprite Icon;
	public UISprite IconBg;

	public Transform TipsPanel;
	public UISprite[] Arrows;
}
