/*
 * Holds the elite point popup's widgets: copy name and background, icon, stars, first win and win
 * reward labels, difficulty rewards and focus markers, and the fight trigger.
 */
using UnityEngine;

public class V_ElitePoint : MonoBehaviour 
{
    public MVCEventTrigger CloseBtn;
    public UILabel CopyName;
    public UISprite CopyBg;
    public UITexture Icon;
    public UISprite[] Stars;
    public UILabel Renown_FirstWin;
    public UILabel Gold_FirstWin;
    public UILabel Copper_Win;
    public GameObject FirstKOObj;
    public UILabel[] DiffRewardTxts;
    public GameObject[] DiffFocus;
    public MVCEventTrigger FightBtn;
}
