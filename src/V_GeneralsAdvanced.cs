/*
 * Holds the editor-assigned widgets of the generals advancement screen: cost and currency labels,
 * per-slot arrays of portraits and stats, item icon slots, the return, advance and select buttons,
 * icon atlases, and the success and transition prefabs. It has no behaviour of its own.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class V_GeneralsAdvanced : MonoBehaviour {
    public UILabel FightValue;
    public UILabel Copper;
    public UILabel Gold;
    /// <summary>
    /// The per-slot arrays take their lengths from the editor; nothing here ties them together.
    /// </summary>
    public UITexture[] Icon;
    public UILabel[] Name;
    public UILabel[] Level;
    public UILabel[] Hp;
    public UILabel[] Attack;
    public UILabel[] Def;
    public UILabel[] MDef;
    public UILabel[] ForwardLevel;
    public UILabel[] QuatityLevel;
    public UILabel CostMoney;
    public UISprite[] Item;
    public UILabel[] ItemNum;
    public GameObject[] Items;
    public MVCEventTrigger[] IconBgBtns;
    public UILabel[] ItemNums;
    public UISprite[] ItemIcons;
    public UISprite[] ItemIconBgs;
    public UISprite[] NationIcons;
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger AdvancedBtn;
    public MVCEventTrigger SelectHeroBtn;
    public UIAtlas ItemIconAtlas;
    public UIAtlas HeroIconAtlas;
    public Transform AdvanceSuccessPanel;
    public Transform zhuangchangMC;
    public GameObject[] RightBody;
    public GameObject ToTop;
    public UISprite[] SeniorHeroBg;
    public UISprite[] LowHeroBg;
}
