using UnityEngine;

public class M_GuildMemberItem : ModelBase
{
	public V_GuildMemberItem Viewer;
	public C_GuildMemberItem Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
