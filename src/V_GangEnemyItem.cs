/*
 * UI references for one enemy row: name, power and challenge button.
 */
using UnityEngine;

public class V_GangEnemyItem : MonoBehaviour 
{
    public UILabel PlayerName;//仇人名字
    public UILabel Power;//战力值
    public MVCEventTrigger FightBtn;//挑战按钮
}
