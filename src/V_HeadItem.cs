/*
 * References for one head row: level and name labels, an icon button, an icon and its background.
 */
using UnityEngine;

public class V_headItem : MonoBehaviour {
	public UILabel level;
	public UILabel name;
	public MVCEventTrigger iconBtn;
	public UISprite icon;
	public UISprite iconBg;
}
