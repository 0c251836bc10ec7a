/*
 * Model for one row in the rob list. setInfo shows an opponent's name, level, a chance text and up
 * to three hero heads, and the two buttons start a robbery. A single rob registers a C_BattleProxy
 * and sends it the battle request, while the multi-rob button sends a count-5 request straight to
 * the socket, gated by level or VIP. Both store their request on the list model through
 * setBattleParam. The parent field must be set before setInfo, because the chance text and both
 * requests read the piece info through parent.parent.
 */
using UnityEngine;
using SimpleJSON;

public class M_TreasureRobItem : ModelBase
{
	public V_TreasureRobItem Viewer;
	public C_TreasureRobItem Controler;
	public M_TreasureRobList parent;
	/// <summary>
	/// Opponent entry from the last setInfo; both button handlers read its id, level and isnpc.
	/// </summary>
	private JSONNode amyInfo;

	public void init ()
	{
		Viewer.RobBtn.onClick.Add(new EventDelegate(this,"on_RobBtn_click",new EventData(this,null)));
		Viewer.RobTenBtn.onClick.Add(new EventDelegate(this,"on_RobTenBtn_click",new EventData(this,null)));
	}

	public void setInfo (JSONNode info)
	{
		amyInfo = info;
		Viewer.Name.text = info["nickname"];
		Viewer.Level.text = info["level"];
		bool isnpc = info["isnpc"].AsBool;
		// For NPC opponents the text depends on the piece's color; for players it is the same for
		// all.
		if(isnpc){
			int stars = parent.parent.pieceItemInfo["stars"].AsInt;
			int color = parent.parent.pieceItemInfo["color"].AsInt;
			// Colors 3 and 4 use the same text code; any color outside 3 to 7 falls back to star
			// color 3.
			if(color == 3){
				Viewer.Probability.text = _root.getTextColorByStars(color) + _root.getLanguageByCode(10497);
			}else if(color == 4){
				Viewer.Probability.text = _root.getTextColorByStars(color) + _root.getLanguageByCode(10497);
			}else if(color == 5){
				Viewer.Probability.text = _root.getTextColorByStars(color) + _root.getLanguageByCode(10494);
			}else if(color == 6){
				Viewer.Probability.text = _root.getTextColorByStars(color) + _root.getLanguageByCode(10496);
			}else if(color == 7){
				Viewer.Probability.text = _root.getTextColorByStars(color) + _root.getLanguageByCode(10495);
			}else{
				Viewer.Probability.text = _root.getTextColorByStars(3) + _root.getLanguageByCode(10495);
			}
		}else{
			Viewer.Probability.text = _root.getTextColorByStars(5) + _root.getLanguageByCode(10497);
		}
		JSONArray arr = info["hero_ids"] as JSONArray;
		setLineup(arr);
	}

	private void setLineup (JSONArray heroids)
	{
		int len = heroids.Count;
		string[] arr = new string[len];
		int i;
		int heroId;
		for(i = 0;i < len;i++){
			// Entries that are not integers become NULL in the IN list, which matches no row in
			// SQL.
			arr[i] = int.TryParse((string)heroids[i],out heroId) ? heroId.ToString() : "NULL";
		}
		string ids = string.Join(",",arr);
		// Rows come back by gender descending, and only the first three fill the head slots.
		string sql = "SELECT headpic,stars,color FROM sg_hero WHERE id IN( " + ids + ") ORDER BY gender desc";
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		i = 0;
		while(query.Step()){
			if(i < 3){
				int stars = int.Parse(query.GetString("stars"));
				int color = int.Parse(query.GetString("color"));
				Viewer.Icons[i].spriteName = query.GetString("headpic");
				Viewer.IconBgs[i].spriteName = HeroUtil.getEquipIconBgSprite(color);
				Viewer.Icons[i].transform.parent.gameObject.SetActive(true);
			}
			i++;
		}
		query.Release();

		// Hides the slots left unfilled, e.g. two rows leave slot 2 hidden; with three or more
		// rows nothing is hidden.
		for(;i < 3;i++){
			Viewer.Icons[i].transform.parent.gameObject.SetActive(false);
		}
	}

	public void on_RobBtn_click (EventData e)
	{
		C_BattleProxy proxy = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy",proxy);
		JSONNode param = new JSONClass();
		param["code"] = "27-3";
		param["round"].AsInt = 1;
		param["item_id"] = parent.parent.pieceItemInfo["id"];
		param["army_id"] = amyInfo["id"];
		param["level"] = amyInfo["level"];
		param["nickname"] = amyInfo["nickname"];
		param["power"] = string.Empty;
		// Requires the C_Treasure model to be registered when the button is pressed.
		param["currentIndex"].AsInt = (_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getCurrentIndex();
		param["isnpc"].AsInt = amyInfo["isnpc"].AsBool ? 1 : 0;
		param["hero_id"] = amyInfo["hero_id"];
		param["gender"] = amyInfo["gender"];
		(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setBattleParam(param);
		_root.MVCManagerInc.send("C_BattleProxy","get_data",param);
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}

	public void on_RobTenBtn_click (EventData e)
	{
		// Allowed at level 38 or above, or VIP 3 or above; otherwise a system tip is shown and
		// nothing is sent.
		if(_root.UserInfo["level"].AsInt >= 38 || _root.UserInfo["vip"].AsInt >= 3){
			JSONNode param = new JSONClass();
			param["code"] = "27-3";
			param["data"] = new JSONClass();
			// The count is the string "5", which M_TreasureRobList.Php_27_3 compares against to
			// recognise this request.
			param["data"]["count"] = "5";
			param["data"]["item_id"] = parent.parent.pieceItemInfo["id"];
			param["data"]["army_id"] = amyInfo["id"];
			param["data"]["level"] = amyInfo["level"];
			param["data"]["isnpc"].AsInt = amyInfo["isnpc"].AsBool ? 1 : 0;
			(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setBattleParam(param);
			_root.NetProxyInc.send_to_socket_php(param,true);
		}else{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11035));
		}
	}
}
