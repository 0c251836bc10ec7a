using UnityEngine;

public class M_GuildCopyInvitationItem : ModelBase
{
	public V_GuildCopyInvitationItem Viewer;
	public C_GuildCopyInvitationItem Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
