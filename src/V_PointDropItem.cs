/*
 * Scene references for one copy entry; Gray dims the entry when its copy is locked.
 */
using UnityEngine;

public class V_PointDropItem : MonoBehaviour
{
    public MVCEventTrigger BgClick;
    public UILabel Name;
    public Transform NameBg;
    public UILabel PointName;
    public UITexture Bg;
    public UITexture Icon;
    public UILabel OpenTips;
    public GameObject EnterTips;
    //是否不开启
    public GrayColor Gray;
}
