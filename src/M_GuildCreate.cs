using UnityEngine;

/// <summary>
/// Guild list and creation. Tag 0: opened from the guild hall ("other guilds"); tag 1: the player
/// has no guild. Listing, searching and creating guilds need requests whose codes the game never
/// names, so they are not sent.
/// </summary>
public class M_GuildCreate : ModelBase
{
	public V_GuildCreate Viewer;
	public C_GuildCreate Controler;
	private int tag = 1;

	public void init()
	{
		Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_back_click", new EventData(this)));
		Viewer.CreateBtn.onClick.Add(new EventDelegate(this, "on_create_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.CreateObj.SetActive(false);
	}

	public void setTag(int _tag)
	{
		tag = _tag;
		if(tag == 0)
		{
			(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(5);
		}
	}

	public void on_back_click()
	{
		if(tag == 0)
		{
			_root.MVCManagerInc.add_control("C_GuildMain", null);
			_root.MVCManagerInc.del_control("C_GuildCreate");
		}
		else
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		}
	}

	public void on_create_click()
	{
		Viewer.CreateObj.SetActive(true);
	}

	public void on_close_click()
	{
		Viewer.CreateObj.SetActive(false);
	}

	public void Destroy()
	{
	}
}
