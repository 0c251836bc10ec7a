/*
 * Shows the props or treasure tab of the bag as rows of C_EquipBagItem. BagInit rebuilds every row
 * from BagData for btnType (0 props, 1 treasures), and tab clicks, Show and the 13-8 reply all go
 * through it. init must run before use to wire the buttons and register the reply listener, and
 * Destroy must run to unregister it.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Props and treasures bag. Rows are C_EquipBagItem (mark 3 usable prop, 4 treasure); a prop's use
/// button comes back through onGoodsUse, the quantity popup through UseGoodsConfirm (13-8).
/// </summary>
public class M_Bag : ModelBase
{
	public V_Bag Viewer;
	public C_Bag Controler;

	private int btnType;
	private List<C_EquipBagItem> itemList = new List<C_EquipBagItem>();

	public void init()
	{
		// As a deferred listener, the reply is handled in a later Update, not inside the call that
		// delivers it.
		EventCenter.instance().asyn_add(this, "Php_13_8");
		for (int i = 0; i < Viewer.BtnMenuM.Length; i++)
		{
			// Each tab passes its index as the event name; on_BtnMenuClick parses it back, so
			// button 1 selects treasures.
			Viewer.BtnMenuM[i].onClick.Add(new EventDelegate(this, "on_BtnMenuClick", new EventData(this, i.ToString())));
		}
		Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, (string)null)));
		// Callers set BagParam.bagType before opening: 11 opens the treasure tab, anything else the props.
		btnType = (BagParam.bagType == BagParam.TREASURE) ? 1 : 0;
		BagInit();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_8");
	}

	public void on_BtnMenuClick(EventData e)
	{
		btnType = int.Parse(e.Name);
		BagInit();
	}

	public void Show()
	{
		BagInit();
	}

	private void on_Sell_Click(EventData e)
	{
		// Hands the current tab to the sell screen through BagParam: treasures for tab 1, goods
		// otherwise.
		BagParam.bagType = (btnType == 1) ? BagParam.TREASURE : BagParam.GOOD;
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["SellGoods"]);
	}

	private void BagInit()
	{
		// Old rows are destroyed first so each rebuild does not stack new rows on top of them.
		foreach (C_EquipBagItem item in itemList)
		{
			item.Destroy();
		}
		itemList.Clear();

		List<Goods> list = (btnType == 1) ? _root.BagDataInc.getTreasure(0) : _root.BagDataInc.getProp();
		for (int i = 0; i < list.Count; i++)
		{
			Transform trsf = Instantiate(Viewer.BagItem) as Transform;
			trsf.parent = Viewer.Grid.transform;
			trsf.name = i.ToString();
			trsf.localPosition = Vector3.zero;
			trsf.localScale = Vector3.one;
			C_EquipBagItem item = new C_EquipBagItem();
			item.Build(trsf.gameObject, this.transform);
			item.Modeler.SetInfo(list[i], true, (btnType == 1) ? 4 : 3);
			itemList.Add(item);
		}
		Viewer.Grid.Reposition();
		Viewer.Scroll.ResetPosition();

		for (int i = 0; i < Viewer.BtnMenuS.Length; i++)
		{
			Viewer.BtnMenuS[i].spriteName = (i == btnType) ? "bt_006" : "bt_007";
		}
		// With 12 props and a props bagsize of 100 this shows 12/100; BagBtnType maps the tab
		// index to the bagsize key.
		Viewer.Capacity.text = string.Format("{0}{1}{2}", list.Count, "/", _root.UserInfo["bagsize"][BagParam.BagBtnType[btnType]].AsInt);
	}

	/// <summary>
	/// A prop's use button: the quantity popup (M_UseGoodsPop) asks how many, then calls UseGoodsConfirm.
	/// </summary>
	public void onGoodsUse(Goods _goods)
	{
		Transform panel = Instantiate(Viewer.GoodUsePropPanel) as Transform;
		panel.parent = SceneConfig.instance().NGUIRoot;
		panel.localPosition = Vector3.zero;
		panel.localScale = Vector3.one;
		C_UseGoodsPop pop = new C_UseGoodsPop();
		pop.Build(panel.gameObject, this.transform);
		pop.Modeler.setInfo(_goods);
		_root.MVCManagerInc.add_control("C_UseGoodsPop", pop);
	}

	public void UseGoodsConfirm(string _backId, int _count)
	{
		JSONNode sendObj = new JSONClass();
		sendObj["code"] = "13-8";
		sendObj["data"] = new JSONClass();
		sendObj["data"]["user_item_id"] = _backId;
		sendObj["data"]["count"].AsInt = _count;
		_root.NetProxyInc.send_to_socket_php(sendObj, true);
	}

	public void Php_13_8(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		// Bag data and purse are updated before BagInit, so the rebuilt rows show the counts left
		// after use.
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray, false);
		RewardData reward = new RewardData();
		reward.init(_root, content["rewards"]);
		_root.RefreshPurse(content["purse"], false);
		BagInit();
	}
}
