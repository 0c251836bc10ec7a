/*
 * Row model with nothing to wire; M_GuildCopyFightSort numbers the rows.
 */
using UnityEngine;

public class M_GuildCopyFightSortItem : ModelBase
{
	public V_GuildCopyFightSortItem Viewer;
	public C_GuildCopyFightSortItem Controler;

	public void init()
	{
	}
}
