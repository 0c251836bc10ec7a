/*
 * Holds scene references for a guild panel: close, action and reward-preview buttons,
 * contribution, currency, level, experience and count labels, gold cost widgets and popup objects.
 */
using SimpleJSON;
using UnityEngine;

public class V_GuildVisitsGuangong : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger CanbBaiBtn;
    public MVCEventTrigger RewardsPrevBtn;
    public MVCEventTrigger RewardsPrevCloseBtn;
    public UILabel PersonalContribute;
    public UILabel Coin;
    public UILabel Gold;
    public MVCEventTrigger[] Btns;
    public UILabel Lv;
    public UILabel Exp;
    public UILabel NextLevelNeed;
    public UILabel LeftNum;
    public GameObject GoldIconObj;
    public UILabel GoldCost;
    public UILabel GoldCanbaiNum;
    public UILabel CanbaiBtnLabel;
    public GameObject CanbaiOver;
    public Transform CanbaiPop;
    public Transform GetRewardPop;
    public GameObject RewardPop;
    public void Start()
    {
        // Transform.Find follows the slash path through nested children; i from 0 to 20 covers 21
        // child names.
        for (int i=0;i<21;i++)
        {
            Transform TS_Transform = this.transform.Find("reward/Scroll View/Grid/" + i);

        }
    }
}
