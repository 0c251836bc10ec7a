/*
 * Shows one gift entry in the shop and forwards its purchase to the C_Shop controller. setInfo
 * merges item data into the entry's node, greys the entry once its purchase limit is used up, and
 * builds the reward icons once; on_click then sends the enriched node.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_ShopGift : ModelBase
{
	public V_ShopGift Viewer;
	public C_ShopGift Controler;

	private int index;
	private JSONNode giftinfo;
	private string rewarddata;
	private bool hasInitIcon;
	
	public void init()
	{
		Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
	}

	//模型显示
	public void setInfo( JSONNode info , int _index )
	{
		index = _index;
		giftinfo = info;

		// giftinfo is the caller's node, so the intro and name written below are added to it and
		// go out with giftBuyClick.
		JSONNode data = _root.BagDataInc.getItemInfoById(info["item_id"].Value);
		if (data != null)
		{
			rewarddata = data["rewarddata"].Value;
			giftinfo["intro"] = data["intro"].Value;
			giftinfo["name"] = data["name"].Value;
			Viewer.Icon.spriteName = data["icon1"].Value;	
			int stars = data["stars"].AsInt;
			int color = data["color"].AsInt;
			Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(color);
		}
		
		Viewer.Name.text = (string)info["needvip"];
		Viewer.OriginalPrice.text = (string)info["originalgold"];
		Viewer.Price.text = (string)info["gold"];	
		
		//判断该tebieshangjia是否还可以购买
		int maxbuynums = info["maxbuynums"].AsInt;
		int currbuynums = info["buynums"].AsInt;
		// With maxbuynums 3 and buynums 3 the difference is 0 and the entry is greyed.
		if (maxbuynums - currbuynums <= 0)
		{
			Viewer.Gray.ChangeGrey();
		}
		// hasInitIcon limits icon building to the first setInfo that finds rewarddata; later calls
		// do not rebuild the list.
		if(!hasInitIcon && rewarddata != null){
			setGiftList(rewarddata);
			hasInitIcon = true;
		}

	}

	public void on_IconBtn_click(EventData e) {
		if (rewarddata != string.Empty) {
			C_GiftPreview controlCip = new C_GiftPreview ();
			_root.MVCManagerInc.add_control ("C_GiftPreview", controlCip);
			controlCip.Modeler.setRewardInfo (rewarddata, giftinfo);
			EventCenter.instance ().asyn_send (this, "checkNextNode", null);
		}
	}
	private void setGiftList(string _data) {
		// One icon is built per comma-separated entry, and each entry string goes to C_CommonIcon
		// unchanged.
		string[] item = _data.Split(","[0]);
		int num = item.Length;
		for(int i = 0; i < num; i++){
            Transform rewardIcon = (Transform)Instantiate(Viewer.RewardItem);
            rewardIcon.parent = Viewer.Grid.transform;
			rewardIcon.localPosition = Vector3.zero;
			rewardIcon.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			C_CommonIcon ccI = new C_CommonIcon();
			ccI.Build(rewardIcon.gameObject, transform);
			ccI.Modeler.setRewardInfo(item[i]);
		}
		// The grid and scroll view are laid out after a 0.05 s wait, not within this call.
		StartCoroutine (ResetPosition ());
	}
	private IEnumerator ResetPosition() {
		yield return new WaitForSeconds (0.05f);
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}
	
	//按钮响应购买处理
	public void on_click( EventData e ){		
		_root.MVCManagerInc.send("C_Shop", "giftBuyClick", giftinfo);
	}
}
