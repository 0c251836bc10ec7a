/*
 * Holds the widget references of a screen with two panels and runs no logic of its own.
 * AirShipListPanelObj holds a list whose Grid, inside ScrollView, takes rows cloned from
 * MineralInformationItemTrsf. AirShipInfoPanelObj shows one ship's yield, profit, flight times,
 * owner and defenders, with its action buttons. Public fields are set in the inspector, since
 * Unity serializes them.
 */
using UnityEngine;

public class V_MineralInformation : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger NormalLineBtn;
	public UILabel NormalLineBtnName;
	public MVCEventTrigger DiamondLineBtn;
	public UILabel TakeOffCost;
	
	public ButtonBgChge OptionBtnParent;

	//飞船列表面板
	public GameObject AirShipListPanelObj;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	/// <summary>
	/// Template for the MineralInformationItem rows placed in Grid.
	/// </summary>
	public Transform MineralInformationItemTrsf;
	public GameObject GoldFlyDesc;

	//飞船信息
	public GameObject AirShipInfoPanelObj;
	public UILabel AirShipName;
	public UILabel YieldValue;
	public UILabel ProfitValue;
	public UILabel ProfitTime;
	public UILabel FlyTime;
	public UILabel FlyExtendTime;
	public UILabel OwnerLevel;
	public UILabel OwnerName;
	public UILabel DefinerCount;
	/// <summary>
	/// One label per defender slot.
	/// </summary>
	public UILabel[] DefinerNames;
	public MVCEventTrigger DefineBtn;
	public MVCEventTrigger ExtendTimeBtn;
	public UILabel ExtendCostGold;
	public MVCEventTrigger GiveUpShip;
	public MVCEventTrigger GiveUpDefine;
	
	public MVCEventTrigger RabBtn;
	public MVCEventTrigger OtherRabBtn;
	public UILabel ConsumeTiLi;
	public Transform TipPanelTrsf;
}
