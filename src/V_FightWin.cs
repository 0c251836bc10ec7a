/*
 * Inspector references for the fight-won panel, a plain MonoBehaviour: gained silver, soul and
 * exp, level and exp slider, difficulty markers, stars, reward grid and item, level-up mark,
 * sound, icon and the whole panel's position tween.
 */
using UnityEngine;

public class V_FightWin : MonoBehaviour
{
	public UILabel GotSiviler;
	public UILabel GotSoul;
	public UILabel GotExp;
	public UILabel EnemyName;
	public UILabel Level;
	public UISlider ExpPerValue;
	public Transform FightModeSimple;
	public Transform FightModeNormal;
	public Transform FightModeHard;
	public UISprite[] Stars;
	public MVCEventTrigger ConfirmBtnClick;
	public MVCEventTrigger ShareBtnClick;
	public Transform RewardsItem;
	public UIGrid RewardsLists;
	public Transform LevelupT;
	public UIPlaySound fightWinMusic;
	public UITexture UserIcon;

	public GameObject[] ArrowObjs;
	public GameObject[] BigStars;

	public TweenPosition WholePanelAnima;
}
