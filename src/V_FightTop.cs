/*
 * Empty view class for the fight top bar that adds nothing to ViewBase.
 */
using UnityEngine;

public class V_FightTop : ViewBase
{
	public V_FightTop ()
	{
	}
}
