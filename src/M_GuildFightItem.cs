/*
 * Holds only view and controller links; Destroy does nothing.
 */
using UnityEngine;

public class M_GuildFightItem : ModelBase
{
	public V_GuildFightItem Viewer;
	public C_GuildFightItem Controler;

	public void Destroy()
	{
	}
}
