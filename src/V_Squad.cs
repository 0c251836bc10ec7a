/*
 * Widget references for the squad screen: hero stats, equipment and soul slots, role icon
 * scroller, bond panels, and power and currency labels. It has no logic.
 */
using UnityEngine;

public class V_Squad : MonoBehaviour 
{
	public MVCEventTrigger DoubtfulBtn;
	public MVCEventTrigger ZenSoulBtn;
	public MVCEventTrigger HeroInfoBtn;
	public MVCEventTrigger OneKeyEquipBtn;
	public MVCEventTrigger FashionDressBtn;
    public MVCEventTrigger EvolutBtn;
    public MVCEventTrigger TestBtn;

	public UILabel[] BasePropertys;
	public UILabel HeroName;
	public UILabel HeroLevel;
	public UILabel HeroStrengthenLv;
    public UILabel QualityValue;
	public UILabel HeroIntro;

    public Transform IconGroup;
    public Transform IconCopyObj;
	public GameObject[] stars;

	public EquipInfo[] Equips;
	/// <summary>
	/// Each SoulInfo checks its own Index against the level table in getRequireLevel, so the slots
	/// must be numbered 0 to 7 to unlock correctly.
	/// </summary>
	public SoulInfo[] Souls;
	public Transform TipsPanel;
	public UITexture[] RoleIcons;
	public UIScrollView RoleIconScroll;
	public UIGrid Grid;
  
    public Transform PropertyPanel;

	public Transform MainPanel;

    public Transform FetterPanel;

	public UICenterOnChild CenterChild;

	public UIGrid StarGrid;
	public UISprite[] SeniorHeroBg;
	public UISprite[] LowHeroBg;
    public UISprite HeroBg;

    public GameObject[] EquipReds;
    public GameObject Title;

    public UIScrollView JiBanScrollView;
    public JibanIconItem[] JibanIconsL;
    public JibanIconItem[] JibanIconsR;
    public UITable JibanTextTable;
    public Transform JibanTextItem;
    public Transform JibanNameItem;
    public Transform SquadJibanBg;

    public Transform FlyTempNoticeTrsf;     // 界面飘红星暂用
    public Transform FlyParent;

    public UILabel OtherUserName;       // 他人英雄 玩家名称

    public Transform EquipT;
    public Transform FightSoulT;
    public UILabel SoulOrEquip;
    public UISprite SoulOrEquipPic;     //资源替换

    // 功能按钮 战力 金币变量
    public UILabel Power;
    public UILabel Coin;
    public UILabel Gold;

}
