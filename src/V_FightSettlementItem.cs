/*
 * Holds one settlement row's references; M_FightSettlementItem writes its labels, sets the
 * ExpProgress width and clones RewardMC into Grid.
 */
using UnityEngine;

public class V_FightSettlementItem : MonoBehaviour
{
	public UILabel Counts;
	public UILabel Coin;
	public UILabel HeroSoul;
	public UILabel Exp;
	public UILabel Level;
	
	public UISprite ExpProgress;
	
	public GameObject LevelUpObj;
	
	public UISprite Bg;
	
	public GameObject RewardItemObj;
	public UIGrid Grid;
	public Transform RewardMC;  
}
