/*
 * Scene references for the battle screen, set in the inspector: formation slot arrays for each
 * side, layer and content roots, the back and speed-up buttons, and the power labels at top and
 * bottom.
 */
using UnityEngine;

public class V_Battle : ViewBase
{	
	public Transform[] LocationEnemy;
	public Transform[] LocationOwn;
	public Transform[] LocationEnemyFight;
	public Transform[] LocationOwnFight;
	public Transform[] LocationCenter;
	public Transform[] Layer;
	public Transform ContentMc;
	public Transform EnemyContentMc;
	public Transform TopPoint;
	public Transform BackGround;
	public Transform LocationUp;
	public MVCEventTrigger BackwardBt;
	public MVCEventTrigger SpeedUpBt;
	public UISprite SpeedUpPic;
	public UILabel TopPower;
	public Transform TopPowerFirst;
	public Transform TopPowerMc;
	public UILabel BottomPower;
	public Transform BottomPowerFirst;
	public Transform BottomPowerMc;
}
