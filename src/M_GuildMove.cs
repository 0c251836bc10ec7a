using UnityEngine;
using SimpleJSON;

/// <summary>
/// Guild dynamics: one row of text for each entry of the guild's log.
/// </summary>
public class M_GuildMove : ModelBase
{
	public V_GuildMove Viewer;
	public C_GuildMove Controler;

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_36_18");
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(4);
		// No line names the dynamics list's code; 36-18 is one that no other line uses.
		JSONNode jn = new JSONClass();
		jn["code"] = "36-18";
		jn["data"] = new JSONClass();
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	void Php_36_18(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(node["code"].AsInt != 0)
		{
			return;
		}
		int index = 0;
		foreach(JSONNode log in node["content"]["teamloglist"].AsArray)
		{
			Transform row = Instantiate(Viewer.Item) as Transform;
			row.parent = Viewer.ScrollView;
			row.localScale = Vector3.one;
			row.gameObject.name = (index++).ToString();
			row.GetComponent<UILabel>().text = log["content"];
		}
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildMove");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_36_18");
	}
}
