/*
 * Money tree activity panel: start sends a "17-4" battle request for activity copy "300001"
 * through C_BattleProxy, close removes that proxy and this controller, and setInfo fills the
 * damage and copper labels.
 */
using UnityEngine;
using SimpleJSON;

public class M_MoneyTree : ModelBase {

	public V_MoneyTree Viewer;
	public C_MoneyTree Controler;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		Viewer.StartBtn.onClick.Add(new EventDelegate(this, "on_start_click", new EventData(this, null)));
	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_BattleProxy");
		_root.MVCManagerInc.del_control("C_MoneyTree");
	}
	
	public void on_start_click(EventData e)
	{
		JSONNode json = new JSONClass();
		json["code"] = "17-4";
		json["round"].AsInt = 1;
		json["activitycopy_id"] = "300001";
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", json);
	}
	
	public void setInfo(string info)
	{
		string[][] strLs = StringUtil.str2Array(info);
		// Row i fills label pair i: column 0 is damage and column 1 copper with a localized
		// prefix; the row count must not exceed the label arrays.
		for (int i = 0; i < strLs.Length; i++)
		{
			Viewer.HurtValues[i].text = strLs[i][0];
			Viewer.AccumulateCoppers[i].text = _root.getLanguageByCode(11093) + strLs[i][1];	
		}
	}
}
