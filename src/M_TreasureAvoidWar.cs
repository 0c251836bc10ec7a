using UnityEngine;
using SimpleJSON;

/// <summary>
/// Truce popup: a truce card or gold buys a truce, whose countdown the treasure screen shows.
/// </summary>
public class M_TreasureAvoidWar : ModelBase
{
	public V_TreasureAvoidWar Viewer;
	public C_TreasureAvoidWar Controler;

	public void init ()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.AvoidWarCardBtn.onClick.Add(new EventDelegate(this,"on_Truce_click",new EventData(this,null,"1")));
		Viewer.GoldBtn.onClick.Add(new EventDelegate(this,"on_Truce_click",new EventData(this,null,"2")));
		EventCenter.instance().asyn_add(this,"Php_27_4");
	}

	public void on_CloseBtn_click (EventData e)
	{
		Viewer.gameObject.SetActive(false);
	}

	/// <summary>
	/// Type 1 uses a truce card, type 2 pays gold.
	/// </summary>
	public void on_Truce_click (EventData e)
	{
		JSONNode param = new JSONClass();
		// No line names the truce's code: 27-4 is one no other line uses.
		param["code"] = "27-4";
		param["data"] = new JSONClass();
		param["data"]["type"] = (string)e.Data;
		_root.NetProxyInc.send_to_socket_php(param,true);
	}

	public void Php_27_4 (EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray,false);
		_root.RefreshPurse(content["purse"],false);
		M_Treasure treasure = _root.MVCManagerInc.get_model("C_Treasure") as M_Treasure;
		treasure.setUserInfo();
		treasure.setTruceTime(content["userinfo"]["truceremainseconds"].AsInt);
		Viewer.gameObject.SetActive(false);
	}

	void OnDestroy ()
	{
		EventCenter.instance().remove(this,"Php_27_4");
	}
}
