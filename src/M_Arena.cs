/*
 * Drives the arena screen, with four tabs that each fill one shared grid: the arena opponents, the
 * ranking, the prestige exchange shop and the arena reward list. Each tab sends a request with a
 * code such as 28-5, and the matching Php_ listener registered in init turns the reply into row
 * controllers. Each list builder first empties controlList, so the grid only ever holds rows for
 * the latest reply. Row models call back into this model: they open the buy window, record which
 * reward row was claimed, and arm the one-shot squad view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_Arena : ModelBase
{
	/// @ViewerType.C V_Arena
	public V_Arena Viewer;
	
	/// @ControlerType.C C_Arena
	public C_Arena Controler;
	
	/// <summary>
	/// Set by an arena row just before it asks for another player's squad; Php_18_20 acts on a
	/// reply only while this is true.
	/// </summary>
	public bool viewOtherSquadListen = false;
	private int currentTab;
	/// <summary>
	/// Controllers for the rows now in the grid, in display order; Php_12_9 indexes into it with
	/// m_index.
	/// </summary>
	private List<ControlBase> controlList;
	
	private Vector3 prestigeCenterPos = new Vector3 (55, -214, 0);
	private Vector3 prestigeLeftPos = new Vector3 (-88, -214, 0);
	/// <summary>
	/// Position in controlList of the reward row whose claim was last sent, set through
	/// setGetRewardIndex.
	/// </summary>
	private int m_index;
	/// <summary>
	/// True only while the reward tab is selected; it decides whether a reward list reply rebuilds
	/// the grid or only refreshes the red dot.
	/// </summary>
	private bool isComingRewardList;
	
	/// <summary>
	/// Starts on tab 0, which is the opponents list that getArenaList requests at the end of this
	/// method.
	/// </summary>
	public void init ()
	{
		controlList = new List<ControlBase> ();
		currentTab = 0;
		Viewer.Des.SetActive (true);
		Viewer.CountDown.gameObject.SetActive (true);
		Viewer.ExchangePrestige.gameObject.SetActive (false);
		for (int i=0; i<Viewer.TabBtns.Length; i++) {
			Viewer.TabBtns [i].onClick.Add (new EventDelegate (this, "on_TabBtn_click", new EventData (this, null, i)));
		}		
		Viewer.BackBtn.onClick.Add (new EventDelegate (this, "on_BackBtn_click", new EventData (this, null)));
		Viewer.MailBtn.onClick.Add (new EventDelegate (this, "on_MailBtn_click", new EventData (this, null)));
		// These seven listener names must match the removals in Destroy one for one, or a closed
		// screen would keep receiving replies.
		EventCenter.instance ().asyn_add (this, "Php_28_2");
		EventCenter.instance ().asyn_add (this, "Php_28_3");
		EventCenter.instance ().asyn_add (this, "Php_28_4");
		EventCenter.instance ().asyn_add (this, "Php_28_5");
		EventCenter.instance ().asyn_add (this, "Php_28_6");
		EventCenter.instance ().asyn_add (this, "Php_18_20");
		EventCenter.instance ().asyn_add (this, "Php_12_9");
		setUserInfo ();
		getArenaList ();
		setRedInfo ();
	}
	
	public void Destroy ()
	{
		EventCenter.instance ().remove (this, "Php_28_2");
		EventCenter.instance ().remove (this, "Php_28_3");
		EventCenter.instance ().remove (this, "Php_28_4");
		EventCenter.instance ().remove (this, "Php_28_5");
		EventCenter.instance ().remove (this, "Php_28_6");
		EventCenter.instance ().remove (this, "Php_18_20");
		EventCenter.instance ().remove (this, "Php_12_9");
	}
	
	/// <summary>
	/// Sets the mail dot from the mail counter, which stays unchanged when the counter key is
	/// absent. On a first visit (isFirstGoToArena == 0) the reward dot is shown with no request.
	/// Otherwise the reward list is fetched, and because isComingRewardList is false, Php_28_6 only
	/// updates the dot.
	/// </summary>
	private void setRedInfo ()
	{
		JSONNode temInfo = _root.RedModeulesInfo;
		if (temInfo ["mail"] != null) {
			bool showRedDot = temInfo ["mail"].AsInt > 0;
			Viewer.MailRedObj.SetActive (showRedDot);
		}
		
		if (SceneConfig.instance().isFirstGoToArena == 0) {
			Viewer.RewardRedDot.SetActive(true);
		} else {
			getRewardList();
		}

	}
	
	public void setUserInfo ()
	{
		JSONNode temInfo = _root.UserInfo;
		Viewer.Copper.text = StringUtil.copperTranslate(temInfo ["copper"].Value);
		Viewer.Gold.text = temInfo ["gold"];
		Viewer.Power.text = temInfo ["strength"];
		Viewer.ExchangePrestige.text = temInfo ["prestige"];
		
		// The label shows the count of the first stack returned for item 60018, or 0 when the bag
		// has none.
		List<Goods> temGoods = _root.BagDataInc.getGoodsByItemId(60018);
		int temCount = 0;
		if(temGoods != null && temGoods.Count > 0) {
			temCount = temGoods[0].getCount();
		}		
		Viewer.HeroJingHuaValue.text = temCount.ToString ();
	}
	
	//查看主角布阵
	private void Php_18_20 (EventData _v)
	{
		// Clearing the flag before building means one armed request opens exactly one squad view,
		// and any other 18-20 reply is ignored.
		if (!viewOtherSquadListen)
			return;
		viewOtherSquadListen = false;
		
		C_Squad control = new C_Squad ();
		control.BuildViewOtherSquad ();	
		control.ViewOtherModeler.initData (_v.Data as JSONNode);
	}
	
	private void getExchangeList ()
	{
		JSONNode info = new JSONClass ();
		info ["code"] = "28-2";
		info ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	public void Php_28_2 (EventData e)
	{
		// Rebuilds the grid as shop rows from the content array.
		JSONNode JN = ((JSONNode)e.Data);
		JSONArray rawList = JN ["content"] as JSONArray;
		StartCoroutine (initExchangeList (rawList));
	}
	
	public void getExchangeProp (int id, int nums)
	{
		JSONNode info = new JSONClass ();
		info ["code"] = "28-3";
		info ["data"] = new JSONClass ();
		info ["data"] ["shopid"].AsInt = id;
		info ["data"] ["nums"].AsInt = nums;
		
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	public void Php_28_3 (EventData e)
	{
		// Handles a purchase reply: it redraws the shop from the refreshed list and updates the
		// bag. It then shows a tip for only the first reward item. For example, with count "5" and
		// name "Potion", $X$ becomes 5 and $N$ becomes Potion in the language string.
		JSONNode JN = ((JSONNode)e.Data);
		JSONNode result = JN ["content"];
		JSONArray refreshList = result ["refresh"] as JSONArray;
		StartCoroutine (initExchangeList (refreshList));
		
		RewardData rwdata = new RewardData ();
		rwdata.init (_root, result ["rewards"]);
		_root.BagDataInc.analyseArrayDatas (result ["itemlist"] as JSONArray, false);
		
		List<JSONNode> rewardNodes = rwdata.getRewardItems ();
		if (rewardNodes.Count > 0) {
			string temName = (string)rewardNodes [0] ["name"];
			string temCount = (string)rewardNodes [0] ["count"];
			string temMsg = _root.getLanguageByCode (10044);
			temMsg = temMsg.Replace ("$X$", temCount).Replace ("$N$", temName);
			SceneConfig.instance ().show_systemTips (temMsg);
		}

		// The purse is refreshed first, so setUserInfo re-reads the user info after it.
		_root.RefreshPurse (result ["purse"], false);
		setUserInfo ();
	}
	
	private void getArenaRanking ()
	{
		JSONNode info = new JSONClass ();
		info ["code"] = "28-4";
		info ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	/// <summary>
	/// Same as Php_28_5 but passes list type 2, so the rows show a lineup button and a rank tint
	/// instead of a fight button.
	/// </summary>
	public void Php_28_4 (EventData e)
	{
		JSONNode JN = ((JSONNode)e.Data);
		JSONNode result = JN ["content"];
		Viewer.Ranking.text = (string)result ["my"] ["tranking"];
		Viewer.Prestige.text = (string)result ["my"] ["prestige"];
		Viewer.ExchangePrestige.text = (string)result ["my"] ["prestige"];
		StartCoroutine (initArenaList (result ["top"] as JSONArray, result ["my"] ["tranking"].AsInt, 2));
	}
	
	private void getArenaList ()
	{
		JSONNode info = new JSONClass ();
		info ["code"] = "28-5";
		info ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	public void Php_28_5 (EventData e)
	{
		JSONNode JN = ((JSONNode)e.Data);
		JSONNode result = JN ["content"];
		Viewer.Ranking.text = (string)result ["my"] ["tranking"];
		Viewer.Prestige.text = (string)result ["my"] ["prestige"];
		Viewer.ExchangePrestige.text = (string)result ["my"] ["prestige"];
		// List type 1 makes each row offer a fight, and the row whose rank equals the player's own
		// rank is highlighted.
		StartCoroutine (initArenaList (result ["top"] as JSONArray, result ["my"] ["tranking"].AsInt, 1));
	}
	
	private void getRewardList ()
	{
		JSONNode info = new JSONClass ();
		info ["code"] = "28-6";
		info ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	public void Php_28_6 (EventData e)
	{
		// Always refreshes the first-visit flag and the red dot, but only rebuilds the grid when
		// the reward tab is the one showing.
		JSONNode JN = ((JSONNode)e.Data);
		JSONNode result = JN ["content"];
		JSONArray rawList = result["arenashoplist"] as JSONArray;
		
		setIsFirstGoToArenaReward();
		setRewardListRedDot(rawList);
		
		if (isComingRewardList) {			
			StartCoroutine (initRewardList (rawList));
		}
	}
	
	/// <summary>
	/// The dot is on if at least one entry is "completed" (claimable), and off for an empty list or
	/// when none is.
	/// </summary>
	private void setRewardListRedDot(JSONArray jsonArray) {
		foreach(JSONNode node in jsonArray) {
			if(node["status"].Value == "completed") {
				Viewer.RewardRedDot.SetActive(true);
				return;
			}			
		}

		Viewer.RewardRedDot.SetActive(false);
	}
	
	/// <summary>
	/// The reward rows were built in sorted order with their position passed as an index. That
	/// index came back through setGetRewardIndex before the 12-9 request, so controlList[m_index]
	/// is the claimed row, as long as the grid still holds the reward list. The row's button is set
	/// to finished without rebuilding the list.
	/// </summary>
	public void Php_12_9 (EventData e)
	{
		JSONNode JN = ((JSONNode)e.Data);
		JSONNode result = JN ["content"];
		RewardData rwdata = new RewardData ();
		rwdata.init (_root, result ["rewards"]);
		_root.RefreshPurse (result ["purse"], false);
		showSignInRewardPanel (rwdata);
		setUserInfo ();
		JSONArray config = result["arenashoplist"] as JSONArray;
		List<JSONNode> tempList = sortListByStatus(config);
		
		(controlList[m_index] as C_ArenaExchange).Modeler.refreshBtnStatus("finished");
	}
	
	public void setGetRewardIndex(int index) {
		m_index = index;
	}
	
	public void on_BackBtn_click (EventData e)
	{
		// Leaves the arena by opening the controller configured under "Activity".
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
	}
	
	public void on_MailBtn_click (EventData e)
	{
		// When the mail module is off, only a tip is shown. Otherwise mail opens on tab 1, and
		// both the dot and the stored mail counter are cleared.
		if(!_root.Modules["mail"].AsBool) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		C_Mail control = new C_Mail ();
		control.Modeler.setCurrentTab (1);
		_root.MVCManagerInc.add_control ("C_Mail", control);
		Viewer.MailRedObj.SetActive (false);
		_root.RedModeulesInfo ["mail"].AsInt = 0;
	}
	
	/// <summary>
	/// Called by a shop row that passed its stock and level checks. It builds the buy window under
	/// the UI root and hands it that row's item data, including the name the row added.
	/// </summary>
	public void propExchangeClick (JSONNode info)
	{
		Transform temTrans = Instantiate (Viewer.ExchangeProp) as Transform;
		temTrans.parent = _root.NGUIRoot.transform;
		temTrans.localPosition = Vector3.zero;
		temTrans.localScale = Vector3.one;
		C_BuyProp temControl = new C_BuyProp ();
		_root.MVCManagerInc.add_control ("C_BuyProp", temControl);
		temControl.Build (temTrans.gameObject, this.transform);
		temControl.Modeler.setArenaInfo (info);
	}
	
	/// <summary>
	/// Destroys every row controller, then detaches the grid's children, so each rebuild starts
	/// from an empty grid and an empty controlList.
	/// </summary>
	private void cleanList ()
	{
		int tempNum = controlList.Count;
		for (int i=0; i<tempNum; i++) {
			ControlBase temControl = controlList [i];
			temControl.Destroy ();
		}
		controlList.Clear ();
		Viewer.Grid.transform.DetachChildren ();
	}
	
	IEnumerator initArenaList (JSONArray datas, int rank, int mType)
	{
		cleanList ();
		int len = datas.Count;
		Transform parentMc = this.Viewer.Grid.transform;
		for (int i=0; i<len; i++) {
			Transform tempMc = Instantiate (Viewer.ArenaItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			C_ArenaItem tempControl = new C_ArenaItem ();
			tempControl.Build (tempMc.gameObject, this.transform);
			tempControl.Modeler.setInfo (datas [i], rank, mType);			
			controlList.Add (tempControl);
		}
		Viewer.Grid.Reposition ();
		// The scroll position is reset one frame after Reposition, once the new rows are laid out.
		yield return new WaitForEndOfFrame ();
		Viewer.ScrollView.ResetPosition ();
	}
	
	IEnumerator initExchangeList (JSONArray datas)
	{
		cleanList ();
		int len = datas.Count;
		// The player level is passed to each row so it can lock items whose required level is
		// higher.
		int nowlevel = _root.UserInfo ["level"].AsInt;
		Transform parentMc = this.Viewer.Grid.transform;
		for (int i=0; i<len; i++) {
			Transform tempMc = Instantiate (Viewer.ExchangeItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			C_ArenaExchange tempControl = new C_ArenaExchange ();
			tempControl.Build (tempMc.gameObject, this.transform);
			tempControl.Modeler.setInfo (datas [i], nowlevel);			
			controlList.Add (tempControl);
		}
		Viewer.Grid.Reposition ();
		yield return new WaitForEndOfFrame ();
		Viewer.ScrollView.ResetPosition ();
	}
	
	IEnumerator initRewardList (JSONArray datas)
	{
		cleanList ();
		
		// Rows are built in sorted order and given their position i, which is the index Php_12_9
		// later uses in controlList.
		List<JSONNode> tempList = sortListByStatus (datas);
		
		int len = tempList.Count;
		int nowlevel = _root.UserInfo ["level"].AsInt;
		Transform parentMc = this.Viewer.Grid.transform;
		for (int i=0; i<len; i++) {
			Transform tempMc = Instantiate (Viewer.ExchangeItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			C_ArenaExchange tempControl = new C_ArenaExchange ();
			tempControl.Build (tempMc.gameObject, this.transform);
			tempControl.Modeler.setArenaRewardListInfo (tempList [i], i);			
			controlList.Add (tempControl);
		}
		Viewer.Grid.Reposition ();
		yield return new WaitForEndOfFrame ();
		Viewer.ScrollView.ResetPosition ();
	}
	
	/// <summary>
	/// Keeps the relative order of entries inside each group and orders the groups completed, then
	/// inprogress, then finished. For example, statuses [finished, completed, other, inprogress]
	/// give [completed, inprogress, finished]. Entries with any other status are dropped.
	/// </summary>
	private List<JSONNode> sortListByStatus(JSONArray jsonArray) {
		List<JSONNode> tempList = new List<JSONNode>();
		List<JSONNode> tempList1 = new List<JSONNode>();
		List<JSONNode> tempList2 = new List<JSONNode>();
		int len = jsonArray.Count;
		string tempStatus;
		for(int i = 0; i < len; i++) {
			tempStatus = jsonArray[i]["status"].Value;
			if(tempStatus == "completed") {
				tempList.Add(jsonArray[i]);
			} else if(tempStatus == "inprogress") {
				tempList1.Add(jsonArray[i]);
			} else if(tempStatus == "finished") {
				tempList2.Add(jsonArray[i]);
			}
		}
		
		tempList.AddRange(tempList1);
		tempList.AddRange(tempList2);
		return tempList;
	}
	
	public void on_TabBtn_click (EventData e)
	{
		int selectTab = (int)(e.Data);
		// Clicking the tab that is already selected does nothing, so its list is not requested
		// again.
		if (selectTab != currentTab) {
			setTab (selectTab);
			switch (selectTab) {
			case 0:
				isComingRewardList = false;
				getArenaList ();
				// Opponent and ranking rows use a 190-unit cell height, while shop and reward rows
				// use 137.
				Viewer.Grid.cellHeight = 190;
				Viewer.Des.SetActive (true);
				Viewer.CountDown.gameObject.SetActive (true);
				Viewer.ExchangePrestige.gameObject.SetActive (false); 
				Viewer.ExchangePrestige.transform.localPosition = prestigeCenterPos;
				Viewer.HeroJingPoObj.SetActive (false);
				break;
			case 1:
				isComingRewardList = false;
				getArenaRanking ();
				Viewer.Grid.cellHeight = 190;
				Viewer.Des.SetActive (true);
				Viewer.CountDown.gameObject.SetActive (false);
				Viewer.ExchangePrestige.gameObject.SetActive (false);
				Viewer.HeroJingPoObj.SetActive (false);
				break;
			case 2:
				isComingRewardList = false;
				getExchangeList ();
				Viewer.Grid.cellHeight = 137;
				Viewer.Des.SetActive (false);
				Viewer.CountDown.gameObject.SetActive (false);
				Viewer.ExchangePrestige.gameObject.SetActive (true); 
				Viewer.ExchangePrestige.transform.localPosition = prestigeLeftPos;
				// At level 60 or above, the extra item display is shown and prestige shifts left
				// to make room. Below that, prestige stays centred.
				if (_root.UserInfo ["level"].AsInt >= 60) {
					Viewer.HeroJingPoObj.SetActive (true);
				} else {
					Viewer.ExchangePrestige.transform.localPosition = prestigeCenterPos;
				}
				break;
			case 3:
				isComingRewardList = true;
				getRewardList();
				Viewer.Grid.cellHeight = 137;
				Viewer.Des.SetActive (false);
				Viewer.CountDown.gameObject.SetActive (false);
				Viewer.ExchangePrestige.gameObject.SetActive (true);
				Viewer.ExchangePrestige.transform.localPosition = prestigeCenterPos;
				Viewer.HeroJingPoObj.SetActive (false);	
				break;
			}
		}
	}
	
	/// 设置第一次进入斗技场奖励领取页开关
	private void setIsFirstGoToArenaReward() {
		// On a first visit, flips the flag to 1 locally and stores it on the server under config
		// key isfirstgotoarena through request 11-8. Either way, setRewardListRedDot runs next and
		// decides the final dot state.
		if(SceneConfig.instance().isFirstGoToArena == 0) {
			SceneConfig.instance().isFirstGoToArena = 1;
			JSONNode tempConfig = new JSONClass();
			tempConfig["isfirstgotoarena"] = "1";
			JSONNode temReq = new JSONClass();
			temReq["code"] = "11-8";
			temReq["data"]["config"] = tempConfig;
			_root.NetProxyInc.send_to_socket_php(temReq, true);
		} else {
			Viewer.RewardRedDot.SetActive(false);
		}
	}
	
	/// <summary>
	/// Swaps styles between the old and new tab: the old tab takes the new tab's unselected sprite
	/// and colour, and the new tab takes the saved selected ones. For example, going from 0 to 2
	/// restyles tab 0 as tab 2 was and tab 2 as tab 0 was.
	/// </summary>
	private void setTab (int selectTab)
	{
		Color temSelectLabelColor = Viewer.TabLabels [currentTab].color;
		string temSpriteName = Viewer.TabSprites [currentTab].spriteName;
		
		Viewer.TabSprites [currentTab].spriteName = Viewer.TabSprites [selectTab].spriteName;
		Viewer.TabLabels [currentTab].color = Viewer.TabLabels [selectTab].color;
		
		currentTab = selectTab;
		
		Viewer.TabSprites [currentTab].spriteName = temSpriteName;
		Viewer.TabLabels [currentTab].color = temSelectLabelColor;
	}
	
	private void showSignInRewardPanel (RewardData rewardData)
	{
		// Builds the reward popup under the scene's UI root and registers it with the MVC manager
		// before filling it with the claimed rewards.
		Transform temTrans = Instantiate (Viewer.SignRewardPanelTrsf) as Transform;
		temTrans.parent = SceneConfig.instance ().NGUIRoot;
		temTrans.localPosition = Vector3.zero;
		temTrans.localScale = Vector3.one;
		C_RewardWindow control = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", control);
		control.Build (temTrans.gameObject, this.transform);
		control.Modeler.setInfo (rewardData);
	}
}
