/*
 * Widget references of one soul entry, filled in the Inspector. It has no logic.
 */
using UnityEngine;

public class V_SoulItem : MonoBehaviour
{
	public UILabel BtnType;
	public UILabel Des;
	public UILabel EquippedOn;
	public MVCEventTrigger IconClick;
	public UILabel Level;
	public UILabel Quality;
	public UISprite SoulBg;
	public UILabel SoulName;
	public UISprite SoulPic;
	public UILabel Star;
	public MVCEventTrigger Upgrade;
}
