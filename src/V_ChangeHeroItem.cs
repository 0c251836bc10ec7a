/*
 * Widget references for one hero row in the change list: buttons, icon, stars, levels, nation and
 * quality.
 */
using UnityEngine;

public class V_ChangeHeroItem : MonoBehaviour {
	public MVCEventTrigger UpBtn;
	public MVCEventTrigger IconBtn;
	public UIButton IconButton;

	public UISprite HeroIcon;
	public UILabel Name;
	public GameObject[] Stars;
	public UILabel StrengthLv;
	public UILabel ForwardLv;

	public UISprite Nation;
	public UILabel Quality;
	public UISprite HeroIconBg;
}
