/*
 * Drives a screen with two tabs, refine and reborn, over four categories: heroes, equipment, a
 * treasure category and fashion items. init fills a 2×4 grid of candidate lists from hero and bag
 * data. The player then fills up to five icon slots on the refine tab or one slot on the reborn
 * tab, either with the category buttons, which page through a list five entries at a time, or
 * through a C_RefineChoose controller that is handed the grid and the live selection. The refine
 * and reborn buttons send requests 25-1 and 25-2 with the selected back ids, and the Php_25_1 and
 * Php_25_2 replies refresh hero, bag and purse data, open a reward window after a one-second
 * effect, and remove or move the selected entries in the grid. selectIndexList holds indexes into
 * dataList[currentTab, selectCurrentTab][0], so the selection is cleared whenever either index
 * changes or that list is edited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_Refine : ModelBase {
	/// <summary>
	/// Orders goods ascending by quality, then by strength level. Equal on both returns 0, and
	/// List.Sort is not stable, so such ties may come out in any order.
	/// </summary>
	public class GoodSort : IComparer<Goods> {
		public int Compare(Goods good1, Goods good2) {
			if (good1.getQuality() > good2.getQuality()) {
				return 1;
			} else if (good1.getQuality() < good2.getQuality()) {
				return -1;
			} 
			
			if (good1.getStrengthlevel() > good2.getStrengthlevel()) {
				return 1;
			} else if (good1.getStrengthlevel() < good2.getStrengthlevel()) {
				return -1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Same ascending order as GoodSort, applied to heroes.
	/// </summary>
	public class HeroSort : IComparer<Hero> {
		public int Compare (Hero hero1, Hero hero2) {
			if (hero1.getQuality() > hero2.getQuality()) {
				return 1;
			} else if (hero1.getQuality() < hero2.getQuality()) {
				return -1;
			} 
			
			if (hero1.getStrengthlevel() > hero2.getStrengthlevel()) {
				return 1;
			} else if (hero1.getStrengthlevel() < hero2.getStrengthlevel()) {
				return -1;
			}
			return 0;
		}
	}
	public V_Refine Viewer;
	public C_Refine Controler;

	/// <summary>
	/// The row is the tab (0 refine, 1 reborn) and the column is the category (0 heroes as
	/// List&lt;Hero&gt;; 1 equipment, 2 treasure and 3 fashion as List&lt;Goods&gt;). Each
	/// ArrayList holds that single list at index 0, which is why every access reads [0] and casts.
	/// </summary>
	private ArrayList[,] dataList;

	private int currentTab;
	/// <summary>
	/// Original text of each category button, captured in addEventListener so addBtnState can
	/// restore it when the selection empties. The array has four entries, so there can be at most
	/// four TypeAddBtns.
	/// </summary>
	private string[] autoBtnLabels = new string[4];
	/// <summary>
	/// Ascending indexes into the current list. The removal loops walk it backwards and rely on
	/// that order.
	/// </summary>
	private List<int> selectIndexList;
	private int selectCurrentTab;
	private string changeLabels;

	/// <summary>
	/// Where the next category-button click starts paging; see on_TypeAddBtns_click.
	/// </summary>
	private int changeStartIndex;

	/// <summary>
	/// Set when a server reply arrives, then read and nulled by setReward one second later.
	/// </summary>
	private RewardData reward;
	private string rewardWindowTitle;

	/// <summary>
	/// Hero ids held back while the five-star warning is open; on_ConfirmRefineBtn_click sends
	/// them.
	/// </summary>
	private JSONArray refineHeroIds;

	/// <summary>
	/// initData must fill dataList before anything reads it. setHeroRedDot runs before
	/// setEquipRedDot because the latter also reads m_heroCount.
	/// </summary>
	public void init() {
		dataList = new ArrayList[,]{
			{new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList()}, 
			{new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList()}
		};

		selectIndexList = new List<int>();
		changeLabels = _root.getLanguageByCode(10441);
		changeStartIndex = 0;

		currentTab = 0;
		selectCurrentTab = 0;
		setUserInfo();
		initData();
		setHeroRedDot();
		setEquipRedDot();
		addEventListener();
		hideBtnEvent();
		clearSelectData();
	}

	/// <summary>
	/// Buttons with several instances pass their index as Data, except the icon cancel buttons,
	/// which pass it as the Name string that on_IconCancleBtns_click parses back. TabBtns and
	/// ExplainCloseBtns share one loop, so ExplainCloseBtns needs at least as many entries.
	/// </summary>
	private void addEventListener() {
		for (int i=0; i<Viewer.TabBtns.Length; ++i) {
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
			Viewer.ExplainCloseBtns[i].onClick.Add(new EventDelegate(this, "on_ExplainCloseBtns_click", new EventData(this, null, i)));
		}

		for (int i=0; i<Viewer.IconBtns.Length; ++i) {
			Viewer.IconBtns[i].onClick.Add(new EventDelegate(this, "on_IconBtns_click", new EventData(this, null, i)));
		}
		for (int i=0; i<Viewer.TypeAddBtns.Length; ++i) {
			autoBtnLabels[i] = Viewer.TypeLabels[i].text;
			Viewer.TypeAddBtns[i].onClick.Add(new EventDelegate(this, "on_TypeAddBtns_click", new EventData(this, null, i)));
		}

		Viewer.IntroBtn.onClick.Add(new EventDelegate(this, "on_IntroBtn_click", new EventData(this, null)));
		Viewer.MysticShopBtn.onClick.Add(new EventDelegate(this, "on_MysticShopBtn_click", new EventData(this, null)));

		Viewer.RefineBtn.onClick.Add(new EventDelegate(this, "on_RefineBtn_click", new EventData(this, null)));
		Viewer.RebornBtn.onClick.Add(new EventDelegate(this, "on_RebornBtn_click", new EventData(this, null)));
		// The reborn slot reuses the icon handler and opens the same selection controller.
		Viewer.RebornAddBtn.onClick.Add(new EventDelegate(this, "on_IconBtns_click", new EventData(this, null)));

		Viewer.ConfirmRefineBtn.onClick.Add(new EventDelegate(this, "on_ConfirmRefineBtn_click", new EventData(this, null)));
		Viewer.CancelRefineBtn.onClick.Add(new EventDelegate(this, "on_CancelRefineBtn_click", new EventData(this, null)));
		// Closing the five-star warning behaves like cancelling it, so the stored ids are not
		// sent.
		Viewer.CloseRefineBtn.onClick.Add(new EventDelegate(this, "on_CancelRefineBtn_click", new EventData(this, null)));

		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));

		Viewer.RebornCancleBtn.onClick.Add(new EventDelegate(this, "on_RebornCancleBtn_click", new EventData(this, null)));
		for (int i=0; i<Viewer.IconCancleBtns.Length; ++i) {
			Viewer.IconCancleBtns[i].onClick.Add(new EventDelegate(this, "on_IconCancleBtns_click", new EventData(this, i.ToString())));
		}

		Viewer.DuplicateEliteShopBtn.onClick.Add(new EventDelegate(this, "on_DuplicateEliteShopBtn_click", new EventData(this, null)));

		// Server replies arrive as calls to the methods named Php_25_1 and Php_25_2. Destroy
		// removes these same two registrations.
		EventCenter.instance().asyn_add(this, "Php_25_1");
		EventCenter.instance().asyn_add(this, "Php_25_2");
	}

	/// <summary>
	/// Shows the elite shop button once the user's level reaches the configured needlevel; this
	/// method never hides it.
	/// </summary>
	private void hideBtnEvent() {
		SimpleJSON.JSONNode sg_switch = _root.getData("sg_switch", ModelLevel.EliteDuplicate);
		if (sg_switch["needlevel"].AsInt <= _root.UserInfo["level"].AsInt){
			Viewer.DuplicateEliteShopBtn.gameObject.SetActive(true);
		}
	}

	public void Destroy() {
		EventCenter.instance().remove(this, "Php_25_1");
		EventCenter.instance().remove(this, "Php_25_2");
	}

	/// <summary>
	/// Adds the activity controller and calls returnActivity("6") on its model before sending
	/// checkNextNode.
	/// </summary>
	public void on_MysticShopBtn_click(EventData e) {
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
		(_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity ("6");
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	public void setUserInfo() {
		JSONNode userInfo = _root.UserInfo;
		Viewer.Copper.text = StringUtil.copperTranslate(userInfo["copper"].Value);
		Viewer.Gold.text = userInfo["gold"];
		Viewer.Power.text = userInfo["strength"]; 
	}

	/// <summary>
	/// Heroes always send type "0". For goods, the type comes from the last selected item, because
	/// each pass of the loop overwrites it. If any selected hero has five or more stars, the
	/// request is held: the ids are kept in refineHeroIds, the warning is shown, and only the
	/// confirm button sends them.
	/// </summary>
	public void on_RefineBtn_click(EventData e) {
		if (selectIndexList.Count == 0) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10442));
			return;
		}

		JSONArray ids = new JSONArray();
		int selCnt = selectIndexList.Count;
		int tempIndex;
		string type = string.Empty;
		if (selectCurrentTab == 0) {
			type = "0";
			List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			bool hasFiveStar = false;
			for (int i=0; i<selCnt; ++i) {
				tempIndex = selectIndexList[i];
				// ids is filled by position, so its order follows selectIndexList.
				ids[i] = heroList[tempIndex].getBackId();
				if (heroList[tempIndex].getStars() >= 5) {
					hasFiveStar = true;
				}
			}
			if (hasFiveStar) {
				refineHeroIds = ids;
				Viewer.FiveStarHeroTipObj.SetActive(true);
				return;
			}
		} else {
			List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			for (int i=0; i<selCnt; ++i) {
				tempIndex = selectIndexList[i];
				type = goodList[tempIndex].getType() + "";
				ids[i] = goodList[tempIndex].getBackId();
			}
		}
		sendToServer(type, ids);
	}

	/// <summary>
	/// Counts unlocked heroes with type below 20, exactly 3 or 4 stars and forward level 0. The dot
	/// appears at five or more, so four such heroes leave it hidden.
	/// </summary>
	public void setHeroRedDot() {
		List<Hero> heroList = _root.heroService.getAllUnlockedHeros();
		m_heroCount = 0;
		int stars;
		foreach (Hero tempHero in heroList) {
			stars = tempHero.getStars();
			if (tempHero.getType() < 20 && (stars == 3 || stars == 4) && tempHero.getForwardlevel() == 0) {
				m_heroCount++;
			}
		}
		Viewer.HeroRedDot.SetActive(m_heroCount > 4);
	}
	/// <summary>
	/// Counts unused goods of type 1 with 3 to 5 stars and shows the dot at five or more. The main
	/// scene's marker also uses m_heroCount, so setHeroRedDot must run first for that value to be
	/// current.
	/// </summary>
	public void setEquipRedDot() {
		int stars;
		List<Goods> equipList = _root.BagDataInc.getUnusedGoodsByType(1);
		m_equipCount = 0;
		foreach (Goods temp in equipList) {
			stars = temp.getStars();
			if (3 <= stars && stars <= 5) {
				m_equipCount++;
			}
		}
		Viewer.EquipRedDot.SetActive(m_equipCount > 4);
		M_MainScene mainScene = _root.MVCManagerInc.get_model("C_MainScene") as M_MainScene;
		if (mainScene != null) {
			mainScene.Viewer.ResolveCenterRed.SetActive((m_equipCount > 4) || (m_heroCount > 4));
		}
	}


	/// <summary>
	/// Builds {code: "25-1", data: {type, ids}} for the refine request; the reply comes back
	/// through Php_25_1.
	/// </summary>
	private void sendToServer(string type, JSONArray ids) {
		JSONNode data = new JSONClass();
		data["code"] = "25-1";
		data["data"] = new JSONClass();
		data["data"]["type"] = type;
		data["data"]["ids"] = ids;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	public void on_ConfirmRefineBtn_click(EventData e) {
		sendToServer("0", refineHeroIds);
		Viewer.FiveStarHeroTipObj.SetActive(false);
	}
	public void on_CancelRefineBtn_click(EventData e) {
		Viewer.FiveStarHeroTipObj.SetActive(false);
	}
	/// <summary>
	/// The reward and title must be stored before showEffect, because setReward reads them a second
	/// later. refreshRefineDataList runs after hero and bag data are refreshed, and it still needs
	/// the current selection, which it then clears.
	/// </summary>
	public void Php_25_1(EventData e) {
		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode) ["content"];
		SimpleJSON.JSONNode rewards = content["rewards"];
		reward = new RewardData();
		reward.init(_root, rewards);
		rewardWindowTitle = _root.getLanguageByCode(10443);
		showEffect();

		SimpleJSON.JSONArray herolist = content["herolist"] as SimpleJSON.JSONArray;
		SimpleJSON.JSONArray itemlist = content["itemlist"] as SimpleJSON.JSONArray;
		if (herolist != null) {
			_root.heroService.refreshHeroList(herolist);
		}
		if (itemlist != null) {
			_root.BagDataInc.analyseArrayDatas(itemlist, false);
		}
		refreshRefineDataList();

		_root.RefreshPurse(content["purse"], false);
		setUserInfo();
		setHeroRedDot();
		setEquipRedDot();
	}

	/// <summary>
	/// setReward is scheduled by name through MonoBehaviour.Invoke, so renaming it breaks the
	/// delayed call.
	/// </summary>
	private void showEffect() {
		Viewer.EffectObj.SetActive(true);
		Invoke("setReward", 1.0f);
	}
	private void setReward() {
		Viewer.EffectObj.SetActive(false);

		// A new reward window is instantiated under the NGUI root with position and scale reset,
		// then registered as C_RewardWindow and given the stored title and reward.
		Transform rewardmc = Instantiate(Viewer.RewardMC) as Transform;
		rewardmc.parent = _root.NGUIRoot;
		rewardmc.localPosition = Vector3.zero;
		rewardmc.localScale = Vector3.one;
		C_RewardWindow window = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", window);
		window.Build(rewardmc.gameObject, transform);
		window.Modeler.setTitle(rewardWindowTitle);
		window.Modeler.setInfo(reward);
		reward = null;
	}


	/// <summary>
	/// Removes the refined entries from the shown list, walking the selection from the highest
	/// index down so that earlier removals do not shift later ones. For example, selection [1,3]
	/// removes index 3 and then index 1. This requires selectIndexList to be in ascending order.
	/// </summary>
	private void refreshRefineDataList() {
		int delCnt = selectIndexList.Count;
		int tempIndex;
		if (selectCurrentTab == 0) {
			List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			for (int i=delCnt-1; i>=0; --i) {
				tempIndex = selectIndexList[i];
				heroList.RemoveAt(tempIndex);
			}
		} else {
			List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			for (int i=delCnt-1; i>=0; --i) {
				tempIndex = selectIndexList[i];
				goodList.RemoveAt(tempIndex);
			}
		}
		clearSelectData();
	}
	/// <summary>
	/// After a reborn, moves the first selected entry out of the current tab's list and adds the
	/// server's newly inserted results to the same category in the other tab (1 - currentTab).
	/// m_type, set by on_RebornBtn_click, picks the branch: 0 reads hero inserts, and any other
	/// value reads the first item insert.
	/// </summary>
	private void refreshRebornDataList(JSONNode rewards) {
		string goodId = null;
		if (rewards["itemlist"] != null && m_type != 0) {
			JSONArray itemlist = rewards["itemlist"] as JSONArray;
			foreach(JSONNode itemData in itemlist) {
				if (itemData["action"].Value == "insert"){
					goodId = itemData["id"].Value;
					break;
				}
			}
		}
		List<string> heroIds = null;
		if (rewards["herolist"] != null && m_type == 0) {
			JSONArray heroArray = rewards["herolist"] as JSONArray;
			heroIds = new List<string>();
			foreach (JSONNode tempheroData in heroArray) {
				if (tempheroData["action"].Value == "insert"){
					heroIds.Add(tempheroData["id"].Value);
				}
			}
		}

		// Reset handles only the first selection, so only that entry is moved.
		int delCnt = Math.Min(1, selectIndexList.Count);
		int tempIndex;
		if (selectCurrentTab == 0) {
			List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			// For heroes, every inserted id is loaded and appended to the other tab's list.
			for (int i=delCnt-1; i>=0; --i) {
				tempIndex = selectIndexList[i];
				heroList.RemoveAt (tempIndex);
				foreach (string heroId in heroIds) {

					Hero hero = _root.heroService.loadDataByBackId (heroId);
					(dataList[1 - currentTab, selectCurrentTab][0] as List<Hero>).Add (hero);
				}
			}
		} else {
			List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			for (int i=delCnt-1; i>=0; --i) {
				tempIndex = selectIndexList[i];
				// For m_type 1, the same Goods object is also removed by reference from the other
				// tab's list before the new item is added there.
				if (m_type == 1){
					(dataList [1 - currentTab, selectCurrentTab] [0] as List<Goods>).Remove (goodList [tempIndex]);
				}
				goodList.RemoveAt (tempIndex);
				// The item id is taken from the first itemlist entry whose action is "insert".
				Goods good = _root.BagDataInc.getGoodsById (int.Parse(goodId));
				(dataList [1 - currentTab, selectCurrentTab] [0] as List<Goods>).Add (good);
			}
		}
		clearSelectData ();
	}
	/// <summary>
	/// Reborn works on a single entry, so only the first selection is sent. m_type keeps the parsed
	/// type so that Php_25_2 can handle the result.
	/// </summary>
	public void on_RebornBtn_click(EventData e) {
		if (selectIndexList.Count == 0) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10442));
			return;
		}
		string type;
		int selIndex = selectIndexList[0];
		string backId;
		if (selectCurrentTab == 0) {
			type = "0";
			List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			backId = heroList[selIndex].getBackId();
		} else {
			List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			type = goodList[selIndex].getType().ToString("");
			backId = goodList[selIndex].getBackId();
		}
		m_type = int.Parse (type);
		JSONNode data = new JSONClass();
		data["code"] = "25-2";
		data["data"] = new JSONClass();
		data["data"]["type"] = type;
		data["data"]["id"] = backId;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	/// <summary>
	/// Unlike Php_25_1, this handler refreshes data before starting the effect and does not update
	/// the red dots. refreshRebornDataList depends on m_type from the matching request.
	/// </summary>
	public void Php_25_2(EventData e) {
		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode) ["content"];
		SimpleJSON.JSONNode rewards = content["rewards"];
		reward = new RewardData();
		reward.init(_root, rewards);
		rewardWindowTitle = _root.getLanguageByCode(10444);

		SimpleJSON.JSONArray herolist = content["herolist"] as SimpleJSON.JSONArray;
		SimpleJSON.JSONArray itemlist = content["itemlist"] as SimpleJSON.JSONArray;
		if (herolist != null) {
			_root.heroService.refreshHeroList(herolist);
		}
		if (itemlist != null) {
			_root.BagDataInc.analyseArrayDatas(itemlist, false);
		}
		showEffect();
		refreshRebornDataList(rewards);
		_root.RefreshPurse(content["purse"], false);
		setUserInfo();
	}

	/// <summary>
	/// The panel shown belongs to the current tab, and closing it uses the same index.
	/// </summary>
	public void on_IntroBtn_click(EventData e) {
		Viewer.ExplainObjs[currentTab].SetActive(true);
	}

	public void on_ExplainCloseBtns_click(EventData e) {
		Viewer.ExplainObjs[currentTab].SetActive(false);
	}


	/// <summary>
	/// Drops one selection by its position in selectIndexList, not by list index, then sorts the
	/// rest. On the refine tab, all slots are reset and confirmSelect redraws the remaining entries
	/// packed from slot 0. On the reborn tab, the single slot is emptied. changeStartIndex is left
	/// unchanged.
	/// </summary>
	private void clearSelectData(int index) {
		selectIndexList.RemoveAt(index);
		selectIndexList.Sort();
		if (currentTab == 0) {
			int iconSprCnt = Viewer.IconObjs.Length;
			for (int i=0; i<iconSprCnt; ++i) {
				Viewer.IconObjs[i].SetActive(false);
				Viewer.IconAddObjs[i].SetActive(true);
			}
			confirmSelect(selectIndexList);
		} else {
			Viewer.RebornCost.text = "0";
			Viewer.RebornAddObj.SetActive(true);
			Viewer.RebornIconObj.SetActive(false);
		}
		addBtnState();
	}
	/// <summary>
	/// Empties the selection and resets paging to the start of the list; it runs after any change
	/// of tab, category or list contents.
	/// </summary>
	private void clearSelectData() {
		changeStartIndex = 0;
		selectIndexList.Clear();
		if (currentTab == 0) {
			int iconSprCnt = Viewer.IconObjs.Length;
			for (int i=0; i<iconSprCnt; ++i) {
				Viewer.IconObjs[i].SetActive(false);
				Viewer.IconAddObjs[i].SetActive(true);
			}
		} else {
			Viewer.RebornCost.text = "0";
			Viewer.RebornAddObj.SetActive(true);
			Viewer.RebornIconObj.SetActive(false);
		}
		addBtnState();
	}

	/// <summary>
	/// The current category button shows its original text when nothing is selected and the
	/// changeLabels text otherwise.
	/// </summary>
	private void addBtnState() {
		if (selectIndexList.Count == 0) {
			Viewer.TypeLabels[selectCurrentTab].text = autoBtnLabels[selectCurrentTab];
		} else {
			Viewer.TypeLabels[selectCurrentTab].text = changeLabels;
		}
	}

	/// <summary>
	/// Fills the five slots with the next five entries of the chosen category, starting at
	/// changeStartIndex, and advances the index by five per click; switching category restarts at
	/// 0. For example, with 12 entries, clicks select 0-4, then 5-9, then 10-11 with three empty
	/// slots, after which the index reaches 15 and wraps to 0.
	/// </summary>
	public void on_TypeAddBtns_click(EventData e) {
		int tempTab = (int)e.Data;
		int tempSelectTab = selectCurrentTab;
		int tempStartIndex = changeStartIndex;

		if (tempTab != selectCurrentTab) {
			changeStartIndex = 0;
			selectCurrentTab = tempTab;
		} 

		if (selectCurrentTab == 0) {
			List<Hero> tempList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			int dataCnt = tempList.Count;
			// An empty category restores the previous category and start index, so the current
			// selection stays intact.
			if (dataCnt == 0) {
				SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10445));
				selectCurrentTab = tempSelectTab;
				changeStartIndex = tempStartIndex;
				return;
			}
			selectIndexList.Clear();
			// Slots past the end of the list stay empty but still advance the index, which then
			// wraps.
			for (int i=0; i<5; ++i) {
				if (changeStartIndex < dataCnt) {
					setHeroIcon(tempList[changeStartIndex], i);
					selectIndexList.Add(changeStartIndex);
				} else {
					Viewer.IconObjs[i].SetActive(false);
					Viewer.IconAddObjs[i].SetActive(true);
				}
				++changeStartIndex;
			}
			if (changeStartIndex >= dataCnt) {
				changeStartIndex = 0;
			}

		} else {
			List<Goods> tempList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			int dataCnt = tempList.Count;
			if (dataCnt == 0) {
				SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10445));
				selectCurrentTab = tempSelectTab;
				changeStartIndex = tempStartIndex;
				return;
			}
			selectIndexList.Clear();
			for (int i=0; i<5; ++i) {
				if (changeStartIndex < dataCnt) {
					setGoodIcon(tempList[changeStartIndex], i);
					selectIndexList.Add(changeStartIndex);
				} else {
					Viewer.IconObjs[i].SetActive(false);
					Viewer.IconAddObjs[i].SetActive(true);
				}
				++changeStartIndex;
			}
			if (changeStartIndex >= dataCnt) {
				changeStartIndex = 0;
			}
		}

		// Labels are set directly here: the previous category's button gets back its original
		// text, and the current one shows changeLabels.
		Viewer.TypeLabels[tempSelectTab].text = autoBtnLabels[tempSelectTab];
		Viewer.TypeLabels[selectCurrentTab].text = changeLabels;
	}

	private void setHeroIcon(Hero hero, int i) {
		int color = hero.getColor();
		Viewer.IconSprites[i].atlas = Viewer.HeroAtlas;
		Viewer.IconBgSprites[i].spriteName = HeroUtil.getEquipIconBgSprite(color);
		Viewer.IconSprites[i].spriteName = hero.getHeroIcon();
		Viewer.IconLabels[i].text = _root.getTextColorByStars(color) + hero.getName();
		Viewer.IconObjs[i].SetActive(true);
		Viewer.IconAddObjs[i].SetActive(false);
	}
	/// <summary>
	/// Category 2 uses the goods atlas and the others use the equipment atlas. A type 14 item in
	/// the fashion category takes its icon and name from FashionDao data.
	/// </summary>
	private void setGoodIcon(Goods good, int i) {
		int color = good.getColor();
		if (selectCurrentTab == 2) {
			Viewer.IconSprites[i].atlas = Viewer.GoodAtlas;
		} else {
			Viewer.IconSprites[i].atlas = Viewer.EquipAtlas;
		}
		if (good.getType() == 14 && selectCurrentTab == 3) {
			FashionData fashionData = FashionDao.getFashionByGoods(good);
			Viewer.IconSprites[i].spriteName = fashionData.getSmallIcon();
			Viewer.IconLabels[i].text = _root.getTextColorByStars(color) + fashionData.getFashionName();
		} else {
			Viewer.IconSprites[i].spriteName = good.getSmallIcon();
			Viewer.IconLabels[i].text = _root.getTextColorByStars(color) + good.getName();
		}
		Viewer.IconBgSprites[i].spriteName = HeroUtil.getEquipIconBgSprite(color);
		Viewer.IconObjs[i].SetActive(true);
		Viewer.IconAddObjs[i].SetActive(false);
	}

	/// <summary>
	/// Switches category and drops the selection, since the old indexes refer to the previous
	/// category's list.
	/// </summary>
	public void confirmSelectTab(int tab) {
		selectCurrentTab = tab;
		clearSelectData();
	}
	/// <summary>
	/// Takes the given list itself as the selection, not a copy, so later edits through either
	/// reference are shared. The refine tab draws each selected entry into the slot matching its
	/// position and empties the rest. The reborn tab shows an entry, with a fixed cost text of 50,
	/// only when exactly one is selected.
	/// </summary>
	public void confirmSelect(List<int> selectList){
		selectIndexList = selectList;
		addBtnState();

		int selCnt = selectIndexList.Count;
		int tempIndex;
		int rarity;
		int color;
		if (currentTab == 0) {
			if (selectCurrentTab == 0) {
				List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
				for (int i=0; i<selCnt; ++i) {
					tempIndex = selectIndexList[i];
					setHeroIcon(heroList[tempIndex], i);
				}
			} else {
				List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
				for (int i=0; i<selCnt; ++i) {
					tempIndex = selectIndexList[i];
					setGoodIcon(goodList[tempIndex], i);
				}
			}
			int iconSprCnt = Viewer.IconObjs.Length;
			for (int i=selCnt; i<iconSprCnt; ++i) {
				Viewer.IconObjs[i].SetActive(false);
				Viewer.IconAddObjs[i].SetActive(true);
			}
		} else {
			if (selCnt == 1) {
				tempIndex = selectIndexList[0];
				Viewer.RebornCost.text = "50";
				if (selectCurrentTab == 0) {
					List<Hero> heroList = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
					Hero hero = heroList[tempIndex];
					rarity = hero.getStars();
					color = hero.getColor();
					Viewer.RebornIcon.atlas = Viewer.HeroAtlas;
					Viewer.RebornIconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
					Viewer.RebornIcon.spriteName = hero.getHeroIcon();
					Viewer.RebornName.text = _root.getTextColorByStars(color) + hero.getName();

					float forwardLevel = hero.getForwardlevel();
				} else {
					List<Goods> goodList = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
					Goods good = goodList[tempIndex];
					rarity = good.getStars();
					color = good.getColor();
					if (selectCurrentTab == 2) {
						Viewer.RebornIcon.atlas = Viewer.GoodAtlas;
					} else {
						Viewer.RebornIcon.atlas = Viewer.EquipAtlas;
					}
					Viewer.RebornIcon.spriteName = good.getSmallIcon();
					Viewer.RebornIconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
					Viewer.RebornName.text = _root.getTextColorByStars(color) + good.getName();
					int level = good.getType();
				}
				Viewer.RebornAddObj.SetActive(false);
				Viewer.RebornIconObj.SetActive(true);
			} else {
				Viewer.RebornAddObj.SetActive(true);
				Viewer.RebornIconObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Passes the grid, both indexes and the live selection list to a new C_RefineChoose
	/// controller.
	/// </summary>
	public void on_IconBtns_click(EventData e) {
		C_RefineChoose selectController = new C_RefineChoose();
		_root.MVCManagerInc.add_control("C_RefineChoose", selectController);
		selectController.Modeler.setInfo(dataList, currentTab, selectCurrentTab, selectIndexList);
	}
	/// <summary>
	/// Switching tabs keeps selectCurrentTab but clears the selection, since the indexes refer to
	/// the other row.
	/// </summary>
	public void on_TabBtn_click(EventData e) {
		int selectTab = (int)e.Data;
		if (selectTab != currentTab) {
			setTab(selectTab);
			clearSelectData();
		}
	}
	/// <summary>
	/// Swaps the background sprite name and label colour between the old and new tab buttons, so
	/// the selected look moves to the new tab. It then hides the old tab's content and shows the
	/// new one.
	/// </summary>
	private void setTab(int selectTab) {
		Color tempOldColor = Viewer.TabLabels[currentTab].color;
		string tempOldBg = Viewer.TabSprites[currentTab].spriteName;

		Viewer.TabObjs[currentTab].SetActive(false);
		Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
		Viewer.TabLabels[currentTab].color = Viewer.TabLabels[selectTab].color;

		currentTab = selectTab;

		Viewer.TabSprites[currentTab].spriteName = tempOldBg;
		Viewer.TabLabels[currentTab].color = tempOldColor;
		Viewer.TabObjs[currentTab].SetActive(true);
	}

	/// <summary>
	/// Row 0 holds entries shown for refining, and row 1 holds entries eligible for reborn. Items
	/// equipped on a hero (non-zero hero id) are skipped in every goods category. Equipment and
	/// fashion items always go to row 0, and also to row 1 when their strength level is above 0.
	/// </summary>
	private void initData() {
		List<Hero> allShowHeroList = new List<Hero>();
		List<Hero> canRefineHeroList = new List<Hero>();

		List<Goods> canShowEquipList = new List<Goods>();
		List<Goods> canRefineEquipList = new List<Goods>();

		List<Goods> canShowSoulList = new List<Goods>();
		List<Goods> canRefineSoulList = new List<Goods>();

		List<Goods> canShowFashionList = new List<Goods>();
		List<Goods> canRefineFashionList = new List<Goods>();
		
		BagData bagData = _root.BagDataInc;
		List<Goods> equips = bagData.getEquip ();
		int totalCnt = equips.Count;
		Goods good;
		int starsLv;
		for (int i=0; i<totalCnt; ++i) {
			good = equips[i];
			if (good.getHeroId() != 0) {
				continue;
			}
			starsLv = good.getStars();
			if (good.getStrengthlevel() > 0) {
				canRefineEquipList.Add(good);
			}
			canShowEquipList.Add(good);
		}
		dataList[0, 1].Add(canShowEquipList);
		dataList[1, 1].Add(canRefineEquipList);
		// Heroes need position below 0, at least 3 stars, lockon 0 and type below 20. Of those,
		// forward level 0 puts a hero in row 0 and strength level 2 or more puts it in row 1, so
		// one hero can be in both.
		List<Hero> heroList = _root.heroService.getAllHeros ();
		totalCnt = heroList.Count;
		for (int i=0; i<totalCnt; ++i) {
			
			if (heroList[i].getPosition() < 0 
			    && heroList[i].getStars() >= 3 
			    && heroList[i].getLockon() == 0 
			    && heroList[i].getType() < 20) {
				if (heroList[i].getForwardlevel() == 0) {
					allShowHeroList.Add(heroList[i]);
				}
				if (heroList[i].getStrengthlevel() >= 2) {
					canRefineHeroList.Add(heroList[i]);
				}
			}
		}
		dataList[0, 0].Add(allShowHeroList);
		dataList[1, 0].Add(canRefineHeroList);

		//神器
		equips = bagData.getTreasure(-1, true);
		// Treasures only fill row 1 and need stars, strength level and quality of at least 1 each;
		// row 0's list for this category stays empty.
		totalCnt = equips.Count;
		for (int i=0; i<totalCnt; ++i) {
			
			good = equips[i];
			if (good.getHeroId() != 0) {
				continue;
			}
			starsLv = good.getStars();
			int quality = good.getQuality();
			
			if (starsLv >= 1 && good.getStrengthlevel() >= 1 && quality >= 1) {
				canRefineSoulList.Add(good);
			}
		}
		dataList[0, 2].Add(canShowSoulList);
		dataList[1, 2].Add(canRefineSoulList);

		equips = bagData.getFashion();
		totalCnt = equips.Count;
		for (int i=0; i<totalCnt; ++i) {
			
			good = equips[i];
			if (good.getHeroId() != 0) {
				continue;
			}
			canShowFashionList.Add(good);
			if (good.getStrengthlevel() > 0) {
				canRefineFashionList.Add(good);
			}
		}
		dataList[0, 3].Add(canShowFashionList);
		dataList[1, 3].Add(canRefineFashionList);

		GoodSort goodSort = new GoodSort();
		HeroSort heroSort = new HeroSort();
		// Both rows are sorted ascending by quality, then strength level: column 0 with HeroSort
		// and columns 1-3 with GoodSort.
		for (int i=0; i<2; ++i) {
			for (int j=1; j<4; ++j) {
				(dataList[i, j][0] as List<Goods>).Sort(goodSort);
			}
			(dataList[i, 0][0] as List<Hero>).Sort(heroSort);
		}
	}

	/// <summary>
	/// e.Name carries the slot index as a string.
	/// </summary>
	private void on_IconCancleBtns_click(EventData e) {
		int index = int.Parse(e.Name);
		clearSelectData(index);
	}

	/// <summary>
	/// The reborn slot holds one entry, so cancelling removes selection 0.
	/// </summary>
	private void on_RebornCancleBtn_click() {
		clearSelectData(0);
	}

	/// <summary>
	/// Adds the people info and main scene controllers, then removes this screen's own C_Refine
	/// controller.
	/// </summary>
	private void on_ReturnBtn_click() {
		_root.MVCManagerInc.add_control("C_PeopleInfo", new C_PeopleInfo());
		_root.MVCManagerInc.add_control("C_MainScene", new C_MainScene());
		_root.MVCManagerInc.del_control("C_Refine");
	}

	/// <summary>
	/// Opens the elite shop, sends checkNextNode and hides the C_Duplicate controller.
	/// </summary>
	private void on_DuplicateEliteShopBtn_click() {
		C_DuplicateElite_Shop window = new C_DuplicateElite_Shop();
		_root.MVCManagerInc.add_control("C_DuplicateElite_Shop", window);
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
		_root.MVCManagerInc.hide_control ("C_Duplicate");
	}
	/// <summary>
	/// Counts from the latest red-dot pass; setEquipRedDot also reads m_heroCount.
	/// </summary>
	private int m_heroCount;
	private int m_equipCount;
	/// <summary>
	/// Type of the last reborn request, read when its reply arrives.
	/// </summary>
	private int m_type;
}
