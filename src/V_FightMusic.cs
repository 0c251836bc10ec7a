/*
 * Empty view class for fight music that adds nothing to ViewBase.
 */
using UnityEngine;

public class V_FightMusic : ViewBase
{
	public V_FightMusic ()
	{
	}
}
