/*
 * Drives the trial-tower screen by sending tower requests with codes 33-x through NetProxyInc and
 * handling the replies that come back through EventCenter. Each reply handler sets tag and calls
 * initData. initData parses the usertower block into fields, rebuilds or scrolls the tower markers
 * depending on tag, and refreshes the challenge indicators, sweep controls, mystery items and the
 * current layer read from the local sg_tower SQLite table. Button clicks either change panels
 * directly or open a TipPanel whose confirm button sends the matching request, so the screen is
 * only refreshed when a reply arrives. PointList holds the on-screen layer markers bottom-up, with
 * index 0 being the layer that can be challenged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class M_TrialTower : ModelBase {

	public V_TrialTower Viewer;
	public C_TrialTower Controler;

	/// <summary>
	/// C_TrialRewardItem controllers created by Php_33_12 for the tower reward window;
	/// destroyRewardItem destroys them and empties the list when that window closes.
	/// </summary>
	private ArrayList controlerList = new ArrayList();
	/// <summary>
	/// The most recent mysterydata array from usertower; a non-empty array rebuilds the mystery
	/// layer items.
	/// </summary>
	private SimpleJSON.JSONArray mysteryData = new SimpleJSON.JSONArray();
	/// <summary>
	/// TrialMysteryItem entries that are destroyed and cleared when the mystery panel closes and
	/// after a 33-7 reply.
	/// </summary>
	private ArrayList trialMysteryItemList = new ArrayList();
	/// <summary>
	/// TrialRewardItemChild entries that destroyGetReward destroys before the reward box panel is
	/// refilled.
	/// </summary>
	private ArrayList getRewardItem = new ArrayList();

	/// <summary>
	/// Parsed by initData from usertower: currentLayer from tower_id, maxLayer from max_tower_id,
	/// FreeReset from remainfreeresets and moneyRest from remainbuyresets.
	/// </summary>
	private int currentLayer;
	private int maxLayer;
	private int FreeReset;
	private int moneyRest;
	/// <summary>
	/// Number of layers left to clear, computed in initData as maxLayer - currentLayer and shown as
	/// the finish cost.
	/// </summary>
	private int FinishCoast;
	/// <summary>
	/// Remaining challenges, read from the "stars" key; at zero or below, a challenge click offers
	/// a purchase instead of starting a battle.
	/// </summary>
	private int challengeTimes;
	/// <summary>
	/// Challenges already bought, read from buystars; the purchase price shown in challenge is 10 *
	/// (buyChallengeTimes + 1).
	/// </summary>
	private int buyChallengeTimes;

	/// <summary>
	/// The TipPanel most recently opened by showTipPanel; on_tipCancel_click closes it and sets
	/// this to null, while the confirm path leaves it open.
	/// </summary>
	private TipPanel tips;
	/// <summary>
	/// True while the server reports a nonzero sweeptime; it selects the cancel-sweep button, the
	/// countdown and 30-second polling in initData.
	/// </summary>
	private bool isSweep;
	/// <summary>
	/// Seconds left on the sweep cooldown, counted down by one each second by TimerCount.
	/// </summary>
	private int sweepCoolTime;
	/// <summary>
	/// Layer name read by loadTower (or setNextLayerInfo); it is sent as "name" in the battle
	/// request and compared with the marker name in TrialTowerPointChallenge.
	/// </summary>
	private string iconLayerName;
	/// <summary>
	/// Set when the reset prompt shows a paid price; on the 33-5 reply it causes the purse to be
	/// refreshed from the reply and is then cleared.
	/// </summary>
	private bool ismoneyRest;
	/// <summary>
	/// Set by each Php_33_x handler just before it calls initData, so the switch there knows which
	/// action the reply answers. Php_33_11 doesn't set it, so it reuses the previous
	/// value.
	/// </summary>
	private int tag;
	/// <summary>
	/// Remembers that the previous 33-1 reply was during a sweep, so the first reply after the
	/// sweep ends scrolls once instead of rebuilding the markers.
	/// </summary>
	private bool isLastSweep;
	private bool isInit = true;
	/// <summary>
	/// When set before a 33-1 reply, initData builds markers one layer lower and scrolls them up,
	/// and then clears this flag.
	/// </summary>
	public bool isBattleReturn = false;

	private static Dictionary<string, int> mj;
	private static Dictionary<string, int> mk;
	private static Dictionary<string, int> ml;

	public M_TrialTower() {
	}
	/// <summary>
	/// 初始化 散布点击事件 获取pop初始化数据
	/// </summary>
	public void init() {
		// Listeners are added before the 33-1 request is sent so that its reply has a handler.
		// addClickEvent needs Viewer to be assigned already.
		addPhpListener();
		sendPHP33_1();
		addClickEvent();
	}
	/// <summary>
	/// 初始化数据
	/// </summary>
	private void initData(EventData e) {

		// Each numeric field arrives as a string and goes through int.Parse, so a value that is
		// not an integer string throws here before any UI is touched.
		SimpleJSON.JSONNode _content = (e.Data as SimpleJSON.JSONNode);
		SimpleJSON.JSONNode _jsonUserTower = _content["content"]["usertower"];
		currentLayer = int.Parse((string)_jsonUserTower["tower_id"]);
		maxLayer = int.Parse((string)_jsonUserTower["max_tower_id"]);
		FreeReset = int.Parse((string)_jsonUserTower["remainfreeresets"]);
		moneyRest = int.Parse((string)_jsonUserTower["remainbuyresets"]);
		challengeTimes = int.Parse((string)_jsonUserTower["stars"]);
		buyChallengeTimes = int.Parse((string)_jsonUserTower["buystars"]);
		sweepCoolTime = int.Parse((string)_jsonUserTower["sweepremainseconds"]);
		int sweepTime = int.Parse((string)_jsonUserTower["sweeptime"]);
		isSweep = sweepTime == 0 ? false : true; //扫荡中 读秒

		// tag comes from the reply handler that called initData; only the enter (1), finish (4)
		// and reset (5) cases rebuild markers, and the other codes only refresh the common UI
		// below.
		switch (tag)
		{
			case 1: //进入试炼之塔
				// During a sweep, the first reply (isNeedInit still true) builds the markers at
				// currentLayer. Later replies, which arrive through the 30-second poll, each
				// scroll up one layer.
				if (isSweep) {
					if (isNeedInit) {
						initPoint(currentLayer);
					} else {
						StartCoroutine(battleMove());
					}			
					isLastSweep = true;
				} else {
					// The first non-sweep reply after a sweep scrolls once more so the last layer
					// reached becomes the active marker.
					if (isLastSweep)
					{
						StartCoroutine(battleMove());
						isLastSweep = false;
					} else if (isBattleReturn) {
						// After returning from a battle, markers are built for the previous layer
						// and then scrolled. For example, with currentLayer 8 it builds 7, 8 and
						// 9, then battleMove removes 7, activates 8 and adds 10.
						initPoint(currentLayer - 1);
						StartCoroutine(battleMove());
						isBattleReturn = false;
					} else {
						initPoint(currentLayer);
					}
				}
				break;
			case 2: //挑战
				break;
			case 3: //扫荡
				
				break;
			case 4: //马上完成
				// Finishing jumps to a new layer, so all markers are destroyed and rebuilt at
				// currentLayer, and the background is moved back to its start.
				destroyPoint();
				initPoint(currentLayer);
				resetBgPosition();
				break;
			case 5: //重置塔
				destroyPoint();
				resetBgPosition();
				initPoint(currentLayer);
				// The purse is refreshed only when the reset was the paid kind; a free reset
				// leaves it untouched.
				if (ismoneyRest)
				{
					_root.RefreshPurse(_content["content"]["purse"],false);
					ismoneyRest = false;
				}		
				break;
			case 6: //购买挑战层数

				break;
			case 9: //购买挑战次数

				break;
			default:
				
				break;
		}

		//更新挑战次数
		for (int i = 0; i < 3; i++)
		{
			if (challengeTimes == i)
			{
				Viewer.ChallengeTimes[i].SetActive(true);
			}else {
				Viewer.ChallengeTimes[i].SetActive(false);
			}
		}

		if (isSweep) {
			// Any running countdown is cancelled before refreshCoolTime starts a new one,
			// otherwise two repeating timers would each decrement sweepCoolTime every second.
			CancelInvoke("TimerCount");
            refreshCoolTime();
			Viewer.CancelSweepBtn.gameObject.SetActive(true);
			Viewer.SweepBtn.gameObject.SetActive(false);
			// The existing 33-1 poll is cancelled before it is rescheduled, so repeated replies
			// during a sweep keep a single 30-second poll.
			CancelInvoke("sendSweepRequest");
			InvokeRepeating("sendSweepRequest" ,30F, 30F);
			Viewer.SweepCoolTime.gameObject.SetActive(true);
		} else {
			Viewer.SweepCoolTime.gameObject.SetActive(false);
			Viewer.CancelSweepBtn.gameObject.SetActive(false);
			Viewer.SweepBtn.gameObject.SetActive(true);
		}

		// For example, maxLayer 30 and currentLayer 12 give a finish cost of 18.
		FinishCoast = maxLayer - currentLayer;
		Viewer.FreeReset.text = _root.getLanguageByCode(10499) + FreeReset;
		Viewer.FinishCost.text = FinishCoast.ToString();

		//神秘层初始化
		mysteryData = (_jsonUserTower["mysterydata"] as SimpleJSON.JSONArray);
		// An empty array leaves the earlier mystery items on screen, because old items are only
		// destroyed inside instantiateLayerItem.
		if (mysteryData.Count > 0) {
			instantiateLayerItem(mysteryData);
		}

		// loadTower runs last so that iconLayerName and the layer labels match the currentLayer
		// just parsed.
		refreshUserInfo();
		loadTower();
	}
	/// <summary>
	/// MysteryLayerItem components created from mysteryData; destroyLayerList destroys their game
	/// objects and empties this list.
	/// </summary>
	private List<MysteryLayerItem> mysteryLayerList = new List<MysteryLayerItem>();
	/// <summary>
	/// 实例化神秘层item
	/// </summary>
	private void instantiateLayerItem(SimpleJSON.JSONArray jsonArray) {
		destroyLayerList();
		for (int i = 0; i < jsonArray.Count; i++) {
			Transform temp = Instantiate(Viewer.MysteryLayerItemTrsf) as Transform;
			temp.parent = Viewer.LayerGrid.transform;
			temp.localPosition = Vector3.zero;
			temp.localScale = Vector3.one;			
			MysteryLayerItem _Controler = temp.GetComponent<MysteryLayerItem>();
			_Controler.setInfo(jsonArray[i] as SimpleJSON.JSONArray, i);
			mysteryLayerList.Add(_Controler);
		}
		Viewer.LayerGrid.Reposition();
	}
	/// <summary>
	///  销毁神秘层List
	/// </summary>
	private void destroyLayerList() {
		foreach (MysteryLayerItem item in mysteryLayerList) {
			Destroy(item.gameObject);
		}
		mysteryLayerList.Clear();
	}
	/// <summary>
	/// Each event name matches a handler method of this class; Destroy removes the same set of
	/// names.
	/// </summary>
	private void addPhpListener() {
		EventCenter.instance().asyn_add(this, "Php_33_1");
		EventCenter.instance().asyn_add(this, "Php_33_3");
		EventCenter.instance().asyn_add(this, "Php_33_4");
		EventCenter.instance().asyn_add(this, "Php_33_5");
		EventCenter.instance().asyn_add(this, "Php_33_6");
		EventCenter.instance().asyn_add(this, "Php_33_7");
		EventCenter.instance().asyn_add(this, "Php_33_9");
		EventCenter.instance().asyn_add(this, "Php_33_11");
		EventCenter.instance().asyn_add(this, "Php_33_12");

		EventCenter.instance().asyn_add(this, "Php_33_1_error");
		EventCenter.instance().asyn_add(this, "Php_33_3_error");
		EventCenter.instance().asyn_add(this, "Php_33_4_error");
		EventCenter.instance().asyn_add(this, "Php_33_5_error");
		EventCenter.instance().asyn_add(this, "Php_33_6_error");
		EventCenter.instance().asyn_add(this, "Php_33_7_error");
		EventCenter.instance().asyn_add(this, "Php_33_9_error");
		EventCenter.instance().asyn_add(this, "Php_33_11_error");
	}
	public void Destroy() {
		EventCenter.instance().remove(this, "Php_33_1");
		EventCenter.instance().remove(this, "Php_33_3");
		EventCenter.instance().remove(this, "Php_33_4");
		EventCenter.instance().remove(this, "Php_33_5");
		EventCenter.instance().remove(this, "Php_33_6");
		EventCenter.instance().remove(this, "Php_33_7");
		EventCenter.instance().remove(this, "Php_33_9");
		EventCenter.instance().remove(this, "Php_33_11");
		EventCenter.instance().remove(this, "Php_33_12");

		EventCenter.instance().remove(this, "Php_33_1_error");
		EventCenter.instance().remove(this, "Php_33_3_error");
		EventCenter.instance().remove(this, "Php_33_4_error");
		EventCenter.instance().remove(this, "Php_33_5_error");
		EventCenter.instance().remove(this, "Php_33_6_error");
		EventCenter.instance().remove(this, "Php_33_7_error");
		EventCenter.instance().remove(this, "Php_33_9_error");
		EventCenter.instance().remove(this, "Php_33_11_error");
	}
	
	/// <summary>
	/// 增加点击事件
	/// </summary>
	public void addClickEvent() {
		// Most buttons route to on_click with an EventData name that picks the case there. Both
		// challenge buttons call challenge directly, and the sweep cancel and close buttons share
		// "sweepCancel". Calling this a second time adds duplicate delegates.
		Viewer.TowerRewardBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "towerReward")));
		Viewer.TowerRewardCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "closeTowerReward")));
		Viewer.RewardBoxBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "rewardBox")));
		Viewer.GetRewardConfirmBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "get_reward_confirm")));
		Viewer.GetRwardCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "get_reward_close")));
		Viewer.ChallengeBtn.onClick.Add(new EventDelegate(this, "challenge",new EventData(this, null)));
		Viewer.ChallengeBtn2.onClick.Add(new EventDelegate(this, "challenge", new EventData(this, null)));
		Viewer.FinishBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "finishImedially")));
		Viewer.ResetBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "reset")));
		Viewer.MysteryLayerCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "closeMysteryLayer")));
		Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "openRanking")));
		Viewer.BuyMysteryBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "buyMystery")));
		Viewer.SweepBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweep")));
		Viewer.CancelSweepBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "cancel_sweep")));	
		Viewer.SweepConfirmBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepConfirm")));
		Viewer.SweepCancelBten.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepCancel")));
		Viewer.SweepCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepCancel")));
		Viewer.JYTZBtn.onClick.Add(new EventDelegate(this, "on_JYTZBtn_click", new EventData(this, null)));
	}
	/// <summary>
	/// Called when the ranking window closes, to restore the battle marker that openRanking hid.
	/// </summary>
	private void on_rank_close(){
		showBattleFlag();
	}

	private void on_click(EventData e) {
		switch (e.Name) {
			case "towerReward":
				Viewer.TowerReward.SetActive(true);
				loadReward();
				break;
			case "closeTowerReward":
				Viewer.TowerReward.SetActive(false);
				destroyRewardItem();
				break;
			case "finishImedially":
				tips = showTipPanel();
				// The cost text substitutes $X$ with the number of layers left, the same value as
				// FinishCoast.
				string _FinishCost = _root.getLanguageByCode(10500).Replace("$X$", (maxLayer-currentLayer) + "");
				tips.init(_root.getLanguageByCode(10059), _FinishCost);
				// Confirm sends the request without closing the panel; cancel and close go through
				// on_tipCancel_click, which closes it.
				tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "finish")));
				tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				break;
			case "closeMysteryLayer":
				Viewer.MysteryLayerPanel.gameObject.SetActive(false);
				for (int i = 0; i < trialMysteryItemList.Count; i++) {
					TrialMysteryItem _TrialMysteryItem = trialMysteryItemList[i] as TrialMysteryItem;
					_TrialMysteryItem.destroy();
				}
				trialMysteryItemList.Clear();
				break;
			case "reset":
				tips = showTipPanel();
				string _resetCost;
				// A reset is priced only when no free resets remain and paid resets are left, at
				// 200 * moneyRest (for example, 3 gives 600). Every other case, including both
				// counts being zero, shows the free text.
				if (FreeReset == 0 && moneyRest != 0) {
					_resetCost = _root.getLanguageByCode(10501) + 200 * moneyRest + _root.getLanguageByCode(10015);
					ismoneyRest = true;
				} else {
					_resetCost = _root.getLanguageByCode(10502);
				}
				
				tips.init(_root.getLanguageByCode(10059), _resetCost);
				tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "reset")));
				tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				break;
				
			case "openRanking":
				C_RankingWindow _C_RankingWindow = new C_RankingWindow();
				_root.MVCManagerInc.add_control("C_RankingWindow", _C_RankingWindow);
				_C_RankingWindow.Modeler.setView(true);
				// Ranking type 5 is passed unchanged. The battle marker is hidden while the window
				// is open, and on_rank_close shows it again.
				_C_RankingWindow.Modeler.setRankingType(5);
				_C_RankingWindow.Modeler.OnClose = new M_RankingWindow.OnCloseClick(on_rank_close);
                hideBattleFlag();

				break;
			case "buyMystery":
				tips = showTipPanel();
				SimpleJSON.JSONNode userInfo = _root.UserInfo;
				int vipLV = int.Parse(userInfo["vip"]);
				string sql = "SELECT * FROM sg_vip WHERE id=" + vipLV;
				SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
				int _index = 0;
				int _buyTimes = 0;
				// If several sg_vip rows match, the last row's towerbuymysteries value is used; if
				// none match, the shown limit stays 0.
				while (query.Step()){
					_buyTimes = query.GetInteger("towerbuymysteries");
					_index ++;
				}
				query.Release();
				string _buyMystery = _root.getLanguageByCode(10503)+"\n"+_root.getLanguageByCode(10504) +vipLV + _root.getLanguageByCode(10505) + _buyTimes + _root.getLanguageByCode(10255);
				tips.init(_root.getLanguageByCode(10059), _buyMystery);
				tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "buyMystery")));
				tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
				break;
			case "sweep":
				Viewer.SweepPanel.SetActive(true);
				Viewer.SweepMaxLayer.text = maxLayer + "";
				break;
			case "sweepConfirm":
				SimpleJSON.JSONNode _JSONSweepConfirm = new SimpleJSON.JSONClass();
				_JSONSweepConfirm["code"] = "33-3";
				_JSONSweepConfirm["data"] = new SimpleJSON.JSONClass();
				// The sweep request carries maxLayer as a string; the reply is handled by
				// Php_33_3.
				_JSONSweepConfirm["data"]["max_tower_id"] = (maxLayer + "");
				_root.NetProxyInc.send_to_socket_php(_JSONSweepConfirm, true);
				Viewer.SweepPanel.SetActive(false);
				break;
			case "sweepCancel":
				Viewer.SweepPanel.SetActive(false);
				break;
			case "rewardBox":
				Viewer.GetRwardPanel.SetActive(true);
				// The reward panel always opens, but it is filled with icons only when
				// currentLayer is a multiple of 5 (5, 10, 15 and so on).
				if (currentLayer % 5 == 0)
				{
					destroyGetReward();
					string sql2 = "SELECT  * FROM sg_tower WHERE id=" + currentLayer;
					SQLiteQuery query2 = new SQLiteQuery(_root.ConnDBInc.DB, sql2);
					int _index2 = 0;
					string _id = string.Empty;
					while (query2.Step())
					{
						_id = query2.GetString("drop_item_ids");
						_index2++;
					}
					query2.Release();

					// drop_item_ids is a comma-separated list of reward ids, and each id gets one
					// icon at x = -180 + i * 110, giving -180, -70 and 40 for the first three.
					string[] shopItemIds = _id.Split(char.Parse(","));
					for (int i = 0; i < shopItemIds.Length; i++) {
						Transform temp = (Instantiate(Viewer.GetRewardItem) as Transform);
						temp.transform.parent = Viewer.GetRwardPanel.transform.Find("Panel");

						temp.localPosition = new Vector3(-180 + i * 110, 15, 0);
						temp.localScale = Vector3.one;
						C_CommonIcon _C_CommonIcon = new C_CommonIcon();
						_C_CommonIcon.Build(temp.gameObject, this.transform);
						_C_CommonIcon.Modeler.setRewardInfo(shopItemIds[i]);
					}
				}
				break;
			case "get_reward_confirm":
				Viewer.GetRwardPanel.SetActive(false);
				break;
			case "get_reward_close":
				Viewer.GetRwardPanel.SetActive(false);
				break;
			case "cancel_sweep":
				SimpleJSON.JSONNode _JSONCancelSweep = new SimpleJSON.JSONClass();
				// Cancelling a sweep sends 33-11; its reply reaches Php_33_11, which shows a tip
				// and refreshes through initData.
				_JSONCancelSweep["code"] = "33-11";
				_JSONCancelSweep["data"] = "";
				_root.NetProxyInc.send_to_socket_php(_JSONCancelSweep, true);
				break;
		}
	}
	/// <summary>
	/// 挑战
	/// </summary>
	private void challenge() {
		// With no challenges left, a purchase is offered instead. For example, with
		// buyChallengeTimes 2 the price shown is 30. Otherwise a one-round battle for
		// iconLayerName is requested from C_BattleProxy and checkNextNode is raised.
		if (challengeTimes <= 0) {
			tips = showTipPanel();
			string _buyChallenge = _root.getLanguageByCode(10506) + 10 * (buyChallengeTimes + 1) + _root.getLanguageByCode(10507);
			tips.init(_root.getLanguageByCode(10059), _buyChallenge);
			tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "buyChallenge")));
			tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
			tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
		} else {
			SimpleJSON.JSONNode _jsonData = new SimpleJSON.JSONClass();
            _jsonData["code"] = "33-2";
            _jsonData["round"].AsInt = 1;
            _jsonData["name"] = iconLayerName;
            _root.MVCManagerInc.send("C_BattleProxy", "get_data", _jsonData);

			EventCenter.instance().asyn_send(this, "checkNextNode", null);

		}
	}
    /// <summary>
    /// Same flow as challenge, except that the battle is started only when the tapped marker's name
    /// equals iconLayerName; other names do nothing unless challenges are exhausted, in which case
    /// the purchase prompt still appears.
    /// </summary>
    public void TrialTowerPointChallenge(string layerName) {
        if (challengeTimes <= 0) {
			tips = showTipPanel();
			string _buyChallenge = _root.getLanguageByCode(10506) + 10 * (buyChallengeTimes + 1) + _root.getLanguageByCode(10507);
			tips.init(_root.getLanguageByCode(10059), _buyChallenge);
			tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "buyChallenge")));
			tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
			tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
		} else {
            if (layerName == iconLayerName) {
			    SimpleJSON.JSONNode _jsonData = new SimpleJSON.JSONClass();
                _jsonData["code"] = "33-2";
                _jsonData["round"].AsInt = 1;
                _jsonData["name"] = iconLayerName;
                _root.MVCManagerInc.send("C_BattleProxy", "get_data", _jsonData);

			    EventCenter.instance().asyn_send(this, "checkNextNode", null);
            }

		}
    }

	
	private void on_tipConfirm_click(EventData e) {
		// Maps each confirmed prompt to its request code: finish to 33-4, reset to 33-5,
		// buyMystery to 33-6 and buyChallenge to 33-9. Each reply returns through its Php_33_x
		// handler.
		switch (e.Name) {
			case "finish":
				SimpleJSON.JSONNode _JSONSendFinish = new SimpleJSON.JSONClass();
				_JSONSendFinish["code"] = "33-4";
				_JSONSendFinish["data"] = new SimpleJSON.JSONClass();
				_JSONSendFinish["data"] = "";
				_root.NetProxyInc.send_to_socket_php(_JSONSendFinish, true);
				break;
			case "reset":
				SimpleJSON.JSONNode _JSONSendReset = new SimpleJSON.JSONClass();
				_JSONSendReset["code"] = "33-5";
				_JSONSendReset["data"] = "";
				_root.NetProxyInc.send_to_socket_php(_JSONSendReset, true);
				break;
			case "buyMystery":
				SimpleJSON.JSONNode _JSONSendBuyMystery = new SimpleJSON.JSONClass();
				_JSONSendBuyMystery["code"] = "33-6";
				_JSONSendBuyMystery["data"] = "";
				_root.NetProxyInc.send_to_socket_php(_JSONSendBuyMystery, true);
				break;
			case "buyChallenge":
				SimpleJSON.JSONNode _JSONBuyChallenge = new SimpleJSON.JSONClass();
				_JSONBuyChallenge["code"] = "33-9";
				_JSONBuyChallenge["data"] = "";
				_root.NetProxyInc.send_to_socket_php(_JSONBuyChallenge, true);
				break;
		}
	}
	private void on_tipCancel_click(EventData e) {
		tips.on_Close_Click(e);
		tips = null;
	}

	/// <summary>
	/// Requests the full tower state; used by init and by the 30-second sweep poll.
	/// </summary>
	private void sendPHP33_1() {
		SimpleJSON.JSONNode _JSON33_1 = new SimpleJSON.JSONClass();
		_JSON33_1["code"] = "33-1";
		_JSON33_1["data"] = "";
		_root.NetProxyInc.send_to_socket_php(_JSON33_1, true);
	}

	/// <summary>
	/// 发送php 扫荡请求
	/// </summary>
	private void sendSweepRequest() {
		if (isSweep)
		{
			sendPHP33_1();
		} else {
			// CancelInvoke with no arguments stops every invoke on this behaviour, including the
			// TimerCount countdown.
			CancelInvoke();
		}
		
	}
	/// <summary>
	/// 销毁奖励列表
	/// </summary>
	private void destroyGetReward() {
		if (getRewardItem != null) {
			for (int i = 0; i < getRewardItem.Count; i++) {
				TrialRewardItemChild _TrialRewardItemChild = getRewardItem[i] as TrialRewardItemChild;
				_TrialRewardItemChild.Destroy();
			}
		}

		getRewardItem.Clear();
	}



	/// <summary>
	/// Every reply handler sets tag before calling initData, because the switch in initData reads
	/// it.
	/// </summary>
	private void Php_33_1(EventData e) {
		tag = 1;
		initData(e);
	}
	/// <summary>
	/// 扫荡结果返回
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_3(EventData e) {
		tag = 3;
		initData(e);
	}
	/// <summary>
	/// 马上完成
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_4(EventData e) {
		tag = 4;
		initData(e);
	}
	/// <summary>
	/// 重置塔
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_5(EventData e) {
		tag = 5;
		// The tip is shown before initData runs, so it still appears if the refresh fails.
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10508));
		initData(e);
	}
	/// <summary>
	/// 挑战次数增加
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_6(EventData e) {
		tag = 6;
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10509));
		initData(e);
	}
	/// <summary>
	/// 购买神秘层回来
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_7(EventData e) {
		tag = 7;
		// initData runs first; the mystery panel is then closed and its items destroyed.
		initData(e);
		Viewer.MysteryLayerPanel.gameObject.SetActive(false);
		//销毁神秘层 防止返回时出现的bug
		for (int i = 0; i < trialMysteryItemList.Count; i++) {
			TrialMysteryItem _TrialMysteryItem = trialMysteryItemList[i] as TrialMysteryItem;
			_TrialMysteryItem.destroy();
		}
		trialMysteryItemList.Clear();
	}
	/// <summary>
	/// 增加挑战次数
	/// </summary>
	/// <param name="e"></param>
	public void Php_33_9(EventData e) {
		tag = 9;
		initData(e);
	}
	public void Php_33_11(EventData e) {
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10510));
		initData(e);
	}
	/// <summary>
	/// Error replies are received but leave the screen unchanged.
	/// </summary>
	public void Php_33_1_error(EventData e) {

	}
	public void Php_33_2_error(EventData e) {

	}
	public void Php_33_3_error(EventData e) {

	}
	public void Php_33_4_error(EventData e) {

	}
	public void Php_33_5_error(EventData e) {

	}
	public void Php_33_6_error(EventData e) {

	}
	public void Php_33_7_error(EventData e) {

	}
	public void Php_33_8_error(EventData e) {

	} public void Php_33_9_error(EventData e) {

	}

	/// <summary>
	/// 载入塔
	/// </summary>
	private void loadTower() {
		// Fills the current-layer labels, rewards, condition and icon from the sg_tower row for
		// currentLayer. box == 1 shows the reward box and the second icon background. If no row
		// matches, the labels and iconLayerName keep their earlier values.
		string sql = "SELECT * FROM sg_tower WHERE id=" + currentLayer;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		int index = 0;
		while (query.Step()) {
			string _condition = query.GetString("passcondition");
			int _copper = query.GetInteger("copper");
			int _herosoul = query.GetInteger("herosoul");
			string _id = query.GetString("drop_item_ids");
			iconLayerName = query.GetString("name");
			int _box = query.GetInteger("box");
			string icon = query.GetString("icon");
			Viewer.CurrentLayer.text = _root.getLanguageByCode(10264) + currentLayer + _root.getLanguageByCode(10431);
			Viewer.Copper.text = _copper.ToString();
			Viewer.HeroSoul.text = _herosoul.ToString();
			Viewer.RewardBoxLayer.text = _root.getLanguageByCode(10264) + currentLayer + _root.getLanguageByCode(10431);
			Viewer.IconLayer.text = iconLayerName;
			Viewer.Condition.text = getCondition(_condition);
			if (_box == 1) {
				Viewer.RewardBox.SetActive(true);
				Viewer.IconBg2.spriteName = "a006a";
				Viewer.IconBg2.gameObject.SetActive(true);
				Viewer.IconBg1.gameObject.SetActive(false);
			} else {
				Viewer.RewardBox.SetActive(false);				
				Viewer.IconBg1.spriteName = "a005";
				Viewer.IconBg2.gameObject.SetActive(false);
				Viewer.IconBg1.gameObject.SetActive(true);
			}

			Viewer.Icon.spriteName = icon;
			index++;
		}
		query.Release();
	}
	/// <summary>
	/// 设置下一层信息
	/// </summary>
	private void setNextLayerInfo() {
		// Reads the row for currentLayer + 1 into the next-layer widgets. It also overwrites
		// iconLayerName, which changes the name that later challenges send.
		string sql = "SELECT * FROM sg_tower WHERE id=" + (currentLayer+1);
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		while (query.Step()) {
			iconLayerName = query.GetString("name");
			int _box = query.GetInteger("box");
			string icon = query.GetString("icon");
			Viewer.NextIconLayer.text = iconLayerName;
			Viewer.NextIcon.spriteName = icon;
			if (_box == 1) {
				Viewer.NextIconBg2.spriteName = "a006a";
				Viewer.NextIconBg2.gameObject.SetActive(true);
				Viewer.NextIconBg1.gameObject.SetActive(false);
			} else {
				Viewer.NextIconBg1.spriteName = "a005";
				Viewer.NextIconBg2.gameObject.SetActive(false);
				Viewer.NextIconBg1.gameObject.SetActive(true);
			}
		}
		query.Release();
	}
	/// <summary>
	/// 载入层级奖励
	/// </summary>
	private void loadReward() {
		sendPHP33_12();
	}

	public void refreshUserInfo() {
		SimpleJSON.JSONNode userInfo = new SimpleJSON.JSONClass();
        userInfo = _root.UserInfo;
        // UserInfo slot 0 shows strength, slot 1 copper (formatted by StringUtil.copperTranslate)
        // and slot 2 gold.
        string power = userInfo["strength"];
        string currentCoin = userInfo["gold"];
        Viewer.UserInfo[0].text = power;
        Viewer.UserInfo[1].text = StringUtil.copperTranslate(userInfo["copper"].Value);
        Viewer.UserInfo[2].text = currentCoin;
	}
	/// <summary>
	/// 获取层通过条件
	/// </summary>
	/// <param name="_condition">类型|数值</param>
	/// <returns></returns>
	private string getCondition(string _condition) {
		string condition = string.Empty;
		if (_condition == string.Empty) {
			condition = "[00ff00]" + _root.getLanguageByCode(10511);
			return condition;
		}
		// The condition is "type|value". For example, "2|5000" yields 50% through integer division
		// by 100, and "2|150" yields 1%. Types other than 1, 2 or 4 return an empty string, and a
		// string without "|" throws on the index.
		string[] junctionCondition = _condition.Split(char.Parse("|"));
		string tag = junctionCondition[0];
		string value = junctionCondition[1];
		switch (tag) {
			case "1":
				condition = "[00ff00]" + _root.getLanguageByCode(10512) + value + _root.getLanguageByCode(10513);
				break;
			case "2":
				condition = "[00ff00]" + _root.getLanguageByCode(10514) + int.Parse(value) / 100 + "%";
				break;
			case "4":
				condition = "[00ff00]" + _root.getLanguageByCode(10515) + value;
				break;
		}
		return condition;
	}
	/// <summary>
	/// 释放奖励item
	/// </summary>
	private void destroyRewardItem() {
		// Destroys the reward-window controllers created by Php_33_12 and empties the list so that
		// reopening starts fresh.
		for (int i = 0; i < controlerList.Count; i++) {
			C_TrialRewardItem _C_TowerItem = controlerList[i] as C_TrialRewardItem;
			_C_TowerItem.Destroy();
		}
		controlerList.Clear();
	}
	
	private TipPanel showTipPanel() {
		// Each call creates a new panel under NGUIRoot at the origin with unit scale; the caller
		// stores it in tips.
		Transform temp = Instantiate(Viewer.TipPanel) as Transform;
		temp.parent = SceneConfig.instance().NGUIRoot;
		temp.localScale = new Vector3(1, 1, 1);
		temp.localPosition = new Vector3(0, 0, 0);
		TipPanel _TipPanel = temp.GetComponent<TipPanel>();
		return _TipPanel;
	}

	/// <summary>
	/// 刷新扫荡冷却时间
	/// </summary>
	private void refreshCoolTime() {
		// A cooldown of zero just clears the label; otherwise TimerCount runs immediately and then
		// every second.
		if (sweepCoolTime == 0) {
			Viewer.SweepCoolTime.text = string.Empty;
		} else {
			InvokeRepeating("TimerCount", (float)0, (float)1);
		}
	}
	private void TimerCount() {
		// The current value is shown before it is decremented. For example, 3 shows 3, 2 and 1,
		// and the tick after that clears the label and stops.
		if (sweepCoolTime <= 0) {
			Viewer.SweepCoolTime.text = string.Empty;
			CancelInvoke("TimerCount");
		} else {
			Viewer.SweepCoolTime.text = StringUtil.getFormatTime(sweepCoolTime);
			sweepCoolTime--;
		}
	}

	/// <summary>
	/// True until initPoint first runs; the sweep branch of initData uses it to build markers only
	/// once.
	/// </summary>
	private bool isNeedInit = true;
	private List<Transform> PointList = new List<Transform>();
	/// <summary>
	/// 初始化塔层
	/// </summary>
	/// <param name="layer"></param>
	private void initPoint(int layer) {
		Transform temp = Instantiate(Viewer.PointPrefab) as Transform ;
		temp.parent = Viewer.ScrollBg;
		temp.localScale = Vector3.one;
		temp.localPosition = new Vector3(15, -77, 0);
		TrialTowerPoint _Controler = temp.GetComponent<TrialTowerPoint>();
		_Controler.setInfo(layer);
		_Controler.setBattleState();
		PointList.Add(temp);

		//加载下一层
		Transform temp1 = Instantiate(Viewer.PointPrefab) as Transform;
		temp1.parent = Viewer.ScrollBg;
		temp1.localScale = Vector3.one;
		temp1.localPosition = new Vector3(15, 362, 0);
		TrialTowerPoint _Controler1 = temp1.GetComponent<TrialTowerPoint>();
		_Controler1.setInfo(1 + layer);
		PointList.Add(temp1);

		Transform temp2 = Instantiate(Viewer.PointPrefab) as Transform;
		temp2.parent = Viewer.ScrollBg;
		temp2.localScale = Vector3.one;
		temp2.localPosition = new Vector3(15, 362 + 502, 0);
		TrialTowerPoint _Controler2 = temp2.GetComponent<TrialTowerPoint>();
		_Controler2.setInfo(2 + layer);
		PointList.Add(temp2);
		isNeedInit = false;
	}
	/// <summary>
	/// 在指定位置实例化塔层
	/// </summary>
	/// <param name="layer"></param>
	/// <param name="vector3"></param>
	private void InstantiatePoint(int layer, Vector3 vector3) {
		// Appends one marker at the given local position without the battle state; battleMove uses
		// it to add the new top layer.
		Transform temp = Instantiate(Viewer.PointPrefab) as Transform;
		temp.parent = Viewer.ScrollBg;
		temp.localScale = Vector3.one;
		temp.localPosition = vector3;
		TrialTowerPoint _Controler = temp.GetComponent<TrialTowerPoint>();
		_Controler.setInfo(layer);
		PointList.Add(temp);
	}
	/// <summary>
	/// 进入试炼之塔 背景滚动
	/// </summary>
	/// <returns></returns>
	private IEnumerator battleMove() {
		// After a short delay, the background slides down 250 units for odd layers or 236 for even
		// ones (for example, currentLayer 8 moves 236) over 0.5 s. The 0.7 s wait lets the tween
		// finish before markers change.
		yield return new WaitForSeconds(0.2f);
		Vector3 ScrPosition = Viewer.ScrollBg.localPosition;
		
		if (currentLayer % 2 == 1)
		{
			TweenPosition.Begin(Viewer.ScrollBg.gameObject, 0.5f, new Vector3(0, ScrPosition.y - 250, 0));
		} else {
			TweenPosition.Begin(Viewer.ScrollBg.gameObject, 0.5f, new Vector3(0, ScrPosition.y - 236, 0));
		}
		yield return new WaitForSeconds(0.7f);
		// PointList needs at least two entries here: the bottom one is removed, the next becomes
		// active, and a marker for currentLayer + 2 is placed 486 units above it.
		Destroy(PointList[0].gameObject);//移动完成后销毁底部的point
		PointList.RemoveAt(0);//从PointList中移除Item与删除背景中物体对应

		PointList[0].GetComponent<TrialTowerPoint>().setBattleState();
		Vector3 newPointPosition = new Vector3(0, 486, 0) + PointList[0].localPosition;
		InstantiatePoint(currentLayer + 2, newPointPosition);

		// Background sprites that have scrolled to or below DestroySprite's height are moved to
		// InstantiateSprte's position, so the two sprites keep tiling.
		for (int i = 0; i < 2; i++) {
			Vector3 _position = Viewer.ScrollSprites[i].position;
			Vector3 _destroyPosition = Viewer.DestroySprite.position;
			if (_position.y <= _destroyPosition.y) {
				Viewer.ScrollSprites[i].position = Viewer.InstantiateSprte.position;
			}
		}
	}
	/// <summary>
	/// 重置背景位置  初始位置 目前从最低
	/// </summary>
	private void resetBgPosition() {
		// Returns the scroll root and both background sprites to their starting offsets; finish
		// and reset call this together with rebuilding the markers.
		Viewer.ScrollBg.localPosition = Vector3.zero;
		Viewer.ScrollSprites[0].localPosition = new Vector3(0, 204, 0);
		Viewer.ScrollSprites[1].localPosition = new Vector3(0, 2129, 0);
	}
	/// <summary>
	///  销毁全部point塔层标志
	/// </summary>
	private void destroyPoint() {
		for (int i = 0; i < PointList.Count; i++) {
			// Each marker releases its texture before its game object is destroyed.
			PointList[i].GetComponent<TrialTowerPoint>().ReleaseTexture();
			Destroy(PointList[i].gameObject);
		}
		PointList.Clear();
	}

	/// <summary>
	/// 关闭战斗点修改状态
	/// </summary>
	private void hideBattleFlag() {
		// Requires a non-empty PointList; index 0 is the active layer marker.
		PointList[0].GetComponent<TrialTowerPoint>().hideBattleState();
	}
	/// <summary>
	/// 显示战斗点状态
	/// </summary>
	private void showBattleFlag() {
		PointList[0].GetComponent<TrialTowerPoint>().setBattleState();
	}

	/// <summary>
	/// 获取塔层奖励
	/// </summary>
	private void sendPHP33_12() {
		SimpleJSON.JSONNode _JSONSend33_12 = new SimpleJSON.JSONClass();
		_JSONSend33_12["code"] = "33-12";
		_JSONSend33_12["data"] = "";
		_root.NetProxyInc.send_to_socket_php(_JSONSend33_12, true);
	}
	/// <summary>
	/// Creates one reward row per towerinfolist entry from its id and drop_item_ids and stores each
	/// controller for destroyRewardItem. The grid and scroll view are reset after each row is
	/// added.
	/// </summary>
	private void Php_33_12(EventData e) {
		SimpleJSON.JSONNode _content = (e.Data as SimpleJSON.JSONNode);
		SimpleJSON.JSONArray towerinfolist = (_content["content"]["towerinfolist"] as SimpleJSON.JSONArray);
		for (int j = 0; j < towerinfolist.Count; j++) {
			Transform temp = (Instantiate(Viewer.TowerRewardItem) as Transform);
			temp.parent = Viewer.TowerRewardGrid.transform;
			temp.localScale = Vector3.one;
			C_TrialRewardItem _C_TrialRewardItem = new C_TrialRewardItem();
			_C_TrialRewardItem.Build(temp.gameObject, this.transform);
			_C_TrialRewardItem.Modeler.init(towerinfolist[j]["id"].AsInt, towerinfolist[j]["drop_item_ids"]);
			controlerList.Add(_C_TrialRewardItem);

			Viewer.TowerRewardGrid.Reposition();
			Viewer.TowerRewardScrollView.ResetPosition();
		}
	}
	/// <summary>
	/// 精英层说明点击
	/// </summary>
	public void on_JYTZBtn_click() {
		// The elite-tower controller is created only when checkSystemOpen allows TowerElite.
		if(SceneConfig.instance().checkSystemOpen(ModelLevel.TowerElite, true)) {
			C_TowerElite _temp = new C_TowerElite();
			_root.MVCManagerInc.add_control("C_TowerElite", _temp);
		}
	}
}
