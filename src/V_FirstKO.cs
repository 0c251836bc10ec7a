/*
 * Holds the first knock-out panel's renown and gold labels, hero icon and confirm trigger.
 */
using UnityEngine;

public class V_FirstKO : MonoBehaviour
{
    public UILabel RenownValue;
    public UILabel GoldValue;
    public UITexture HeroIcon;
    public MVCEventTrigger ConfirmBtn;
    public Transform SignInRewardPanelTrsf;
}
