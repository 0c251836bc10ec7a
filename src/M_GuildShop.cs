using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Guild shop: the player's money and guild contribution, the goods of the chosen tab (tab i lists
/// type i + 1 with the row template ShopItems[i]; type 2 are the discounted goods) and exchanging.
/// </summary>
public class M_GuildShop : ModelBase
{
	public V_GuildShop Viewer;
	public C_GuildShop Controler;
	private int tab;
	private List<GuildShopItem> itemList = new List<GuildShopItem>();

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_36_19");
		EventCenter.instance().asyn_add(this, "Php_36_20");
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		for(int i = 0; i < Viewer.TabBtns.Length; i++)
		{
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_tab_click", new EventData(this, i.ToString())));
		}
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(6);
		Viewer.Level.text = _root.GuildInfo["teaminfo"]["storelevel"];
		refreshUserInfo();
		sendCodeList(0);
	}

	void refreshUserInfo()
	{
		JSONNode user = _root.UserInfo;
		Viewer.Power.text = user["strength"];
		Viewer.Coin.text = StringUtil.copperTranslate(user["copper"]);
		Viewer.Gold.text = user["gold"];
		Viewer.CurContribute.text = _root.GuildInfo["teammemberinfo"]["worth"];
	}

	public void on_tab_click(EventData e)
	{
		sendCodeList(int.Parse(e.Name));
	}

	/// <summary>
	/// No line names the goods list's code; 36-19 is one that no other line uses.
	/// </summary>
	void sendCodeList(int _tab)
	{
		tab = _tab;
		JSONNode jn = new JSONClass();
		jn["code"] = "36-19";
		jn["data"]["type"] = (tab + 1).ToString();
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	void Php_36_19(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(node["code"].AsInt == 0)
		{
			showList(node["content"]["teamstorelist"].AsArray);
		}
	}

	void showList(JSONArray list)
	{
		foreach(GuildShopItem old in itemList)
		{
			old.destroy();
		}
		itemList.Clear();
		foreach(JSONNode goods in list)
		{
			Transform row = Instantiate(Viewer.ShopItems[tab]) as Transform;
			row.parent = Viewer.Grid.transform;
			row.localScale = Vector3.one;
			row.gameObject.name = itemList.Count.ToString();
			GuildShopItem item = row.GetComponent<GuildShopItem>();
			item.init(_root);
			item.initData(goods, tab + 1);
			itemList.Add(item);
		}
		Viewer.Grid.Reposition();
	}

	/// <summary>
	/// No line names the exchange's code; 36-20 is one that no other line uses.
	/// </summary>
	public void sendCodeExchange(string id)
	{
		JSONNode jn = new JSONClass();
		jn["code"] = "36-20";
		jn["data"]["id"] = id;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	/// <summary>
	/// The exchanged goods are shown in the reward window; money, contribution and the goods'
	/// counts are redrawn.
	/// </summary>
	void Php_36_20(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(node["code"].AsInt != 0)
		{
			return;
		}
		JSONNode content = node["content"];
		_root.RefreshPurse(content["purse"]);
		_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
		refreshUserInfo();
		showList(content["teamstorelist"].AsArray);
		RewardData reward = new RewardData();
		reward.init(_root, content["rewards"]);
		Transform t = Instantiate(Viewer.RewardPop) as Transform;
		t.parent = Viewer.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		C_RewardWindow c_reward = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", c_reward);
		c_reward.Build(t.gameObject, this.transform);
		c_reward.Modeler.setInfo(reward);
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildShop");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_36_19");
		EventCenter.instance().remove(this, "Php_36_20");
	}
}
