/*
 * Fills one head row from a JSON array. On an icon click it sends the battle proxy a round-1 29-4
 * request for the stored point, location, helper and sender.
 */
using UnityEngine;
using SimpleJSON;

public class M_headItem : ModelBase {

	public V_headItem Viewer;
	public C_headItem Controler;
	public M_Mineral mineral;
	public int help_user_id;
	public int mineral_id;
	public int loc;
	public int spoiled_id;

	public void init()
	{
		Viewer.iconBtn.onClick.Add(new EventDelegate( this,"on_iconBtn_click",new EventData(this))); 
	}
	/// <summary>
	/// _data holds helper id, name, level and style at indices 0 to 3; style 1 selects star colour
	/// 4 and any other value selects 5. The icon and button sprite come from the player's own hero
	/// head picture, not from the row.
	/// </summary>
	public void setinfo(JSONArray _data,int id,int local,int fight_id)
	{
		Viewer.level.text = _data[2];
		help_user_id = _data[0].AsInt;
		mineral_id = id;
		loc = local;
		spoiled_id = fight_id;

		int style_data = _data[3].AsInt;
		Hero _Hero = _root.heroService.RoleHeroInfo;
		int x;
		if(style_data==1) x=4; else x=5;
		Viewer.icon.spriteName = _Hero.getHeadpic();
		
		((Viewer.iconBtn).GetComponent("UIButton") as UIButton).normalSprite=_Hero.getHeadpic();
		Viewer.name.text = (_root.getTextColorByStars(x)) + _data[1];
		Viewer.iconBg.spriteName = HeroUtil.getIconBgByStar(x);
	}
	/// <summary>
	/// Values go out as JSON ints, with mineral_id sent as flying_id, loc as location and
	/// spoiled_id as send_user_id.
	/// </summary>
	public void on_iconBtn_click(EventData e) {		
		JSONNode SP_JsonData=new JSONClass();
		
		SP_JsonData["code"]="29-4"; 
		SP_JsonData["round"].AsInt=1;
		SP_JsonData["flying_id"].AsInt=mineral_id;
		SP_JsonData["location"].AsInt=loc;
		SP_JsonData["help_user_id"].AsInt=help_user_id;
		SP_JsonData["send_user_id"].AsInt=spoiled_id;
		_root.MVCManagerInc.send("C_BattleProxy","get_data",SP_JsonData);
	}

}
