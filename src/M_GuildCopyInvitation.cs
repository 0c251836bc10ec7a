using UnityEngine;

/// <summary>
/// Captain's invitation panel. Its list, invites and hires need requests whose codes the game
/// never names, so only closing is wired.
/// </summary>
public class M_GuildCopyInvitation : ModelBase
{
	public V_GuildCopyInvitation Viewer;
	public C_GuildCopyInvitation Controler;

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
	}

	public void on_close_click()
	{
		Viewer.gameObject.SetActive(false);
	}

	public void Destroy()
	{
	}
}
