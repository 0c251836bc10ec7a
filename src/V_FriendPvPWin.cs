using UnityEngine;

/// <summary>
/// Widget references for the friend duel win screen.
/// </summary>
public class V_FriendPvPWin : MonoBehaviour
{
	public MVCEventTrigger ConfirmBtn;
}
