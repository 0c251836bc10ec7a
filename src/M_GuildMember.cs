using UnityEngine;

/// <summary>
/// Members (tab 1) and applications (tab 2). The lists, audit answers and one-key reject need
/// requests whose codes the game never names, so they are not sent.
/// </summary>
public class M_GuildMember : ModelBase
{
	public V_GuildMember Viewer;
	public C_GuildMember Controler;

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.MembersBtn.onClick.Add(new EventDelegate(this, "on_tab_click", new EventData(this, "1")));
		Viewer.AuditBtn.onClick.Add(new EventDelegate(this, "on_tab_click", new EventData(this, "2")));
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(3);
		setTab(1);
	}

	public void setTab(int tab)
	{
		Viewer.MemberPanel.SetActive(tab == 1);
		Viewer.AuditPanel.SetActive(tab == 2);
		if(tab == 2)
		{
			Viewer.AuditRedPoint.SetActive(false);
		}
	}

	public void on_tab_click(EventData e)
	{
		setTab(int.Parse(e.Name));
	}

	public void OnAuditClick(string action, int userid)
	{
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildMember");
	}

	public void Destroy()
	{
	}
}
