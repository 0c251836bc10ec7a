/*
 * Widget references of one chat message row, filled in the Inspector. It has no logic.
 */
using UnityEngine;

public class V_ChatItem : MonoBehaviour
{
	public UILabel Content;
	public UISprite ContentBg;
	public MVCEventTrigger ContentBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public MVCEventTrigger IconBtn;
	public UILabel Name;
	public UILabel Vip;
}
