/*
 * Inspector references for the fight-lost panel, a plain MonoBehaviour: difficulty markers, stars,
 * enemy name, title, sound and its buttons.
 */
using UnityEngine;

public class V_FightLose : MonoBehaviour
{
	public Transform FightModeSimple;
	public Transform FightModeNormal;
	public Transform FightModeHard;
	public MVCEventTrigger HeroStrength;
	public MVCEventTrigger EquipmentStrength;
	public MVCEventTrigger FamousHero;
	public MVCEventTrigger PetFeed;
	public MVCEventTrigger ConfirmBtnClick;
	public UILabel EnemyName;
	public UISprite[] Stars;
	public UIPlaySound fightLoseMusic;
	public UISprite LoseTitle;
}
