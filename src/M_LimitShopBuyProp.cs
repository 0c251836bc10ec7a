/*
 * Runs a quantity-and-price purchase dialog used from two places. setShopInfo or setArenaInfo
 * fills the dialog and sets tag, and that tag later decides which model on_propbuy_click forwards
 * the id and count to. init binds close, cancel, confirm and four count-step buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class M_LimitShopBuyProp : ModelBase
{
	public V_LimitShopBuyProp Viewer;
	public C_LimitShopBuyProp Controler;

	private int shopId;
	private int nowCount;
	private int maxbuynums;
	private int buynums;
	private float maxratio;
	private int price = 0;
	//标识类型 1商店购买 2竞技场购买
	private int tag;

	public M_LimitShopBuyProp ()
	{
	}


	//初始化函数
	public void init ()
	{
		Viewer.BuyPropClose.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this, null)));
		Viewer.PropCancelBtn.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this, null)));
		Viewer.PropConfirmBtn.onClick.Add (new EventDelegate (this, "on_propbuy_click", new EventData (this, null)));
		// The step buttons pass -1, -10, 1 and 10 as event data to one handler.
		Viewer.PropDecBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -1)));
		Viewer.PropDecTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -10)));
		Viewer.PropAddBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 1)));
		Viewer.PropAddTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 10)));
	}

	public void on_prophide_click (EventData e)
	{
		_root.MVCManagerInc.del_control ("C_BuyProp");
	}

	public void on_propbuy_click (EventData e)
	{
		// The dialog is removed first, then the purchase goes to the shop model for tag 1 or the
		// arena model for tag 2.
		_root.MVCManagerInc.del_control ("C_BuyProp");
		if(tag == 1){
			(_root.MVCManagerInc.get_model("C_Shop") as M_Shop).buy_prop (shopId,nowCount);
		}else if(tag == 2){
			(_root.MVCManagerInc.get_model ("C_Arena") as M_Arena).getExchangeProp(shopId, nowCount);
		}
	}

	public void setShopInfo (JSONNode info)
	{
		tag = 1;
		shopId = info ["id"].AsInt;
		maxratio = info ["maxratio"].AsFloat;
		maxbuynums = info["maxbuynums"].AsInt;
		buynums = info ["buynums"].AsInt;
		price = info ["gold"].AsInt;
		// Each setup resets the count to 1, and the label matches.
		nowCount = 1;
		Viewer.BuyPropNums.text = "1";
		if (maxratio > 0) {
			// The price scales with purchases made, capped at maxratio. Example: maxratio 3, gold
			// 50, buynums 1 gives min(3, 2) × 50 = 100; at buynums 5 it gives 150.
			Viewer.PropPrice.text = (Mathf.Min (maxratio, buynums + 1) * price).ToString ();
			Viewer.PropTipObj.SetActive (true);
		} else {
			Viewer.PropTipObj.SetActive (false);
			Viewer.PropPrice.text = price.ToString ();
		}
		Viewer.PropName.text = (string)info ["name"];
		List<Goods> hasGoods = _root.BagDataInc.getGoodsByItemId (info ["item_id"].AsInt);
		string baseText = _root.getLanguageByCode (10048);
		string tempText;
		// Only the first matching bag entry is counted; with no match, 0 is shown.
		if (hasGoods.Count == 0) {
			tempText = "0";
		} else {
			tempText = hasGoods[0].getCount().ToString();
		}
		Viewer.PropNums.text = baseText.Replace ("$X$", tempText);
	}
	public void setArenaInfo (JSONNode info)
	{
		tag = 2;
		shopId = info ["id"].AsInt;
		price = info["cost"].AsInt;
		maxbuynums = info["counts"].AsInt;
		// Arena purchases use no ratio scaling, so the flat cost is shown.
		buynums = 0;
		maxratio = 0;
		nowCount = 1;
		Viewer.BuyPropNums.text = "1";
		Viewer.PropPrice.text = price.ToString();
		Viewer.PropName.text = (string)info ["name"];
		List<Goods> hasGoods = _root.BagDataInc.getGoodsByItemId (info ["itemid"].AsInt);
		string baseText = _root.getLanguageByCode (10048);
		string tempText;
		if (hasGoods.Count == 0) {
			tempText = "0";
		} else {
			tempText = hasGoods[0].getCount().ToString();
		}
		Viewer.PropNums.text = baseText.Replace ("$X$", tempText);

	}
}
