using UnityEngine;

/// <summary>
/// Guild dynamics list; its request code is never named in the game, so only closing is wired.
/// </summary>
public class M_GuildMove : ModelBase
{
	public V_GuildMove Viewer;
	public C_GuildMove Controler;

	public void init()
	{
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(4);
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildMove");
	}

	public void Destroy()
	{
	}
}
