/*
 * Shows one guild copy stage row: initData keeps the entry's teamcopy_id and shows its team count,
 * and both buttons pass that id to the open M_GuildCopy model, so initData must run before either
 * click.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One stage of the guild copy, named and pictured from sg_teamcopy: opens its entry panel (43-2)
/// or its drop list.
/// </summary>
public class M_GuildCopyItem : ModelBase
{
	public V_GuildCopyItem Viewer;
	public C_GuildCopyItem Controler;
	private string copyId;

	public void init()
	{
		Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_icon_click", new EventData(this)));
		Viewer.CheckDropBtn.onClick.Add(new EventDelegate(this, "on_drop_click", new EventData(this)));
	}

	public void initData(JSONNode node, int copylevel)
	{
		copyId = node["teamcopy_id"];
		Viewer.TeamNum.text = node["teams"];
		JSONNode copy = _root.getData("sg_teamcopy", copyId);
		// An id missing from sg_teamcopy leaves the row's name and boss icon as the view had them.
		if(copy != null)
		{
			Viewer.Name.text = copy["name"];
			Viewer.BossIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + copy["icon"].Value, "GuildCopy");
		}
	}

	public void on_icon_click()
	{
		(_root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy).OnCopyPointOpen(copyId);
	}

	public void on_drop_click()
	{
		(_root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy).OnCheckDropOpen(copyId);
	}

	public void Destroy()
	{
	}
}
