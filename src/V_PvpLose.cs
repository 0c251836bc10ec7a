/*
 * Inspector references for the PvP-lost panel: gained silver and exp, both players' names,
 * strength and icons, plus its buttons and sound.
 */
using UnityEngine;

public class V_PvpLose : MonoBehaviour
{
	public UILabel GotSilver;
	public UILabel GotExp;
	public UILabel MyName;
	public UILabel MyFightPoint;
	public UILabel EnemyName;
	public UILabel EnemyFightPoint;
	public MVCEventTrigger SummonHeroBtn;
	public MVCEventTrigger EnemyHerosBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger HeroStrength;
	public MVCEventTrigger EquipmentStrength;
	public MVCEventTrigger PetFeed;

	public UIPlaySound PvpLoseMusic;
	public UISprite[] HeadIcons;
	public UISprite[] IconBgs;
}
