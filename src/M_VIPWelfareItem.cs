/*
 * Model for a single reward icon. init stores the type and id, resolves display data for that
 * type, and fills in the name, count, icon and border. Clicking the icon opens a prop tips window
 * with the resolved id, stars, icon, intro and name. setItemInfo handles resource, hero and item;
 * any other type leaves the display fields unset and the color at 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_VIPWelfareItem : ModelBase
{
	public C_VIPWelfareItem Controler;
	public V_VIPWelfareItem Viewer;
	
	private string type;
	private string id;
	private string name;
	private int count;
	private int stars;
	private string iconBorder;
	private string instruction;
	private string icon;
	private static Dictionary<string, int> mm;
	
	public void init(string _type, string _id, string _count)
	{
		type = _type;
		id = _id;
		
		Viewer.iconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		
		// This must run before the viewer fields are written, because it sets name, icon and
		// iconBorder.
		setItemInfo();
		
		Viewer.name.text = name;
		Viewer.count.text = _count+"";
		Viewer.icon.spriteName = icon;
		Viewer.iconBorder.spriteName = iconBorder;
	}
	
	private void on_click()
	{
		SimpleJSON.JSONNode item = new SimpleJSON.JSONClass();
		item["id"] = id;
		item["stars"] = stars.ToString();
		item["icon1"] = icon;
		item["intro"] = instruction;
		item["name"] = name;

		C_PropItemTips C_PropItemTips = new C_PropItemTips();
		_root.MVCManagerInc.add_control("C_PropItemTips", C_PropItemTips);
		C_PropItemTips.Modeler.setInfo(item);
	}
	
	private void setItemInfo()
	{
		int color = 0;
		switch(type)
		{
		case "resource":
			//银币
			name = _root.getLanguageByCode(10014);
			stars = 2;
			instruction = _root.getLanguageByCode(10519);
			icon = "yinbi_xiao";
			// Resources use fixed language texts, the yinbi_xiao icon, color 6 and atlas 0.
			color = 6;
			Viewer.icon.atlas = Viewer.IconAtlas[0];
			break;
			
		case "hero":
			int heroId;
			int.TryParse(id, out heroId);
			string sql = "SELECT * FROM sg_hero WHERE id="+heroId;
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			int num = 0;
			while(query.Step())
			{
				int starsTemp = int.Parse(query.GetString("stars"));
				// Stars below 3 are raised to 2, so 1 becomes 2 and 2 stays 2, while 3 and above
				// keep their value.
				stars = starsTemp<3?2:starsTemp;
				color = int.Parse(query.GetString("color"));
				instruction = query.GetString("intro");
				icon = query.GetString("headpic");
				name = _root.getTextColorByStars(color)+query.GetString("name");
				Viewer.icon.atlas = Viewer.IconAtlas[1];
				num++;
			}
			query.Release();
			break;
			
		case "item":
			SimpleJSON.JSONNode itemInfo = _root.BagDataInc.getItemInfoById(id);
			// A missing bag entry leaves the name, icon and stars unset and the color at 0.
			if(itemInfo != null)
			{
				stars = itemInfo["stars"].AsInt;
				color = itemInfo["color"].AsInt;
				name = _root.getTextColorByStars(color)+itemInfo["name"].Value;
				instruction = itemInfo["intro"].Value;
				icon = itemInfo["icon1"].Value;
				Viewer.icon.atlas = Viewer.IconAtlas[0];
			}
			break;
		}
		
		// The border comes from color, which stays 0 when a hero or item is not found.
		iconBorder = HeroUtil.getIconBgByStar(color);
	}
}
