/*
 * References for one journal row: description, time and level labels and an icon.
 */
using UnityEngine;

public class V_JournalItem : MonoBehaviour {
	public UILabel des;
	public UILabel time;
	public UISprite icon;
	public UILabel level;
}
