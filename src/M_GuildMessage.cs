using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Guild message board: the messages (one GuildMessageItem each) and posting a new one.
/// </summary>
public class M_GuildMessage : ModelBase
{
	public V_GuildMessage Viewer;
	public C_GuildMessage Controler;
	private List<GuildMessageItem> itemList = new List<GuildMessageItem>();

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_36_16");
		EventCenter.instance().asyn_add(this, "Php_36_17");
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.MessageBtn.onClick.Add(new EventDelegate(this, "on_message_click", new EventData(this)));
		sendCode("36-16", new JSONClass());
	}

	/// <summary>
	/// No line names the posting code; 36-17 is one that no other line uses.
	/// </summary>
	public void on_message_click()
	{
		JSONNode data = new JSONClass();
		data["content"] = Viewer.Input.value;
		sendCode("36-17", data);
	}

	/// <summary>
	/// No line names the message list's code; 36-16 is one that no other line uses.
	/// </summary>
	void Php_36_16(EventData e)
	{
		showList(e.Data as JSONNode);
	}

	void Php_36_17(EventData e)
	{
		if(showList(e.Data as JSONNode))
		{
			Viewer.Input.value = string.Empty;
		}
	}

	bool showList(JSONNode node)
	{
		if(node["code"].AsInt != 0)
		{
			return false;
		}
		foreach(GuildMessageItem old in itemList)
		{
			old.Destroy();
		}
		itemList.Clear();
		foreach(JSONNode message in node["content"]["teammessagelist"].AsArray)
		{
			Transform row = Instantiate(Viewer.ItemObj) as Transform;
			row.parent = Viewer.Grid.transform;
			row.localScale = Vector3.one;
			row.gameObject.name = itemList.Count.ToString();
			GuildMessageItem item = row.GetComponent<GuildMessageItem>();
			item.initData(message);
			itemList.Add(item);
		}
		Viewer.Grid.Reposition();
		return true;
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.del_control("C_GuildMessage");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_36_16");
		EventCenter.instance().remove(this, "Php_36_17");
	}
}
