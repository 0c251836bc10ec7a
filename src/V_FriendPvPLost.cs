using UnityEngine;

/// <summary>
/// Widget references for the friend duel loss screen.
/// </summary>
public class V_FriendPvPLost : MonoBehaviour
{
	public MVCEventTrigger ConfirmBtn;
}
