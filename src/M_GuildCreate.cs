using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Guild list and creation. Tag 0: opened from the guild hall ("other guilds"); tag 1: the player
/// has no guild. The list, search and "more" share one request; creating pays in gold or coin.
/// </summary>
public class M_GuildCreate : ModelBase
{
	public V_GuildCreate Viewer;
	public C_GuildCreate Controler;
	private int tag = 1;
	private int page = 1;
	private List<C_GuildCreateItem> itemList = new List<C_GuildCreateItem>();

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_36_3");
		EventCenter.instance().asyn_add(this, "Php_36_7");
		Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_back_click", new EventData(this)));
		Viewer.CreateBtn.onClick.Add(new EventDelegate(this, "on_create_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.SearchBtn.onClick.Add(new EventDelegate(this, "on_search_click", new EventData(this)));
		Viewer.MoreBtn.onClick.Add(new EventDelegate(this, "on_more_click", new EventData(this)));
		Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_ranking_click", new EventData(this)));
		Viewer.GoldCreateBtn.onClick.Add(new EventDelegate(this, "on_pay_click", new EventData(this, "gold")));
		Viewer.CoinCreateBtn.onClick.Add(new EventDelegate(this, "on_pay_click", new EventData(this, "coin")));
		Viewer.CreateObj.SetActive(false);
		sendCodeList(1);
	}

	public void setTag(int _tag)
	{
		tag = _tag;
		if(tag == 0)
		{
			(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(5);
		}
	}

	/// <summary>
	/// No line names the guild list's code; 36-3 is one that no other line uses. An empty name
	/// lists all guilds.
	/// </summary>
	void sendCodeList(int _page)
	{
		page = _page;
		JSONNode jn = new JSONClass();
		jn["code"] = "36-3";
		jn["data"]["name"] = Viewer.SearchInput.value;
		jn["data"]["page"] = page.ToString();
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	/// <summary>
	/// Page 1 replaces the list; later pages are added under it.
	/// </summary>
	void Php_36_3(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(node["code"].AsInt != 0)
		{
			return;
		}
		if(page == 1)
		{
			foreach(C_GuildCreateItem old in itemList)
			{
				old.Destroy();
			}
			itemList.Clear();
		}
		foreach(JSONNode team in node["content"]["teamlist"].AsArray)
		{
			Transform row = Instantiate(Viewer.GuildCreateItem) as Transform;
			row.parent = Viewer.Wrap.transform;
			row.localScale = Vector3.one;
			row.gameObject.name = itemList.Count.ToString();
			C_GuildCreateItem item = new C_GuildCreateItem();
			item.Build(row.gameObject, transform);
			item.Modeler.setInfo(team);
			itemList.Add(item);
		}
	}

	public void on_search_click()
	{
		sendCodeList(1);
	}

	public void on_more_click()
	{
		sendCodeList(page + 1);
	}

	public void on_ranking_click()
	{
		C_RankingWindow c = new C_RankingWindow();
		_root.MVCManagerInc.add_control("C_RankingWindow", c);
		c.Modeler.setView(true);
		c.Modeler.setRankingType(3);
	}

	/// <summary>
	/// No line names the creating code; 36-7 is one that no other line uses.
	/// </summary>
	public void on_pay_click(EventData e)
	{
		JSONNode jn = new JSONClass();
		jn["code"] = "36-7";
		jn["data"]["name"] = Viewer.GuildInputName.value;
		jn["data"]["type"] = e.Name;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	/// <summary>
	/// The new guild becomes the player's, and the hall opens on it.
	/// </summary>
	void Php_36_7(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(node["code"].AsInt != 0)
		{
			return;
		}
		JSONNode content = node["content"];
		_root.RefreshPurse(content["purse"]);
		_root.UserInfo["team_id"] = content["teaminfo"]["id"];
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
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
		EventCenter.instance().remove(this, "Php_36_3");
		EventCenter.instance().remove(this, "Php_36_7");
	}
}
