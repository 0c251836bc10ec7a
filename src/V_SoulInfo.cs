/*
 * Soul detail popup widget references, set in the Inspector. The class has no methods.
 */
using UnityEngine;

public class V_SoulInfo : MonoBehaviour
{
	public UISprite BgRect;
	public Transform BottomT1;
	public Transform BottomT2;
	public MVCEventTrigger CloseBtn;
	public Transform CloseT1;
	public Transform CloseT2;
	public MVCEventTrigger CloseViewBtn;
	public MVCEventTrigger CloseViewBtn2;
	public MVCEventTrigger EquipedSoulChange;
	public MVCEventTrigger EquipedSoulUpgrade;
	public UISprite SoulBg;
	public UILabel SoulLevel;
	public UILabel SoulName;
	public UISprite SoulPic;
	public UILabel SoulType;
	public UILabel SoulTypeName;
	/// <summary>
	/// Stars has whatever length the Inspector gives it, and nothing here caps or checks that
	/// length.
	/// </summary>
	public UISprite[] Stars;
	public MVCEventTrigger UpgradeBtn;
	public Transform UpgradeT;
}
