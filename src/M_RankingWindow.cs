/*
 * Drives the ranking screen by requesting one ranking at a time and rebuilding a scrolling list
 * from the reply. init subscribes to the eight reply events, and setView picks the compact window
 * prefab or the full tabbed one. A tab click or setRankingType stores the type and sends request
 * 40-n. The matching Php_40_n handler fills the list from that type's row template, keeping each
 * C_RankingItem in controlList so the next reply can destroy it.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_RankingWindow : ModelBase
{
	public V_RankingWindow Viewer = null;
	public C_RankingWindow Controler = null;
	public delegate void OnCloseClick ();
	public OnCloseClick OnClose;

	/// <summary>
	/// When true, some reply handlers also fill the own-score labels.
	/// </summary>
	private bool isWindow = false;
	/// <summary>
	/// Ranking type 1 to 8, or 0 before one is chosen; every row built gets it.
	/// </summary>
	private int type = 0;
	private List<C_RankingItem> controlList = null;

	public M_RankingWindow ()
	{
	}
	
	/// <summary>
	/// Must run before any reply reaches setList, which uses controlList.
	/// </summary>
	public void init ()
	{
		this.controlList = new List<C_RankingItem>();
		 EventCenter.instance().asyn_add(this,"Php_40_1");
		EventCenter.instance().asyn_add(this,"Php_40_2");
		EventCenter.instance().asyn_add(this,"Php_40_3");
		EventCenter.instance().asyn_add(this,"Php_40_4");
		EventCenter.instance().asyn_add(this,"Php_40_5");
		EventCenter.instance().asyn_add(this,"Php_40_6");
		EventCenter.instance().asyn_add(this,"Php_40_7");
      	EventCenter.instance().asyn_add(this,"Php_40_8");
	}

	public void Destroy () {
	    EventCenter.instance().remove(this,"Php_40_1");
		EventCenter.instance().remove(this,"Php_40_2");
		EventCenter.instance().remove(this,"Php_40_3");
		EventCenter.instance().remove(this,"Php_40_4");
		EventCenter.instance().remove(this,"Php_40_5");
		EventCenter.instance().remove(this,"Php_40_6");
		EventCenter.instance().remove(this,"Php_40_7");
		EventCenter.instance().remove(this,"Php_40_8");
	}
	/// <summary>
	/// ShowView also sets this.Viewer, so view fields are read only after it. Only the window
	/// variant wires the close button. Only the full variant wires the tabs and shows the player's
	/// strength, copper and gold.
	/// </summary>
	public void setView (bool isWindow) {
		if (isWindow) {
			this.isWindow = true;
			this.Controler.ShowView("V_RankingWindow");

			this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
			isWindow = true;
		} else {
			this.Controler.ShowView("V_Ranking");
			int length = this.Viewer.TabBtns.Length;
			for (int i = 0; i < length; i++) {
				this.Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_tab_click",new EventData(this,null,i)));
			}
			this.Viewer.FightPower.text = (string)_root.UserInfo["strength"];
			this.Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
			this.Viewer.Gold.text = (string)_root.UserInfo["gold"];
		}
	}
	
	public void on_close_click (EventData e)
	{
		if (OnClose != null) {
			OnClose ();
		}
		_root.MVCManagerInc.del_control ("C_RankingWindow");
	}
	/// <summary>
	/// Tab i selects type i + 1, and re-clicking the current type does nothing. The highlight moves
	/// 120 units per tab from x = -195, so the third tab sits at x = 45.
	/// </summary>
	public void on_tab_click (EventData e) {
		int index = (int)e.Data + 1;
		if(index != this.type) {
			setRankingType(index);
			this.Viewer.LightBg.transform.localPosition = new Vector3(-195 + 120 * (index-1),326,0);
		}
	}

	/// <summary>
	/// The list changes only when the reply arrives. Types outside 1 to 8 are stored but send
	/// nothing.
	/// </summary>
	public void setRankingType(int mType) {
		this.type = mType;
		switch(this.type) {
		case 1:
            getData("40-1");
			break;
		case 2:
			getData("40-2");
			break;
		case 3:
            getData("40-3");
			break;
		case 4:
			getData("40-4");
			break;
		case 5:
            getData("40-5");
			break;	
		case 6:
			getData("40-6");
			break;
		case 7:
            getData("40-7");
			break;	
		case 8:
			getData("40-8");
			break;
		}
	}

	private void getData (string code)
	{
		JSONNode node = new JSONClass();
		node["code"] = code;
		node["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (node, true);
	}

	/// <summary>
	/// Each handler reads its array under its own key and builds rows from its type's template,
	/// using this.type as it stands when the reply arrives. It then shows the player's own ranking,
	/// with "0" replaced by language text 10625.
	/// </summary>
	public void Php_40_1 (EventData e)
	{
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["strengthlist"]) as JSONArray,this.Viewer.FightRankingItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			this.Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
		
	}

	public void Php_40_2 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["levellist"]) as JSONArray,this.Viewer.LevelRankingItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
	}

	public void Php_40_3 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		JSONArray datalist = (node["teamlist"]) as JSONArray;
		this.setList(datalist,this.Viewer.GuildRankItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			this.Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
		
		// Blanks the own-score labels so text from a previous type does not remain.
		if(this.isWindow) {
			this.Viewer.OwnLabel.text = string.Empty;
			this.Viewer.OwnTip.text = string.Empty;
		}
	}

	public void Php_40_4 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["copylist"]) as JSONArray,this.Viewer.CopyRankItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
		
		// Only in the window, copy, tower and contest replies show the player's own value under a
		// language-coded caption.
		if(this.isWindow) {
			this.Viewer.OwnLabel.text = _root.getLanguageByCode(10627) + ":";
			this.Viewer.OwnTip.text = (string)node["stars"];
		}
	}

	public void Php_40_5 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["towerlist"]) as JSONArray,this.Viewer.TowerRankItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
		
		if(this.isWindow) {
			Viewer.OwnLabel.text = _root.getLanguageByCode(10626) + ":";
			Viewer.OwnTip.text = (string)node["maxtower"];
		}
	}

	public void Php_40_6 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["arenalist"]) as JSONArray,this.Viewer.ArenaRankingItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			this.Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
	}

	public void Php_40_7 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["petlist"]) as JSONArray,this.Viewer.PetRankingItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
	}

	public void Php_40_8 (EventData e) {
		JSONNode node = (e.Data as JSONNode)["content"];
		this.setList((node["assaultlist"]) as JSONArray,this.Viewer.ContestRankItem);
		string r = (string)node["ranking"];
		this.Viewer.Ranking.text = r;
		if(r == "0") {
			Viewer.Ranking.text = _root.getLanguageByCode(10625);
		}
		if(this.isWindow) {
			this.Viewer.OwnLabel.text = _root.getLanguageByCode(10349) + ":";
			this.Viewer.OwnTip.text = (string)node["score"];
		}
	}

	/// <summary>
	/// Destroys each row controller, then detaches whatever remains under the grid so the next
	/// Reposition sees only new rows.
	/// </summary>
	private void clearList() {
		C_RankingItem item;
		int length = this.controlList.Count;
		for(int i = 0; i < length; i++) {
			item = this.controlList[i];
			item.Destroy();
		}
		this.Viewer.Grid.transform.DetachChildren();
		this.controlList.Clear();
	}

	/// <summary>
	/// Clears old rows first, so an empty array leaves an empty grid. A missing or non-array key
	/// yields null, and Count then throws.
	/// </summary>
	private void setList(JSONArray datalist,Transform item) {
		this.clearList();

		int length = datalist.Count;
		Transform _parent = this.Viewer.Grid.transform;
		for(int i = 0; i < length; i ++) {
			Transform trans = (GameObject.Instantiate(item)) as Transform;
			// Position and scale are reset after parenting; the grid's Reposition then places each
			// row.
			trans.parent = _parent;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			C_RankingItem control = new C_RankingItem();
			control.Build(trans.gameObject,this.transform);
			// The row gets the zero-based position i; from it the row picks its badge and, for
			// types 4 to 8, its shown rank i + 1.
			control.Modeler.setInfo(datalist[i],this.type,i);
			this.controlList.Add(control);
		}
		this.Viewer.Grid.Reposition();
		this.Viewer.ScrollView.ResetPosition();
	}
	
	
}
