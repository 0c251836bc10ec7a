/*
 * Holds the widget references of the treasure-search screen that M_SearchTreasure fills and wires:
 * gold and date labels, the one-search and five-search buttons, prefab templates for item blocks
 * and reward entries, and the reward and preview panels with their buttons and scroll views.
 */
using UnityEngine;

public class V_SearchTreasure : ViewBase {

    public UILabel GoldCount;
    public UILabel ActivityDay;
    public UILabel CoolTime;
    public UILabel FreeSearchText;
    
    public Transform RewardMC;
    
    public MVCEventTrigger GoldOneBtn;
	public MVCEventTrigger GoldFiveBtn;
    
    public GameObject Gold20;
 	public UILabel RemainSearchTimes;
    public Transform RemainSearch;


    public Transform Item;

	public UITable Table;

	public UIScrollView ScrollView;

    
    public Transform RewardItem;
    public GameObject RewardPanel;
	public UIScrollView RewardScrollView;
    public UIGrid RewardGrid;
    public MVCEventTrigger RewardConfirmBtn;
    
    public GameObject PreviewPanel;
    public MVCEventTrigger PreviewOpenBtn;
    public MVCEventTrigger PreviewCloseBtn;

}
