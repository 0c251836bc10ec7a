/*
 * Holds only a back button reference and has no logic of its own.
 */
using UnityEngine;

public class V_FriendsMain : MonoBehaviour
{
	public MVCEventTrigger BackBtn;
}
