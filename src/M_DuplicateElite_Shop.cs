/*
 * Runs the elite shop panel, keeping one list per top tab button. init wires the buttons,
 * subscribes to three server replies and sends "12-6". That reply fills m_allList:
 * "fashionshoplist" entries go into tabs 0 to 2 by category, and every "elitecopyshoplist" node
 * goes into tab 3. Shop tabs render pooled DuplicateEliteShopItem rows in ShopGrid, while tab 3
 * renders pooled C_ArenaExchange controllers in RewardGrid; pools grow or hide rows but are only
 * emptied by Destroy. The purchase reply ("Php_12_7") and the reward reply ("Php_12_9") both rely
 * on m_index being set first through setSelectGoodIndex.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_DuplicateElite_Shop : ModelBase {
	
	public C_DuplicateElite_Shop Controler;
	public V_DuplicateElite_Shop Viewer;
	
	private JSONNode m_contentData;

	/// <summary>
	/// Selected tab; starts at 0. Index 3 is the reward tab and every other index is a shop tab.
	/// </summary>
	private int topBtnIndex;
	private int preTopBtnIndex;

	/// <summary>
	/// Keyed by tab index from 0 to TopBtns.Length - 1. Tabs 0 to 2 hold EliteShopGood objects and
	/// tab 3 holds raw JSONNode rows, so the code assumes at least four top buttons.
	/// </summary>
	private Dictionary<int, ArrayList> m_allList;

	private List<C_ArenaExchange> m_rewardList;
	
	private List<DuplicateEliteShopItem> m_shopList;
	
	/// <summary>
	/// The list on screen; for shop tabs initScrollView replaces it with a re-sorted copy, so its
	/// order can differ from m_allList[topBtnIndex].
	/// </summary>
	private ArrayList m_currentList;
	
	/// <summary>
	/// Position in m_currentList of the last row chosen, set by the row through setSelectGoodIndex;
	/// both reply handlers index with it.
	/// </summary>
	private int m_index;
	
	/// <summary>
	/// Star total from the "12-6" reply, shown in the header and passed to every shop row.
	/// </summary>
	private int eliteCopyStars;
	
	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
		
		for (int i = 0; i < Viewer.TopBtns.Length; i++)
		{
			Viewer.TopBtns[i].onClick.Add(new EventDelegate(this, "on_TopBtns_click", new EventData(this, i.ToString())));
		}
		
		EventCenter.instance().asyn_add(this, "Php_12_6");
		EventCenter.instance().asyn_add(this, "Php_12_7");
		EventCenter.instance().asyn_add(this, "Php_12_9");
		
		send_to_Php_12_6();
		
		m_allList = new Dictionary<int, ArrayList>();
		for (int i = 0; i < Viewer.TopBtns.Length; i++)
		{
			m_allList.Add(i, new ArrayList());
		}
		
		m_rewardList = new List<C_ArenaExchange>();
		m_shopList = new List<DuplicateEliteShopItem>();
		checkLevelFunction();
	}
	
	public void Destroy()
	{
		destroyGoodList();
		if (m_allList != null)
		{
			m_allList.Clear();
		}
		m_allList = null;
		if (m_currentList != null)
		{
			m_currentList.Clear();
		}
		m_currentList = null;
		m_rewardList = null;
		m_shopList = null;
		EventCenter.instance().remove(this, "Php_12_6");
		EventCenter.instance().remove(this, "Php_12_7");
		EventCenter.instance().remove(this, "Php_40_9");
		EventCenter.instance().remove(this, "Php_12_9");
		System.GC.Collect();
	}
	
	private void checkLevelFunction()
	{
		JSONNode tempInfo = _root.UserInfo;
		int LV = tempInfo["level"].AsInt;
		
		// Below level 45, Viewer.ZhuangBeiJingHua is hidden and the renown widget is moved down
		// 0.025 in world space.
		if(LV < 45)
		{
			Viewer.ZhuangBeiJingHua.SetActive(false);
			Viewer.RenownTransform.position = new Vector3(Viewer.RenownTransform.position.x, Viewer.RenownTransform.position.y - 0.025f, Viewer.RenownTransform.position.z);
		}
	}
	
	private void initView ()
	{
		initUserInfo();
		
		// Appends to the tab lists as they stand, then the selected tab's list becomes the
		// displayed one.
		disposeShopData();
		
		m_currentList = m_allList[topBtnIndex];
		
		initScrollView();
	}
	
	private void disposeShopData()
	{
		JSONArray tempArr = m_contentData["fashionshoplist"] as JSONArray;
		string tempType;
		foreach (JSONNode node in tempArr)
		{
			tempType = (string)node["category"];
			EliteShopGood tempGood = new EliteShopGood(node);
			// Category "1" goes to tab 0, "2" to tab 1 and "3" to tab 2; any other category is
			// dropped.
			if (tempType == "1")
			{
				m_allList[0].Add(tempGood);
			}
			else if (tempType == "2")
			{
				m_allList[1].Add(tempGood);
			}
			else if (tempType == "3")
			{
				m_allList[2].Add(tempGood);
			}
		}
		
		JSONArray eliteArr = m_contentData["elitecopyshoplist"] as JSONArray;
		foreach (JSONNode node in eliteArr)
		{
			// Tab 3 keeps the JSON node itself, which initScrollView casts back with "as
			// JSONNode".
			m_allList[3].Add(node);
		}
	}
	
	private void initUserInfo()
	{
		Viewer.FightValue.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
		Viewer.Renown.text = _root.UserInfo["reputation"].Value;
		Viewer.TotalStars.text = eliteCopyStars + string.Empty;
		int num = 0;
		
		// Only the first bag stack of item 60019 is counted; with no stack the label shows 0.
		List<Goods> tempGoodsList = _root.BagDataInc.getGoodsByItemId(60019);
		if (tempGoodsList != null && tempGoodsList.Count > 0)
		{
			num = tempGoodsList[0].getCount();
		}
		Viewer.JingHua.text = num.ToString();
	}
	
	private void initScrollView() {
		// Tab 3 is skipped because chgeListSortBgNoCount casts every element to EliteShopGood and
		// would fail on JSON nodes.
		if (topBtnIndex != 3)
		{
			m_currentList = chgeListSortBgNoCount(m_currentList);
		}
		Transform tempTrsf;
		
		C_ArenaExchange tempArenaExchange;
		DuplicateEliteShopItem tempItem;
		
		int currentCount = m_currentList.Count;
		
		// 得到历史列表长度
		int listCount = 0;
		Transform tempGrid = null;
		if (topBtnIndex == 3)
		{
			listCount = m_rewardList.Count;
			Viewer.RewardGrid.gameObject.SetActive(true);
			Viewer.ShopGrid.gameObject.SetActive(false);
			tempGrid = Viewer.RewardGrid.transform;
		}
		else 
		{
			listCount = m_shopList.Count;
			Viewer.RewardGrid.gameObject.SetActive(false);
			Viewer.ShopGrid.gameObject.SetActive(true);
			tempGrid = Viewer.ShopGrid.transform;
		}
		// With more pooled rows than entries, it walks the pool and hides the extras; otherwise it
		// walks the entries and instantiates the missing rows. Example: pool 5 and 3 entries fill
		// rows 0 to 2 and hide 3 and 4. Pool 2 and 4 entries reuse rows 0 and 1 and create rows 2
		// and 3.
		if (currentCount < listCount)
		{
			// 隐藏不需要显示的items
			for (int i = 0; i < listCount; i++) {
				if (topBtnIndex == 3)
				{
					tempArenaExchange = m_rewardList[i];
					if (i < currentCount) {
						tempArenaExchange.Viewer.gameObject.SetActive(true);
						tempArenaExchange.Modeler.setEliteRewardListInfo(m_currentList[i] as JSONNode, i);
					} else {
						tempArenaExchange.Viewer.gameObject.SetActive(false);
					}
				}
				else
				{
					tempItem = m_shopList[i];
					if (i < currentCount) {
						tempItem.gameObject.SetActive(true);
						tempItem.setInfo(m_currentList[i] as EliteShopGood, i, eliteCopyStars);
					} else {
						tempItem.gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < currentCount; i++) {
				if (topBtnIndex == 3)
				{
					if (i < listCount) {
						tempArenaExchange = m_rewardList[i];
					} else {
						tempTrsf = Instantiate(Viewer.ArenaExchangeTrsf) as Transform;
						tempTrsf.parent = tempGrid;
						tempTrsf.localPosition = Vector3.zero;
						tempTrsf.localScale = Vector3.one;
						// Each reward row is its own controller built on the new instance;
						// destroyGoodList later releases it through its Destroy.
						tempArenaExchange = new C_ArenaExchange();
						tempArenaExchange.Build(tempTrsf.gameObject, this.transform);
						m_rewardList.Add(tempArenaExchange);
					}
					tempArenaExchange.Viewer.gameObject.SetActive(true);
					tempArenaExchange.Modeler.setEliteRewardListInfo(m_currentList[i] as JSONNode, i);
				}
				else
				{
					if (i < listCount) {
						tempItem = m_shopList[i];
					} else {
						tempTrsf = Instantiate(Viewer.DuplicateEliteShopItem) as Transform;
						tempTrsf.parent = tempGrid;
						tempTrsf.localPosition = Vector3.zero;
						tempTrsf.localScale = Vector3.one;
						tempItem = tempTrsf.GetComponent<DuplicateEliteShopItem>();
						m_shopList.Add(tempItem);
					}
					tempItem.gameObject.SetActive(true);
					tempItem.setInfo(m_currentList[i] as EliteShopGood, i, eliteCopyStars);
				}
			}
		}
		StartCoroutine("resetPosition");
	}
	
	private void refreshSingleItem()
	{
		m_currentList = m_allList[topBtnIndex];
		initScrollView();
	}
	
	/// <summary>
	/// Stable partition on remaining stock, getCounts() - getBuyNums(). Goods with at least 1 left
	/// keep their order at the front, and sold-out goods follow. Example: 3 total with 1 bought
	/// leaves 2, so the good stays in front; 5 total with 5 bought leaves 0, so it moves back.
	/// Returns a new list and leaves dataList unchanged.
	/// </summary>
	private ArrayList chgeListSortBgNoCount(ArrayList dataList)
	{
		ArrayList topList = new ArrayList();
		ArrayList bottomList = new ArrayList();
		
		int limitCount = -1;
		
		EliteShopGood tempGood;
		foreach (EliteShopGood node in dataList)
		{
			tempGood = node;
			limitCount = tempGood.getCounts() - tempGood.getBuyNums();
			if (limitCount < 1)
			{
				topList.Add(tempGood);
			}
			else
			{
				bottomList.Add(tempGood);
			}
		}
		
		bottomList.AddRange(topList);
		
		return bottomList;
	}
	
	/// <summary>
	/// Repositions only the grid of the current tab, the one initScrollView left active.
	/// </summary>
	private IEnumerator resetPosition() {
		yield return new WaitForSeconds(0.1f);
		
		if (topBtnIndex == 3)
		{
			Viewer.RewardGrid.Reposition();
		}
		else
		{
			Viewer.ShopGrid.Reposition();
		}
		Viewer.ScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Reward rows are released through their controller's Destroy and shop rows by destroying
	/// their GameObjects, then both pools are emptied.
	/// </summary>
	private void destroyGoodList()
	{
		if (m_rewardList != null)
		{
			foreach (C_ArenaExchange tempItem in m_rewardList)
			{
				tempItem.Destroy();
			}
		}
		if (m_shopList != null)
		{
			foreach (DuplicateEliteShopItem tempItem in m_shopList)
			{
				GameObject.Destroy(tempItem.gameObject);
			}
		}
		m_rewardList.Clear();
		m_shopList.Clear();
	}
	
	/// <summary>
	/// Same as showSignInRewardPanel except the window is parented under Viewer.PanelParent instead
	/// of the NGUI root.
	/// </summary>
	private void showGetRewardData(RewardData rewards)
	{
		Transform signInRewardPanel = Instantiate(Viewer.SignRewardPanel) as Transform;
		signInRewardPanel.parent = Viewer.PanelParent;
		signInRewardPanel.localPosition = Vector3.zero;
		signInRewardPanel.localScale = Vector3.one;
		C_RewardWindow RewardTable = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", RewardTable);
		RewardTable.Build(signInRewardPanel.gameObject, this.transform);
		RewardTable.Modeler.setInfo(rewards);
	}
	
	public void setSelectGoodIndex(int index) {
		m_index = index;
	}
	
	private void showSignInRewardPanel(RewardData rewardData)
	{
		Transform signInRewardPanel = Instantiate(Viewer.SignRewardPanel) as Transform;
		signInRewardPanel.parent = SceneConfig.instance().NGUIRoot;
		signInRewardPanel.localPosition = Vector3.zero;
		signInRewardPanel.localScale = Vector3.one;
		C_RewardWindow RewardTable = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", RewardTable);
		RewardTable.Build(signInRewardPanel.gameObject, this.transform);
		RewardTable.Modeler.setInfo(rewardData);
	}
	
	private void Php_12_6(EventData e)
	{
		m_contentData = (e.Data as JSONNode)["content"];
		eliteCopyStars = m_contentData["elitecopystars"].AsInt;
		initView();
	}
	
	private void Php_12_7(EventData e)
	{
		m_contentData = (e.Data as JSONNode)["content"];
		
		JSONNode tempInfo = m_contentData["fashionshopinfo"];
		JSONNode reward = m_contentData["rewards"];
		
		RewardData rewardData = new RewardData();
		rewardData.init(_root, reward);
		
		// Purse and bag are updated from the reply before initUserInfo rebuilds the header, so the
		// labels show the amounts after the purchase.
		_root.RefreshPurse(m_contentData["purse"], false);
		_root.BagDataInc.analyseArrayDatas(m_contentData["itemlist"] as JSONArray, false);
		
		// An open refine panel also refreshes its user info from the updated data.
		if (_root.MVCManagerInc.get_model("C_Refine") != null)
		{
			(_root.MVCManagerInc.get_model("C_Refine") as M_Refine).setUserInfo();
		}
		
		showGetRewardData(rewardData);
		initUserInfo();
		
		// The bought good is replaced at its slot in the tab list with the server's updated info;
		// m_index is the clicked row's position in the displayed list.
		int tempIndex = m_allList[topBtnIndex].IndexOf(m_currentList[m_index]);
		m_allList[topBtnIndex].RemoveAt(tempIndex);
		
		EliteShopGood tempObj = new EliteShopGood(tempInfo);
		
		m_allList[topBtnIndex].Insert(tempIndex, tempObj);
		m_currentList[m_index] = tempObj;
		
		// Updates the first pooled row whose item id matches the new good, passing m_index as its
		// row position.
		foreach (DuplicateEliteShopItem node in m_shopList)
		{
			if (node.getItemId() == tempObj.getId())
			{
				node.setInfo(tempObj, m_index, eliteCopyStars);
				break;
			}
		}
	}
	
	public void Php_12_9(EventData e) {
		JSONNode contentData = (e.Data as JSONNode)["content"];
		RewardData rewardData = new RewardData();
		rewardData.init(_root, contentData["rewards"]);
		_root.RefreshPurse(contentData["purse"], false);

		if (_root.MVCManagerInc.get_model("C_Refine") != null)
		{
			(_root.MVCManagerInc.get_model("C_Refine") as M_Refine).setUserInfo();
		}
		
		showSignInRewardPanel(rewardData);
		initUserInfo();
		
		JSONArray tempArr = contentData["elitecopyshoplist"] as JSONArray;
		
		// Reads the new status at the same m_index in the reply's list, so that list must be in
		// the order tab 3 displays; tab 3 is never re-sorted.
		m_rewardList[m_index].Modeler.refreshBtnStatus(tempArr[m_index]["status"].Value);
	}
	
	private void send_to_Php_12_6()
	{
		JSONNode json = new JSONClass();
		json["code"] = "12-6";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	/// <summary>
	/// Called from outside with both values as strings; the reply arrives in Php_12_7.
	/// </summary>
	public void send_to_Php_12_7(string fashionshop_id, string count)
	{
		JSONNode json = new JSONClass();
		json["code"] = "12-7";
		json["data"] = new JSONClass();
		json["data"]["fashionshop_id"] = fashionshop_id;
		json["data"]["count"] = count;
		
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	private void on_ReturnBtn_click()
	{
		_root.MVCManagerInc.del_control("C_DuplicateElite_Shop");
		_root.MVCManagerInc.add_control("C_Duplicate", new C_Duplicate());
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	/// <summary>
	/// e.Name carries the tab index string set in init. Each tab switch re-renders from m_allList,
	/// so shop tabs are re-sorted every time.
	/// </summary>
	private void on_TopBtns_click(EventData e)
	{
		preTopBtnIndex = topBtnIndex;
		topBtnIndex = Convert.ToInt32(e.Name);
		m_currentList = m_allList[topBtnIndex];
		initScrollView();
	}
}
