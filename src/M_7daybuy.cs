/*
 * Confirmation popup for a purchase. init maps the close and cancel buttons to one close handler
 * and the buy button to on_BuyBtn_click. One of two setInfo overloads fills the icon, name and
 * price, from a JSON reward entry or from a half-price store entry.
 */
using UnityEngine;

public class M_7daybuy : ModelBase
{
	public C_7daybuy Controler;
	public V_7daybuy Viewer;
	/// <summary>
	/// Set by the opener; buying runs it and then closes. While it is null, buy does nothing.
	/// </summary>
	public OnConfirmClick confirm;

	public delegate void OnConfirmClick();

	public void init()
	{
		Viewer.ClostBtn.onClick.Add(new EventDelegate(this, "on_ClostBtn_click", new EventData(this,null)));
		Viewer.CancleBtn.onClick.Add(new EventDelegate(this, "on_ClostBtn_click", new EventData(this,null)));
		Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this,null)));
	}
	public void Destroy()
	{
	}
	public void setInfo(SimpleJSON.JSONNode jsonData)
	{
		C_CommonIcon controler=new C_CommonIcon();
		controler.Build(Viewer.CommonIconTrsf.gameObject,this.transform);
		controler.Modeler.setRewardInfo(jsonData["reward"].Value);

		Viewer.IconName.text = HeroUtil.getTextColorBgStar(controler.Modeler.star) + controler.Modeler.name;

		// In needres, the second pipe field is the resource type that picks the cost icon, and the
		// third is the amount.
		string[] needresArray = jsonData["needres"].Value.Split('|');
		string type = needresArray [1];
		string costIconName = StringUtil.getRescourceIcon (type);
		Viewer.CostIcon.spriteName = costIconName;
		Viewer.Cost.text = needresArray [2];
	}
	//日常特惠
	public void setInfo(Open7DaysStore store)
	{
		C_CommonIcon controler=new C_CommonIcon();
		controler.Build(Viewer.CommonIconTrsf.gameObject,this.transform);
		controler.Modeler.setRewardInfo(store.Item_id);

		// A first pipe field of "1" takes the colour from the reward lookup. Otherwise the second
		// field is a goods id looked up in bag data.
		if (store.Item_id.Split('|')[0] == "1") {
			int color = StringUtil.getRewardInfo(_root, store.Item_id)["color"].AsInt;
			Viewer.IconName.text = HeroUtil.getTextColorBgStar(color) + store.Name;
		} else {
			Goods goods = _root.BagDataInc.LoadSampleById(store.Item_id.Split('|')[1]);
			Viewer.IconName.text = HeroUtil.getTextColorBgStar(goods.getColor()) + store.Name;
		}
		Viewer.Cost.text = store.Gold;
	}

	void on_ClostBtn_click()
	{
		_root.MVCManagerInc.del_control("C_7daybuy");
	}

	void on_BuyBtn_click()
	{
		if (confirm != null) {
			confirm ();
			on_ClostBtn_click ();
		}
	}
}
