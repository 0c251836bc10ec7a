/*
 * Holds the first-recharge panel's scene references, which M_FirstRecharge reads. HeroIconTrsfs,
 * HeroIconBtns and SelectFocusObjs line up by hero slot, while HeroTextures and HeroForwardLvs
 * line up by evolution row.
 */
using UnityEngine;

public class V_FirstRecharge : ViewBase
{
    public Transform Item;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public MVCEventTrigger RechargerBtn;
    public MVCEventTrigger RecieveBtn;
    
    public Transform RewardWindow;
    public GrayColor Gray;
    public UIRichLabel RecieveLabel;
    
    public UITexture[] HeroTextures;
    public UIRichLabel[] HeroForwardLvs;
    public Transform[] HeroIconTrsfs;
    public MVCEventTrigger[] HeroIconBtns;
    public GameObject[] SelectFocusObjs;
    public UIGrid HeroGrid;
    public UIScrollView HeroScrollView;
}
