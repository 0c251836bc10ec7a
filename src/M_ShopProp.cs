/*
 * Shows one shop prop with its current price and remaining purchase count, and forwards a buy to
 * C_Shop only while purchases remain.
 */
using System;
using UnityEngine; 
using SimpleJSON;

public class M_ShopProp : ModelBase
{
	public V_ShopProp Viewer;
	public C_ShopProp Controler;

    private int index;
    private JSONNode propinfo;
    private int remainNum;

	public void init()
	{
		Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
	}

	public void setInfo( JSONNode info , int _index )
	{
		index = _index;
		propinfo = info;
		float maxratio = info["maxratio"].AsFloat;
		int buynums = info["buynums"].AsInt;
		// The price is computed for the next purchase, number buynums + 1.
		int prices = StringUtil.disaposeShopGoodPrice (info["gold"].Value, buynums + 1, 1);
		Viewer.Price.text = prices.ToString();
		
		int iconColor;
		JSONNode data = _root.BagDataInc.getItemInfoById (info["item_id"].Value);
		if (data  != null ) {		
			iconColor = data["color"].AsInt;
			propinfo["name"] = data["name"].Value;
			Viewer.Name.text = HeroUtil.getTextColorBgStar(iconColor) + data["name"].Value;
			Viewer.Des.text = data["intro"].Value;
			Viewer.Icon.spriteName = data["icon1"].Value;	
			Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(iconColor);
		}

		int maxbuynums = info["maxbuynums"].AsInt;
		// A maxbuynums of 0 means no limit: the limit tip is hidden and remainNum is left
		// unbounded, so on_click allows every buy.
		remainNum = maxbuynums == 0 ? int.MaxValue : maxbuynums - buynums;
		if(maxbuynums == 0){
			Viewer.MaxNumTip.text = string.Empty;
		}else{
			// With maxbuynums 5 and buynums 2, remainNum is 3 and the tip shows 3 in place of $X$.
			Viewer.MaxNumTip.text = _root.getLanguageByCode(10006).Replace("$X$", remainNum.ToString());
		}
	}
	
	public void on_click( EventData e )
	{
        // At zero or fewer remaining, system tip 11067 is shown and the buy is not sent.
        if (remainNum <= 0)
        {
            StringUtil.showSystemTip(11067);
            return;
        }
		_root.MVCManagerInc.send("C_Shop", "propBuyClick", propinfo);
	}
}
