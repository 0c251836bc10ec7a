/*
 * View that holds only the revive button's event trigger.
 */
using UnityEngine;

public class V_Revive : ViewBase
{
	public MVCEventTrigger ReviveBt;
}
