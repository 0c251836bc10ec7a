/*
 * Dialog offering an item when the player runs short. setItemId maps a shortage code to an item id
 * and tip text, and init subscribes to three server replies and requests the shop list. The 12-1
 * reply picks the shop entry for that item, shows the view, and fills in price, name, icon and
 * owned count. Buying sends 12-3 and using sends 13-8; their replies refresh the entry, purse, bag
 * and dependent panels. Destroy removes the three subscriptions.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class M_NotEnoughTips : ModelBase {
	public V_NotEnoughTips Viewer;
	public C_NotEnoughTips Controler;

	/// <summary>
	/// Set by setItemId, which has to run before the 12-1 reply arrives, because setInfo matches
	/// shop entries against this id.
	/// </summary>
	private int item_id;
	/// <summary>
	/// Holds the shop entry matched in the latest item list and is null until a match is found. A
	/// later list with no match keeps the earlier entry, because setInfo never resets it.
	/// </summary>
	private JSONNode info;
	private int ownNums;
	private string tipStr;

	/// <summary>
	/// The 13-8 reply stores the physical increment here, and the 12-1 reply stores the user's
	/// physical value at the time the dialog opens.
	/// </summary>
	private int m_physical_new;
	private int m_physical_old;

	public M_NotEnoughTips ()
	{
	}
	public void init()
	{
		EventCenter.instance ().asyn_add (this, "Php_12_1");
		EventCenter.instance ().asyn_add (this, "Php_12_3");
		EventCenter.instance ().asyn_add (this, "Php_13_8");
		get_shop_list ();
	}
	public void Destroy()
	{
		EventCenter.instance ().remove (this, "Php_12_1");
		EventCenter.instance ().remove (this, "Php_12_3");
		EventCenter.instance ().remove (this, "Php_13_8");
	}
	public void addEventListener()
	{
		Viewer.BuyBtn.onClick.Add (new EventDelegate (this, "on_buy_click", new EventData(this, null)));
		Viewer.UseBtn.onClick.Add (new EventDelegate (this, "on_use_click", new EventData(this, null)));
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));
		Viewer.BgBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));
	}
	/// <summary>
	/// Codes other than 1012 and 1013 leave item_id and tipStr unchanged.
	/// </summary>
	public void setItemId(int code)
	{
		if (code == 1012) 
		{
			item_id = 10032;
			tipStr = _root.getLanguageByCode(10486);
		} 
		else if (code == 1013) 
		{
			item_id = 10042;
			tipStr = _root.getLanguageByCode(10662);
		}
	}
	private void get_shop_list()
	{
		JSONNode newDataNode = new JSONClass();
		newDataNode ["code"] = "12-1"; 
		newDataNode ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (newDataNode,true);
	}
	public void Php_12_1(EventData e)
	{
		JSONArray array = (e.Data as JSONNode) ["content"]["itemlist"] as JSONArray;
		setInfo (array);
		// When the shop has no entry for this item, the dialog removes itself instead of showing.
		if (info == null) 
		{
			_root.MVCManagerInc.del_control ("C_NotEnoughTips");
			return;
		}
		Controler.showView ();
		setUIInfo ();
		setOwnGoodNum ();
		m_physical_old = _root.UserInfo ["physical"].AsInt;
		// Remaining purchases are maxbuynums minus buynums; for example, 5 - 2 shows 3.
		Viewer.MaxBuyNum.text = (info ["maxbuynums"].AsInt - info ["buynums"].AsInt).ToString();
	}
	private void setInfo(JSONArray itemdatas){
		int length = itemdatas.Count;
		for (int i = 0; i < length; i++) 
		{
			if (itemdatas [i] ["item_id"].AsInt == item_id) 
			{
				info = itemdatas [i];
				break;
			}
		}
	}
	public void Php_12_3(EventData e)
	{
		SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10487));
		JSONNode content = (e.Data as JSONNode) ["content"];
		// Replaces info with the updated entry, so the price and remaining count reflect the new
		// buynums value.
		setInfo (content ["itemlist"] as JSONArray);
		JSONNode rewards = content ["rewards"];
		RewardData reward = new RewardData ();
		reward.init (_root,rewards);
		_root.RefreshPurse (content ["purse"],false);
		setUIInfo ();
		setOwnGoodNum ();
		Viewer.MaxBuyNum.text = (info ["maxbuynums"].AsInt - info ["buynums"].AsInt).ToString();
		// Other listeners, and the arena panel when it is open, refresh their displayed user data.
		EventCenter.instance().send(this,"setUserInfo");
		if (_root.MVCManagerInc.get_model ("C_Arena") != null) 
		{
			((_root.MVCManagerInc.get_model ("C_Arena")) as M_Arena).setUserInfo ();
		}
	}
	public void Php_13_8(EventData e)
	{
		JSONNode content = (e.Data as JSONNode) ["content"];
		_root.BagDataInc.analyseArrayDatas (content ["itemlist"] as JSONArray,false);
		JSONNode rewards = content ["rewards"];
		RewardData reward = new RewardData ();
		reward.init (_root,rewards);
		// Only the increment part of the resource rewards is read. Each positive physical or
		// endurance gain gets its own system tip.
		JSONNode resources = rewards ["resource"] ["increment"];
		int endurance = resources ["endurance"].AsInt;
		int physical = resources ["physical"].AsInt;
		_root.RefreshPurse (content ["purse"],false);
		m_physical_new = physical;
		if (0 < physical) 
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10062) + physical + _root.getLanguageByCode (10055));
		}
		if (0 < endurance) 
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10062) + endurance + _root.getLanguageByCode (10056));
		}
		setOwnGoodNum ();
		refreshView ();
	}
	private void refreshView()
	{
		M_CopyPoint model = (_root.MVCManagerInc.get_model ("C_CopyPoint")) as M_CopyPoint;
		if (model != null) model.refreshPhysicalValue();
	}
	public void on_buy_click(EventData e)
	{
		JSONNode newDataNode = new JSONClass();
		newDataNode ["code"] = "12-3"; 
		newDataNode ["data"] = new JSONClass();
		newDataNode ["data"]["store_id"].AsInt = info["id"].AsInt;
		newDataNode ["data"]["count"].AsInt = 1;
		_root.NetProxyInc.send_to_socket_php (newDataNode,true);
	}
	public void on_use_click(EventData e)
	{
		// Relies on ownNums from the last setOwnGoodNum call and uses the first bag stack's
		// back-end id. With no stock, only a tip is shown.
		if (ownNums > 0) 
		{
			JSONNode newDataNode = new JSONClass();
			newDataNode ["code"] = "13-8"; 
			newDataNode ["data"] = new JSONClass();
			List<Goods> goods = _root.BagDataInc.getGoodsByItemId(item_id);
			newDataNode ["data"] ["user_item_id"] = goods[0].getBackId();
			newDataNode ["data"]["count"].AsInt = 1;
			_root.NetProxyInc.send_to_socket_php (newDataNode,true);
		} 
		else 
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10488));
		}
	}
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_NotEnoughTips");
	}
	private void setUIInfo()
	{
		float maxratio = info ["maxratio"].AsFloat;
		int nums = info ["buynums"].AsInt;
		// The price is computed for the next purchase (buynums + 1, count 1) from the gold field;
		// with 2 purchases made, it prices purchase 3.
		Viewer.CostGold.text = StringUtil.disaposeShopGoodPrice (info["gold"].Value,nums + 1,1).ToString();
		// Reads the item's name, icon, star rating and reward data from the local SQLite item
		// table. The name label appends the last '|'-separated field of rewarddata.
		string condition = "SELECT * FROM sg_item WHERE id = " + info ["item_id"].AsInt;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB,condition);
		while (qr.Step()) {
			string[] rewardData = qr.GetString ("rewarddata").Split ("|" [0]);
			Viewer.Name.text = qr.GetString ("name") + "： +" + rewardData [rewardData.Length - 1];
			Viewer.Icon.spriteName = qr.GetString ("icon1");
			int stars = qr.GetInteger ("stars");
			Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite (stars);

		}
		qr.Release ();
		Viewer.Content.text = tipStr;
	}
	private void setOwnGoodNum ()
	{
		// Only the first stack's count is shown, not a sum over all stacks.
		List<Goods> goods = _root.BagDataInc.getGoodsByItemId(item_id);
		if (goods.Count == 0) 
		{
			ownNums = 0;
			Viewer.OwnNums.text = "0";
		}
		else
		{
			ownNums = goods [0].getCount();
			Viewer.OwnNums.text = ownNums.ToString();
		}
	}
}
