/*
 * Model for the six-slot lineup editor. init binds the close button, registers for 18-9 replies
 * and places a draggable card in each slot whose site id is nonzero. Each card is named with that
 * id. On close, the slots are read back into an array by card name. If anything changed, the array
 * is sent as an 18-9 request and the screen closes when the reply arrives. If nothing changed, it
 * closes at once.
 */
using UnityEngine;
using SimpleJSON;

public class M_LineUp : ModelBase {
	public V_LineUp Viewer;
	public C_LineUp Controler;

	public void init(){
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_Close_click", new EventData(this, "Close")));//关闭
		EventCenter.instance().asyn_add(this,"Php_18_9");
		initData();
	}
	
	void Php_18_9(EventData _v) {
		// Code 0 means the lineup was saved, and the returned site array replaces
		// UserInfo["site"]. In both outcomes a tip is shown and the controller is removed.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0) { //阵型保存成功
			JSONNode userXmlObj = (_v.Data as JSONNode)["content"];
			_root.UserInfo["site"] = userXmlObj["userinfo"]["site"];
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10266));
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10267));
		}
		_root.MVCManagerInc.del_control("C_LineUp");
	}
	
	void on_Close_click(EventData e)
	{
		JSONArray arr = new JSONArray();
		JSONArray CurrentSites = _root.UserInfo["site"].AsArray;
		bool ifNeedSend = false;
		for (int i =0 ; i< 6 ; i++){
			// A slot counts as filled only when it has a second child, whose name is the hero id
			// set in initData. Otherwise the slot reads "0".
			if (Viewer.HeroLineupObj[i].childCount > 1) {
				arr[i] = Viewer.HeroLineupObj[i].GetChild(1).name;
			}
			else {
				arr[i] = "0";
			}
			// For example, if the stored site[2] is "0" but a card named "12" was dropped into
			// slot 2, the values differ and a save is needed.
			if (CurrentSites[i].ToString() != arr[i].ToString())
            {
				ifNeedSend = true;
			}
		}
		if(ifNeedSend)
		{
			JSONNode sendObj = new JSONClass();
			sendObj["code"] = "18-9";
			sendObj["data"] = new JSONClass();
			sendObj["data"]["site"] = arr;
            _root.NetProxyInc.send_to_socket_php(sendObj);
		}
		else
		{
			// With nothing changed, no request is sent and the screen closes straight away.
			_root.MVCManagerInc.del_control("C_LineUp");
		}
	}

	void initData () {
		JSONArray arr = _root.UserInfo["site"].AsArray;
        for (int i = 0; i < 6; i++) {
			// A site value of 0 means an empty slot, and no card is created for it.
			if (arr[i].AsInt != 0) {
				Transform tempTrsf = Instantiate(Viewer.LineupDragItem) as Transform;
				tempTrsf.parent = Viewer.HeroLineupObj[i];
				// The card's name holds the site id so that on_Close_click can read the lineup
				// back from the hierarchy.
				tempTrsf.gameObject.name = arr[i];
				tempTrsf.localScale =UnityEngine.Vector3.one;
				tempTrsf.localPosition = Vector3.zero;
				LineupDrop item = tempTrsf.GetComponent<LineupDrop>();
				item.SetParentPanel(Viewer.DragParentPanel, _root);
				item.initData(_root.heroService.getLineupHeroBySampleId(arr[i]));
			}
		}
	}

	/// <summary>
	/// Switches to the alternate background. It hides the squad background, sets the panel height
	/// to 670 and shows the copy background.
	/// </summary>
	public void setCopyBg()
	{
		Viewer.SquadBg.SetActive(false);
        Viewer.Bg.height = 670;
		Viewer.CopyBg.SetActive(true);
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this,"Php_18_9");
		// Releases the "Lineup" texture group that the cards loaded their portraits into.
		SceneConfig.instance().ReleaseTexture("Lineup");
	}
}
