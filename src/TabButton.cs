/*
 * Holds references to a tab's button, background sprite, label and event trigger.
 */
using UnityEngine;

public class TabButton : MonoBehaviour {

	public UIButton button;
	public UISprite bgSprite;
	public UILabel text;
	public MVCEventTrigger eventTrigger;
}
