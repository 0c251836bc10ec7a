/*
 * Holds the editor-assigned widgets of one soul list row; it has no behaviour of its own.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class V_GeneralsSoulItem : MonoBehaviour {
    public UILabel Lv;
    public UILabel Name;
    public UILabel ProgressNum;
    public UISprite QuanlityIcon;
    public UISprite Icon;
    public UISprite Nation;
    public GameObject[] Stars;
    public GameObject UnableSignObj;
    public MVCEventTrigger IconBtn;
    public MVCEventTrigger MixupBtn;
    public GameObject MixupBtnObj;
}
