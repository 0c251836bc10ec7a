/*
 * Fills one shop entry from server data and sends its buy request. setInfo may run again on the
 * same entry, so the icon is built once and reused. on_click locks itself with pressTag, sends
 * code 38-24 type 2 with the entry's index, and records that index in M_LimitShop. The shop later
 * calls setTagFalse on this entry when its reward window closes.
 */
using UnityEngine;
using SimpleJSON;

public class M_LimitShopItem : ModelBase
{
	public V_LimitShopItem Viewer;
	public C_LimitShopItem Controler;
	
	private JSONNode itemInfo;
	private C_CommonIcon iconControler;
	private bool pressTag;

	/// <summary>
	/// -1 means setInfo has not run yet, so the icon controller still needs building.
	/// </summary>
	private int index = -1;
	
	public M_LimitShopItem ()
	{
	}
	
	
	//初始化函数
	public void init ()
	{
		Viewer.buyBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this, null)));
	}
	
	public void setInfo (JSONNode info, int _index)
	{
		JSONNode rewardInfo = info["rewarddata"];
		if(index == -1){			//第一次初始化时创建icon
			iconControler = new C_CommonIcon();
			iconControler.Build(Viewer.item.gameObject, this.transform);
		}
		// The icon fills the item's Name label, so the title line below must come after this call.
		iconControler.Modeler.setRewardInfo((string)rewardInfo);
		index = _index;
		Viewer.titleName.text = Viewer.item.Name.text + _root.getLanguageByCode(10700);
		Viewer.description.text = info ["desc"].Value;
		Viewer.previousPrice.text = info ["cost"].Value;
		Viewer.NowPrice.text = info["discountcost"].Value;
		Viewer.num.text = info["counts"].Value;
		// The discount badge is shown only when the field exists, is not the text "null" and is
		// nonzero; its sprite is picked with discount - 1.
		if(info["discount"] != null && info["discount"] != "null"){
			if(info["discount"].AsInt != 0){
				Viewer.DiscountPic.gameObject.SetActive(true);
				Viewer.DiscountPic.spriteName = StringUtil.getDiscountPicByCount(info["discount"].AsInt - 1);
			}
		}
		string costTypeName = string.Empty;
		// Resource types 0, 1 and 4 map to currency sprites; any other type leaves both sprite
		// names empty.
		switch(info["resourcetype"].AsInt){
		case 0:
			costTypeName = "w_0212";
			break;
		case 1:
			costTypeName = "w_0202";
			break;
		case 4:
			costTypeName = "w_0310";
			break;
		}
		Viewer.previousCostType.spriteName = costTypeName;
		Viewer.nowCostType.spriteName = costTypeName;
		// When status is false, the collider and button are disabled and the sprite is tinted
		// blue, so the entry cannot be clicked.
		if(!info["status"].AsBool){
			Viewer.buyBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UIButton>().enabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UISprite>().color = Color.blue;
		}else{
			Viewer.buyBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
			Viewer.buyBtn.gameObject.GetComponent<UIButton>().enabled = true;
			Viewer.buyBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
			Viewer.buyBtn.gameObject.GetComponent<UISprite>().color = Color.white;
		}
	}

	public void setTagFalse()
	{
		pressTag = false;
	}
	
	private void on_click ()
	{
		// pressTag blocks repeated sends until M_LimitShop calls setTagFalse after the reward
		// window closes.
		if (!pressTag) {
			pressTag = true;
			JSONNode sdata = new JSONClass ();
			sdata ["code"] = "38-24";
			sdata ["data"] ["type"] = "2";
			// The index is sent as a string.
			sdata ["data"] ["index"] = index + string.Empty;
			_root.NetProxyInc.send_to_socket_php (sdata, true);
			//保存ItemIndex
			(_root.MVCManagerInc.get_model("C_LimitShop") as M_LimitShop).setItemIndex(index);
		}
	}
}
