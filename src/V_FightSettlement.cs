/*
 * Holds the settlement panel's references; M_FightSettlement clones FightSettlementItem into Table
 * and tweens it using AnimaStartPlayTime and AnimaIntervalTime.
 */
using UnityEngine;

public class V_FightSettlement : MonoBehaviour 
{
	public MVCEventTrigger ConfirmBtn;
	
	public UILabel PointName;
	
	public UIScrollView ScrollView;
	public UITable Table;
	
	public Transform FightSettlementItem;
	
	public TweenPosition TablePosAnima;
	
	public GameObject BgClick;
	public GameObject FightObj;
	
	public float AnimaStartPlayTime = 1;
	public float AnimaIntervalTime = 1.5f;

}
