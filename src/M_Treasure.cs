using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Treasure hub: tab 0 lists the mask treasures (category 1), tab 1 the badges; each treasure has
/// an icon in the icon scroll and a plate with its pieces in the content scroll.
/// </summary>
public class M_Treasure : ModelBase
{
	public V_Treasure Viewer;
	public C_Treasure Controler;
	// sg_item row of the piece the player chose to raid for; read by the raid list rows.
	public JSONNode pieceItemInfo;

	private int currentTab;
	private int currentIndex;
	private List<JSONNode> treasureList;
	private List<C_TreasureIcon> iconList;
	private List<C_TreasurePlate> plateList;
	private C_TreasurePieceInfo pieceInfo;
	private C_TreasureAvoidWar avoidWar;
	// Treasure whose combine was answered; its detail opens after the plate's combine animation.
	private string combinedId;
	private int truceTime;

	// The same fixed treasures TreasureCombineInfo always lists.
	private static readonly string[] fixedIds = {"501301","501302","502301","502302"};

	public void init ()
	{
		iconList = new List<C_TreasureIcon>();
		plateList = new List<C_TreasurePlate>();
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));
		Viewer.AvoidWarBtn.onClick.Add(new EventDelegate(this,"on_AvoidWarBtn_click",new EventData(this,null)));
		Viewer.CombineBtn.onClick.Add(new EventDelegate(this,"on_CombineBtn_click",new EventData(this,null)));
		EventCenter.instance().asyn_add(this,"Php_27_1");
		EventCenter.instance().asyn_add(this,"Php_27_2");
		for(int i = 0;i < Viewer.TabBtns.Length;i++){
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_TabBtn_click",new EventData(this,null,i)));
		}
		setUserInfo();
		initOptionTabRed();
		refreshInfo(0);
	}

	public void Destroy ()
	{
		EventCenter.instance().remove(this,"Php_27_1");
		EventCenter.instance().remove(this,"Php_27_2");
		clearList();
		if(pieceInfo != null) pieceInfo.Destroy();
		if(avoidWar != null) avoidWar.Destroy();
	}

	private void clearList ()
	{
		foreach(C_TreasureIcon c in iconList) c.Destroy();
		foreach(C_TreasurePlate c in plateList) c.Destroy();
		iconList.Clear();
		plateList.Clear();
	}

	public void setUserInfo ()
	{
		JSONNode info = _root.UserInfo;
		Viewer.Power.text = info["strength"];
		Viewer.Copper.text = StringUtil.copperTranslate(info["copper"]);
		Viewer.Gold.text = info["gold"];
	}

	/// <summary>
	/// Red dots on the tabs for treasures whose pieces are all held.
	/// </summary>
	public void initOptionTabRed ()
	{
		_root.combineInfo.refreshData();
		Viewer.MaskRedDot.SetActive(_root.combineInfo.isHasCanCombineMask());
		Viewer.BadgeRedDot.SetActive(_root.combineInfo.isHasCanCombineBadge());
	}

	public int getCurrentIndex ()
	{
		return currentIndex;
	}

	/// <summary>
	/// Rebuilds the current tab's treasures from the bag and selects treasure index.
	/// </summary>
	public void refreshInfo (int index)
	{
		setUserInfo();
		treasureList = loadTreasures(currentTab == 0);
		clearList();
		for(int i = 0;i < treasureList.Count;i++){
			Transform icon = (Transform)Object.Instantiate(Viewer.IconMC);
			icon.parent = Viewer.IconGrid.transform;
			icon.localPosition = Vector3.zero;
			icon.localScale = Vector3.one;
			C_TreasureIcon iconControl = new C_TreasureIcon();
			iconControl.Build(icon.gameObject,this.transform);
			iconControl.Modeler.setInfo(treasureList[i],i,1);
			iconList.Add(iconControl);

			Transform plate = (Transform)Object.Instantiate(Viewer.TreasureMC);
			plate.parent = Viewer.ContentGrid.transform;
			plate.localPosition = Vector3.zero;
			plate.localScale = Vector3.one;
			C_TreasurePlate plateControl = new C_TreasurePlate();
			plateControl.Build(plate.gameObject,this.transform);
			plateControl.Modeler.setInfo(treasureList[i],i);
			plateList.Add(plateControl);
		}
		Viewer.IconGrid.Reposition();
		Viewer.ContentGrid.Reposition();
		selectTreasure(Mathf.Clamp(index,0,Mathf.Max(0,treasureList.Count - 1)));
	}

	/// <summary>
	/// Treasures made from held pieces plus the fixed ones, by stars then id.
	/// </summary>
	private List<JSONNode> loadTreasures (bool mask)
	{
		List<string> ids = new List<string>(fixedIds);
		foreach(Goods piece in _root.BagDataInc.getTreasurePiece()){
			JSONNode row = _root.BagDataInc.getItemInfoById(piece.getItemId().ToString());
			string cid = row == null ? null : (string)row["combine_id"];
			if(!string.IsNullOrEmpty(cid) && !ids.Contains(cid)) ids.Add(cid);
		}
		List<JSONNode> list = new List<JSONNode>();
		foreach(string id in ids){
			JSONNode row = _root.BagDataInc.getItemInfoById(id);
			if(row != null && (row["category"].AsInt == 1) == mask) list.Add(row);
		}
		list.Sort((a,b) => a["stars"].AsInt != b["stars"].AsInt ? a["stars"].AsInt - b["stars"].AsInt : a["id"].AsInt - b["id"].AsInt);
		return list;
	}

	public void selectTreasure (int index)
	{
		currentIndex = index;
		if(index >= iconList.Count) return;
		Viewer.SelectEffect.parent = iconList[index].ViewerGameObj.transform;
		Viewer.SelectEffect.localPosition = Vector3.zero;
		for(int i = 0;i < plateList.Count;i++){
			plateList[i].ViewerGameObj.SetActive(i == index);
		}
	}

	/// <summary>
	/// Opens the piece popup for a piece icon on a plate.
	/// </summary>
	public void showPieceInfo (JSONNode info)
	{
		pieceItemInfo = info;
		if(pieceInfo == null){
			Transform popup = (Transform)Object.Instantiate(Viewer.PieceInfoMC);
			popup.parent = Viewer.PieceInfoParentMc;
			popup.localPosition = Vector3.zero;
			popup.localScale = Vector3.one;
			pieceInfo = new C_TreasurePieceInfo();
			pieceInfo.Build(popup.gameObject,this.transform);
		}
		pieceInfo.ViewerGameObj.SetActive(true);
		pieceInfo.Modeler.setInfo(info);
	}

	/// <summary>
	/// Opens the raid list for pieceItemInfo.
	/// </summary>
	public void openRobList ()
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
		M_TreasureRobList robList = _root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList;
		robList.parent = this;
		robList.setUserInfo();
		getRobList();
	}

	/// <summary>
	/// Asks for the rivals holding pieceItemInfo; the reply goes to M_TreasureRobList.setInfo.
	/// </summary>
	public void getRobList ()
	{
		JSONNode param = new JSONClass();
		// No line names the rival list's code (setInfo reads its armylist): 27-1 is one no other line uses.
		param["code"] = "27-1";
		param["data"] = new JSONClass();
		param["data"]["item_id"] = pieceItemInfo["id"];
		_root.NetProxyInc.send_to_socket_php(param,true);
	}

	public void Php_27_1 (EventData e)
	{
		M_TreasureRobList robList = _root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList;
		if(robList != null) robList.setInfo((e.Data as JSONNode)["content"]);
	}

	/// <summary>
	/// Combines the selected treasure when every piece is held; otherwise says pieces are missing.
	/// </summary>
	public void on_CombineBtn_click (EventData e)
	{
		if(!plateList[currentIndex].Modeler.isEnougth()){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10459));
			return;
		}
		JSONNode param = new JSONClass();
		// No line names the combine's code: 27-2 is one no other line uses.
		param["code"] = "27-2";
		param["data"] = new JSONClass();
		param["data"]["item_id"] = treasureList[currentIndex]["id"];
		_root.NetProxyInc.send_to_socket_php(param,true);
	}

	public void Php_27_2 (EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray,false);
		combinedId = treasureList[currentIndex]["id"];
		plateList[currentIndex].Modeler.showCombineEffect();
	}

	/// <summary>
	/// Called after a plate's combine animation: shows the treasures again and the combined one's detail.
	/// </summary>
	public void showTreasureInfo ()
	{
		initOptionTabRed();
		refreshInfo(currentIndex);
		if(combinedId == null) return;
		C_TreasureInfo info = new C_TreasureInfo();
		_root.MVCManagerInc.add_control("C_TreasureInfo",info);
		info.Modeler.setInfo(_root.BagDataInc.LoadSampleById(combinedId),9);
		combinedId = null;
	}

	/// <summary>
	/// Shows the truce's countdown, from the seconds the truce reply gives.
	/// </summary>
	public void setTruceTime (int seconds)
	{
		truceTime = seconds;
		CancelInvoke("truceCount");
		InvokeRepeating("truceCount",0,1);
	}

	void truceCount ()
	{
		if(truceTime <= 0){
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke("truceCount");
			return;
		}
		Viewer.FreeTime.text = _root.getLanguageByCode(10492) + StringUtil.getFormatTime(truceTime);
		truceTime -= 1;
	}

	/// <summary>
	/// The "Treasure" screen set drops Home, so going back rebuilds it.
	/// </summary>
	public void on_BackBtn_click (EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}

	public void on_TabBtn_click (EventData e)
	{
		int tab = (int)e.Data;
		if(tab == currentTab) return;
		Color labelColor = Viewer.TabLabels[currentTab].color;
		string spriteName = Viewer.TabSprites[currentTab].spriteName;
		Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[tab].spriteName;
		Viewer.TabLabels[currentTab].color = Viewer.TabLabels[tab].color;
		currentTab = tab;
		Viewer.TabSprites[currentTab].spriteName = spriteName;
		Viewer.TabLabels[currentTab].color = labelColor;
		refreshInfo(0);
	}

	public void on_AvoidWarBtn_click (EventData e)
	{
		if(avoidWar == null){
			Transform popup = (Transform)Object.Instantiate(Viewer.AvoidWarMC);
			popup.parent = Viewer.PieceInfoParentMc;
			popup.localPosition = Vector3.zero;
			popup.localScale = Vector3.one;
			avoidWar = new C_TreasureAvoidWar();
			avoidWar.Build(popup.gameObject,this.transform);
		}
		avoidWar.ViewerGameObj.SetActive(true);
	}
}
