/*
 * Holds one elite copy entry's widgets: name, background and its button, condition, grey effect,
 * pass mark, icon, star sprites, and a hoard slot with its icon, backgrounds, trigger and count.
 * It also holds three atlases.
 */
using UnityEngine;

public class V_EliteCopy : MonoBehaviour 
{
    public UILabel Name;
    public UISprite Bg;
    public UIButton BgButton;
    public MVCEventTrigger BgBtn;
    public UILabel OpenCondition;
    public GrayColor Gray;
    public GameObject PassObj;
    public UITexture Icon;
    public UISprite[] Stars;
    public GameObject SuitEffectObj;
    public GameObject HoardObj;
    public UISprite HoardIcon;
    public UISprite HoardIconBg1;
    public UISprite HoardIconBg2;
    public MVCEventTrigger HoardIconBtn;
    public UILabel HoardNum;
    public UIAtlas EquipAtlas;
    public UIAtlas ItemAtlas;
    public UIAtlas HeroAtlas;
}
