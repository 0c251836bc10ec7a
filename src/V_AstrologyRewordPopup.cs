/*
 * Inspector references for the star reward popup: its buttons, the grid and scroll view with the
 * cell template, the refresh labels and the tip panel template.
 */
using UnityEngine;

public class V_AstrologyRewordPopup : MonoBehaviour 
{
	public MVCEventTrigger 	CloseBtn;
	public UIScrollView 	ScrollView;
	public UIGrid 			Grid;
	public Transform 		RewardPopupItemTrsf;

	public GameObject		RefreshBtnObj;
	public MVCEventTrigger 	RefreshBtn;
	public UILabel			RefreshGold;
	public UILabel			RefreshRemain;

	public GameObject		RewardUpBtnObj;
	public MVCEventTrigger 	RewardUpBtn;

	public MVCEventTrigger 	OneKeyGetBtn;

	public UILabel			CurrentStarCount;

	public GameObject		NoRewardPanel;

	public Transform TipPanelTrsf;
}
