/*
 * Runs the rebel boss shop, which lists goods against the player's fightgeste value. init wires
 * the return button, registers the 42-6 and 42-7 handlers, requests the shop with 42-6 and hides
 * HeroJH below level 45. The 42-6 reply fills the purse labels, builds m_dataList and draws it
 * after sorting. A purchase goes out through send_to_Php_42_7. Its reply updates the purse, the
 * bag and the single good at m_index, then shows a reward window. Row i of m_goodList is given
 * good i of m_dataList, so both lists share indexes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_RebelBoss_Shop : ModelBase {
	public C_RebelBoss_Shop Controler;
	
	public V_RebelBoss_Shop Viewer;
	
	/// <summary>
	/// Row components are kept between redraws and reused by position.
	/// </summary>
	private List<RebelBossShopItem> m_goodList;
	
	private JSONNode m_contentData;
	
	private JSONNode m_userInvadaData;
	
	private List<EliteShopGood> m_dataList;
	
	private int m_battleValue;
	
	/// <summary>
	/// Position of the good being bought. setSelectGoodIndex sets it, and it is read when the 42-7
	/// reply arrives.
	/// </summary>
	private int m_index;
	
	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_42_6");
		EventCenter.instance().asyn_add(this, "Php_42_7");
		m_goodList = new List<RebelBossShopItem>();
		m_dataList = new List<EliteShopGood>();
		
		send_to_Php_42_6();
		checkLevelFunction();
	}
	
	public void Destroy()
	{
		destroyGoodList();
		EventCenter.instance().remove(this, "Php_42_6");
		EventCenter.instance().remove(this, "Php_42_7");
	}
	
	private void checkLevelFunction()
	{
		JSONNode userInfo = _root.UserInfo;
		// The level is read as a string and parsed, so a missing or non-numeric value throws.
		int level = int.Parse((string)userInfo["level"]);
		
		if(level < 45)
		{
			Viewer.HeroJH.SetActive(false);
		}	
	}
	
	private void initView()
	{
		m_userInvadaData = m_contentData["userinvadedata"];
		initUserInfo();
		analyDataItem(m_contentData["fightgesteshoplist"].AsArray);
		initScrollView();
	}
	
	private void analyDataItem(JSONArray dataArray)
	{
		foreach(JSONNode data in dataArray)
		{
			EliteShopGood good = new EliteShopGood(data);
			m_dataList.Add(good);
		}
	}
	
	private void initUserInfo()
	{
		Viewer.FightValue.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Diamond.text = _root.UserInfo["gold"].Value;
		
		m_battleValue = m_userInvadaData["fightgeste"].AsInt;
		Viewer.BattleValue.text = m_battleValue.ToString();
		
		// Only the first bag stack of item 60018 is counted; with no stack the label shows 0.
		List<Goods> goodsList = _root.BagDataInc.getGoodsByItemId(60018);
		int itemValue = 0;
		if(goodsList != null && goodsList.Count > 0)
		{
			Goods goods = goodsList[0];
			itemValue = goods.getCount();
		}
		Viewer.HeroJHValue.text = itemValue.ToString();
	}
	
	/// <summary>
	/// Initializes the scroll view.
	/// </summary>
	private void initScrollView()
	{
		// Sold-out goods are moved to the end first, then sortGoodsList regroups by type. The type
		// grouping therefore decides the final order, and the sold-out order holds only inside
		// each group.
		m_dataList = sortGoodsList(chgeListSortBgNoCount(m_dataList));
		
		Transform item;
		RebelBossShopItem itemCom;
		int goodCount = m_goodList.Count;
		for(int i=0; i<m_dataList.Count; i++)
		{
			// Existing rows are reused, and new ones are instantiated only when the list is longer
			// than the rows built so far. Rows past the new count are left untouched.
			if(i < goodCount)
			{
				itemCom = m_goodList[i];
			}
			else
			{
				item = Instantiate( Viewer.RebelBossShopItemTrsf ) as Transform;
				item.parent = Viewer.Grid.transform;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;
				itemCom = item.GetComponent<RebelBossShopItem>();
				m_goodList.Add(itemCom);
			}
			
			itemCom.setInfo(m_dataList[i], i,m_battleValue);
		}
		StartCoroutine( "resetPosition" );
	}
	
	private IEnumerator resetPosition()
	{
		yield return new WaitForSeconds( 0.1f );
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Destroies the good list.
	/// </summary>
	private void destroyGoodList()
	{
		foreach(RebelBossShopItem good in m_goodList)
		{
			Destroy(good);
		}
		
		m_goodList.Clear();
	}
	
	private void showGetRewardData(RewardData rewards) {
		
		// The reward panel is parented under the NGUI root and registered as C_RewardWindow before
		// Build and setInfo are called on it.
		Transform obj = Instantiate( Viewer.SignRewardPanel ) as Transform;
		obj.parent = SceneConfig.instance().NGUIRoot;
		obj.localPosition = Vector3.zero;
		obj.localScale = Vector3.one;
		
		C_RewardWindow controller	= new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",controller);
		controller.Build(obj.gameObject, transform);
		controller.Modeler.setInfo(rewards);
	}
	
	/// <summary>
	/// Refreshs the single item at the selected index.
	/// </summary>
	/// <param name="itemData">Item data.</param>
	private void refreshSingleItem(JSONNode itemData)
	{
		// m_index must name an existing row. The row is redrawn in place, without sorting again.
		RebelBossShopItem itemCom = m_goodList[m_index];
		EliteShopGood good = new EliteShopGood(itemData);
		itemCom.setInfo(good, m_index,m_battleValue);
		StartCoroutine( "resetPosition" );
	}
	
	public void setSelectGoodIndex(int index)
	{
		m_index = index;
	}
	
	/// <summary>
	/// 按照商品是否卖完进行分类
	/// </summary>
	/// <returns>The sorted list.</returns>
	/// <param name="dataList">Good list.</param>
	private List<EliteShopGood> chgeListSortBgNoCount(List<EliteShopGood> dataList){
		
		List<EliteShopGood> bgNoCountList = new List<EliteShopGood>();
		List<EliteShopGood> bgCountList = new List<EliteShopGood>();
		int settCount = -1;
		foreach(EliteShopGood good in dataList)
		{	
			// Remaining stock is getCounts minus getBuyNums. For example, 5 minus 5 gives 0, which
			// is below 1, so that good goes to the sold-out list. Both lists keep the input order.
			settCount = good.getCounts() - good.getBuyNums();
			if(settCount < 1)
			{
				bgNoCountList.Add(good);
			}else{
				bgCountList.Add(good);
			}
		}
		bgCountList.AddRange(bgNoCountList);
		
		return bgCountList;
	}
	
	/// <summary>
	/// Sorts the goods list.
	/// </summary>
	/// <param name="goodList">Good list.</param>
	private List<EliteShopGood> sortGoodsList(List<EliteShopGood> goodList)
	{
		List<EliteShopGood> tmpList = new List<EliteShopGood>();
		List<EliteShopGood> goodsList = new List<EliteShopGood>();
		List<EliteShopGood> goodsList3 = new List<EliteShopGood>();
		
		foreach(EliteShopGood good in goodList)
		{
			// Goods fall into three groups. Goods that are neither type 7 nor item type 4 come
			// first. Type 7 goods of other item types go in the middle. Item type 4 goods go last,
			// whatever their type.
			if(good.getType() != 7 && good.getItemType() != 4)
			{
				tmpList.Add(good);
			}
			else if(good.getItemType() == 4)
			{
				goodsList3.Add(good);
			}
			else
			{
				goodsList.Add(good);
			}
		}
		
		int len = goodsList.Count ;
		EliteShopGood retGoods;
		// Exchange sort of the middle group by getCount, largest first: counts 3, 5, 1 become 5,
		// 3, 1.
		for(int i=0; i<len; i++)
		{
			for(int j=i+1; j<len; j++)
			{
				if(goodsList[i].getCount() < goodsList[j].getCount())
				{
					retGoods = goodsList[j];
					goodsList[j] = goodsList[i];
					goodsList[i] = retGoods;
				}
			}
		}
		
		tmpList.AddRange(goodsList);
		tmpList.AddRange(goodsList3);
		
		return tmpList;
	}
	
////////////////////////////////////////////////////////////////////
//EventManager

	public void Php_42_6(EventData e)
	{
		m_contentData = ( e.Data as JSONNode )["content"];
		
		initView();
	}
	
	public void Php_42_7(EventData e)
	{
		m_contentData = ( e.Data as JSONNode )["content"];
		m_userInvadaData = m_contentData["userinvadedata"];
		
		JSONNode shopGoodData = m_contentData["fightgesteshopinfo"];
		JSONNode rewardData = m_contentData["rewards"];
		RewardData rewards = new RewardData();
		rewards.init(_root, rewardData);
		
		_root.RefreshPurse(m_contentData["purse"],false);
		_root.BagDataInc.analyseArrayDatas(m_contentData["itemlist"].AsArray,false);
		
		showGetRewardData(rewards);
		
		initUserInfo();
		// Replacing at the same index keeps m_dataList aligned with the rows, which
		// refreshSingleItem depends on.
		m_dataList.RemoveAt(m_index);
		EliteShopGood good = new EliteShopGood(shopGoodData);
		m_dataList.Insert(m_index,good);
		refreshSingleItem(shopGoodData);
		
		// The main rebel boss model's user info is refreshed only when that model is registered.
		if(_root.MVCManagerInc.get_model("C_RebelBoss") != null)
		{
			(_root.MVCManagerInc.get_model("C_RebelBoss") as M_RebelBoss).RefreshUserInfo();
		}
	}
	
	private void send_to_Php_42_6()
	{
		JSONNode jn = new JSONClass();
		jn["code"]			= "42-6";
		// Here data is sent as an empty string, whereas 42-7 sends an object.
		jn["data"]			= string.Empty;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	/// <summary>
	/// setSelectGoodIndex should be called first, because the reply handler replaces the good at
	/// m_index.
	/// </summary>
	public void send_to_Php_42_7(string shopId, string count)
	{
		JSONNode jn = new JSONClass();
		jn["code"]			= "42-7";
		jn["data"]			= new JSONClass();
		jn["data"]["fightgesteshop_id"] = shopId;
		jn["data"]["count"]				= count;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
////////////////////////////////////////////////////////////////////
//onClick
	
	private void on_ReturnBtn_click()
	{
		_root.MVCManagerInc.del_control("C_RebelBoss_Shop");
	}
}
