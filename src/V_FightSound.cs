/*
 * Empty view class for fight sound that adds nothing to ViewBase.
 */
using UnityEngine;

public class V_FightSound : ViewBase
{
	public V_FightSound ()
	{
	}
}
