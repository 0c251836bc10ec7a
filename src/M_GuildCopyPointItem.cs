using UnityEngine;

public class M_GuildCopyPointItem : ModelBase
{
	public V_GuildCopyPointItem Viewer;
	public C_GuildCopyPointItem Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
