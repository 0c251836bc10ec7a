using UnityEngine;

/// <summary>
/// Guild message board. Loading and posting messages need requests whose codes the game never
/// names, so they are not sent.
/// </summary>
public class M_GuildMessage : ModelBase
{
	public V_GuildMessage Viewer;
	public C_GuildMessage Controler;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.del_control("C_GuildMessage");
	}

	public void Destroy()
	{
	}
}
