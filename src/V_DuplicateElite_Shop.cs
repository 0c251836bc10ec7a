/*
 * Holds the elite shop screen's widgets: currency and fight value labels, the return and top tab
 * triggers, the reward and shop grids, the item templates, the panel parent and a star total
 * label.
 */
using UnityEngine;

public class V_DuplicateElite_Shop : MonoBehaviour
{
    public UILabel FightValue;
    public UILabel Copper;
    public UILabel Gold;
    public UILabel Renown;
    public UILabel JingHua;
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger[] TopBtns;
    public GameObject ZhuangBeiJingHua;
    public Transform RenownTransform;
    public UIScrollView ScrollView;
    public UIGrid RewardGrid;
    public UIGrid ShopGrid;
    public Transform DuplicateEliteShopItem;
    public Transform ArenaExchangeTrsf;
    public ButtonBgChge BtnChgeScript;
    public Transform SignRewardPanel;
    public Transform PanelParent;
    public UILabel TotalStars;
}
