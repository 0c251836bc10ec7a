/*
 * Scene references used by M_LimitYouHui: purse labels, tabs and their panels, progress bar,
 * discount items, sale panel and its buttons, buyer-count digits, and the reward scroll grid with
 * its item template.
 */
using UnityEngine;

public class V_LimitYouHui : MonoBehaviour {
    public UILabel FightValue;

    public UILabel CopperValue;

    public UILabel GoldValue;

    public MVCEventTrigger[] TabBtns;

    public MVCEventTrigger ExplainBtn;

    public MVCEventTrigger CloseBtn;

    public UISprite ProgressPic;

    public UILabel ProgressTxt;

    public UILabel LimitProgressTxt;

    public GameObject ExplainPanel;

    public MVCEventTrigger[] ExplainCloseBtn;

    public MVCEventTrigger RechargePriBtn;

    public GameObject[] MiddlePanels;

    public ButtonBgChge TabButton;

    public LimitYouHuiItem[] LimitHeroItems;

    public UILabel RechargePrivilege;

    public UILabel ReturnGold;

    public MVCEventTrigger GoToRechargeBtn;

    /// <summary>
    /// Index 0 is shown when a recharge sale exists and index 1 when it does not.
    /// </summary>
    public GameObject[] RechargeState;

    public MVCEventTrigger WantBuyBtn;

    public MVCEventTrigger GetRewardBtn;

    /// <summary>
    /// Holds one label per digit. The buyer count is zero-padded to this array's length.
    /// </summary>
    public UILabel[] HasBuyPersonCount;

    public MVCEventTrigger BuyTooBtn;

    public GameObject BuyTooBtnObj;

    public UIScrollView ScrollView;

    public UIGrid Grid;

    public Transform ItemTrsf;

    public GameObject WelfareRedDot;

    public Transform SignInRewardPanelTrsf;

    public V_LimitYouHui() {
    }
}
