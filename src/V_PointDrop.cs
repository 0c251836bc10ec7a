/*
 * Scene references for the good detail popup: header labels and icons, the property panel with
 * suit arrays that M_PointDrop indexes by slot, and the drop panel whose grid receives copies of
 * DropItem.
 */
using UnityEngine;

public class V_PointDrop : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger BgBtn;
    
    //头部信息
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Desc;
    public UILabel Stars;

    public GameObject SuitEffect;
    public UILabel SuitTitle;

    //掉落属性面板
    public GameObject PropPanel;
    public MVCEventTrigger DrogBtn;
    public UILabel CurrentProp;
    public UILabel NextProp;
    /// <summary>
    /// The suit arrays are read for slots 0 to 3, so each needs at least four elements.
    /// </summary>
    public UISprite[] SuitIconBgs;
    public UISprite[] SuitIcons;
    public UILabel[] SuitNames;
    public GameObject[] SuitEffects;
    public UILabel[] SuitBouns;
    public GrayColor[] SuitGrays;
    public UIScrollView PropScrollView;
    public GameObject SuitEquipObj;
    public GameObject EquipDescObj;
    public UILabel EquipDesc;
    public GameObject DescObj;

    //掉落面板
    public GameObject DropPanel;
    public MVCEventTrigger PropBtn;
    public UIScrollView DropScrollView;
    public UIGrid DropGrid;
    public Transform DropItem;
}
