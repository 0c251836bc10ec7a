/*
 * Builds one invite row for each entry of the list it is handed, each cloned from InvitationItem
 * under Grid. It keeps the row controls so that Destroy can tear them down. Both buttons only
 * close the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The teams that invited the player (43-20 reply); one row each.
/// </summary>
public class M_GuildCopyInviteMain : ModelBase
{
	public V_GuildCopyInviteMain Viewer;
	public C_GuildCopyInviteMain Controler;
	private List<C_GuildCopyInviteMainItem> itemList = new List<C_GuildCopyInviteMainItem>();

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
	}

	public void initData(JSONArray list)
	{
		// A null list adds no rows and skips the grid layout.
		if(list == null) return;
		foreach(JSONNode node in list)
		{
			Transform row = Instantiate(Viewer.InvitationItem) as Transform;
			row.parent = Viewer.Grid.transform;
			row.localPosition = Vector3.zero;
			row.localScale = Vector3.one;
			C_GuildCopyInviteMainItem item = new C_GuildCopyInviteMainItem();
			// The row's model is built under this model's transform, as M_GuildCopyPoint does with
			// its own rows.
			item.Build(row.gameObject, transform);
			item.Modeler.setInfo(node);
			itemList.Add(item);
		}
		Viewer.Grid.Reposition();
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.del_control("C_GuildCopyInviteMain");
	}

	public void Destroy()
	{
		foreach(C_GuildCopyInviteMainItem item in itemList) item.Destroy();
		itemList.Clear();
	}
}
