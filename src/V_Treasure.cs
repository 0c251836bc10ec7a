/*
 * Holds the NGUI references for the treasure screen: purse labels, the back, avoid-war and combine
 * buttons, tab buttons with their labels and sprites, icon and content scroll grids, templates,
 * and the mask and badge red dots.
 */
using UnityEngine;

public class V_Treasure : MonoBehaviour
{
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger AvoidWarBtn;
	public MVCEventTrigger CombineBtn;
	public UILabel FreeTime;
	public UILabel PropNum;
	public MVCEventTrigger[] TabBtns;
	public UILabel[] TabLabels;
	public UISprite[] TabSprites;

	public UIScrollView IconScroll;
	public UIScrollView ContentScroll;
	public UIGrid IconGrid;
	public UIGrid ContentGrid;
	public Transform SelectEffect;

	public UICenterOnChild CenterOnChild;
 	public Transform PieceInfoParentMc;

	public GameObject EffectObj;
	public Transform IconMC;
	public Transform TreasureMC;
	public Transform PieceInfoMC;

	public Transform AvoidWarMC;

	public GameObject MaskRedDot;
	public GameObject BadgeRedDot;
}
