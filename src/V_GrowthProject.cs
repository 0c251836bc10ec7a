/*
 * Holds the growth screen's editor-assigned widgets, which M_GrowthProject reads: the tabs, the
 * fund and welfare panels with their grids and scroll views, the buy controls, and the row, tip
 * and reward prefabs.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class V_GrowthProject : ViewBase
{
	public MVCEventTrigger[] OptionBtns;
	public MVCEventTrigger RechargeBtn;
	public Transform Item;
	public GameObject OpenFundPanel;
	public UIGrid FundGrid;
	public UIScrollView FundScrollView;
	public MVCEventTrigger BuyBtn;
	public UILabel BuyCost;
	public UILabel EarnProfit;
	public UILabel CurrentVIP;
	public GameObject HasBuyPic;
	public UILabel VIPLimit;
	public GameObject OpenRedDot;

	public GameObject PersonWelfarePanel;
	/// <summary>
	/// One label per digit; the number of labels sets how many digits setPersonBuyCount shows.
	/// </summary>
	public UILabel[] HasBuyPersonCount;
	public MVCEventTrigger BuyTooBtn;
	public GameObject   BuyTooBtnObj;

	public UIScrollView WelfareScrollView;
	public UIGrid WelfareGrid;
	public GameObject WelfareRedDot;

	public Transform TipPanel;
	public Transform RewardMC;

}
