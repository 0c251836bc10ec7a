/*
 * Holds the selection panel's toggles, confirm button and per-hero icon, background and name
 * arrays.
 */
using UnityEngine;

public class V_RedCard_Select : MonoBehaviour {
	public MVCEventTrigger CloseBtn;

	public UIToggle[] SelectedToggles;
	public MVCEventTrigger ConfirmBtn;
	
	public UISprite[] HeroIcons;
	public UISprite[] IconBgs;
	public UILabel[] HeroNames;
}
