using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Quantity purchase dialog (same shape as M_LimitShopBuyProp). tag says which shop opened it and
/// so which shop's buy request a confirm goes to: 1 shop (12-3), 2 arena exchange (28-3), 3 elite
/// shop (12-7), 4 rebel boss shop (42-7), 5 contest shop, 6 hero incoming score exchange (38-26).
/// </summary>
public class M_BuyProp : ModelBase
{
	public V_BuyProp Viewer;
	public C_BuyProp Controler;

	private int tag;
	private string shopId;
	private int nowCount;
	private int maxCount;
	private int price;

	public void init()
	{
		Viewer.BuyPropClose.onClick.Add(new EventDelegate(this, "on_prophide_click", new EventData(this, null)));
		Viewer.PropCancelBtn.onClick.Add(new EventDelegate(this, "on_prophide_click", new EventData(this, null)));
		Viewer.PropConfirmBtn.onClick.Add(new EventDelegate(this, "on_propbuy_click", new EventData(this, null)));
		Viewer.PropDecBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, -1)));
		Viewer.PropDecTenBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, -10)));
		Viewer.PropAddBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, 1)));
		Viewer.PropAddTenBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, 10)));
	}

	public void on_prophide_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_BuyProp");
	}

	/// <summary>
	/// The dialog is removed first, so the buy call reads only the fields copied here. The contest
	/// shop has no buy request in the code, so its confirm only closes the dialog.
	/// </summary>
	public void on_propbuy_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_BuyProp");
		if (tag == 1)
			(_root.MVCManagerInc.get_model("C_Shop") as M_Shop).buy_prop(int.Parse(shopId), nowCount);
		else if (tag == 2)
			(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).getExchangeProp(int.Parse(shopId), nowCount);
		else if (tag == 3)
			(_root.MVCManagerInc.get_model("C_DuplicateElite_Shop") as M_DuplicateElite_Shop).send_to_Php_12_7(shopId, nowCount.ToString());
		else if (tag == 4)
			(_root.MVCManagerInc.get_model("C_RebelBoss_Shop") as M_RebelBoss_Shop).send_to_Php_42_7(shopId, nowCount.ToString());
		else if (tag == 6)
			(_root.MVCManagerInc.get_model("C_HeroScoreExchge") as M_HeroScoreExchge).send_to_Php_38_26(int.Parse(shopId), nowCount);
	}

	/// <summary>
	/// Steps of -10, -1, 1, 10; the count stays within 1 and the most that may be bought.
	/// </summary>
	public void on_propnumchange_click(EventData e)
	{
		nowCount += (int)e.Data;
		if (nowCount > maxCount)
			nowCount = maxCount;
		if (nowCount < 1)
			nowCount = 1;
		showCount();
	}

	public void setShopInfo(JSONNode info)
	{
		setInfo(1, info["id"].Value, info["name"], info["gold"].AsInt, info["maxbuynums"].AsInt - info["buynums"].AsInt, info["item_id"].AsInt);
	}

	public void setArenaInfo(JSONNode info)
	{
		setInfo(2, info["id"].Value, info["name"], info["cost"].AsInt, info["counts"].AsInt, info["itemid"].AsInt);
	}

	public void setEliteShopInfo(JSONNode info)
	{
		EliteShopGood good = new EliteShopGood(info);
		setInfo(3, good.getId(), info["name"], 0, info["remainCount"].AsInt, good.getItemId());
	}

	public void setRebelBossShopInfo(EliteShopGood good)
	{
		setInfo(4, good.getId(), good.getName(), 0, good.getCounts() - good.getBuyNums(), good.getItemId());
	}

	public void setContestShopInfo(JSONClass info)
	{
		setInfo(5, info["id"].Value, info["name"], info["cost"].AsInt, info["counts"].AsInt, 0);
	}

	public void setHeroIncomingInfo(JSONNode info)
	{
		setInfo(6, info["index"].Value, info["name"], info["cost"].AsInt, info["maxbuynums"].AsInt, 0);
	}

	private void setInfo(int _tag, string _shopId, string _name, int _price, int _max, int _itemId)
	{
		tag = _tag;
		shopId = _shopId;
		price = _price;
		maxCount = _max > 0 ? _max : 1;
		nowCount = 1;
		Viewer.PropName.text = _name;
		int own = 0;
		if (_itemId > 0)
		{
			List<Goods> hasGoods = _root.BagDataInc.getGoodsByItemId(_itemId);
			if (hasGoods.Count > 0)
				own = hasGoods[0].getCount();
		}
		Viewer.PropNums.text = _root.getLanguageByCode(10048).Replace("$X$", own.ToString());
		Viewer.PropTip.text = string.Format("{0}{1}{2}", _root.getLanguageByCode(10070), maxCount, _root.getLanguageByCode(10069));
		showCount();
	}

	private void showCount()
	{
		Viewer.BuyPropNums.text = nowCount.ToString();
		Viewer.PropPrice.text = (price * nowCount).ToString();
	}
}
