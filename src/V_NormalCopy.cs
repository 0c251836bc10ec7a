/*
 * Holds the widgets that M_NormalCopy fills in setInfo: the name and locked name, the textures,
 * the star counts, the condition text, the link line, the tags, the effects and the two click
 * triggers.
 */
using UnityEngine;

public class V_NormalCopy : MonoBehaviour
{
    public UILabel Name;
    public UITexture Bg;
    public UITexture Icon;
    public UILabel OpenCondition;
    public GameObject CurrentTag;
    public UILabel CurrentStars;
    public UILabel MaxStars;
    public MVCEventTrigger BgClick;
    public GrayColor Gray;
    public UISprite Link;
    public GameObject NameObj;
    public UILabel UnActiveName;
    public MVCEventTrigger UnActiveBtn;
    public UILabel CopyNum;
    public GameObject RedTip;
    public GameObject EffectObj;
}
