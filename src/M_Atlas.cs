/*
 * Runs the hero atlas screen. init binds the buttons and then reads the local database: up to four
 * groups of hero ids from sg_show, each split into hero lists by star and stored in AllHeroList
 * under its group index. setHeroItem rebuilds the visible rows for one group. A long press on a
 * cell calls setLongPressData, which gathers the pressed hero and its related heroes into jibanIds
 * and highlights them in every row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON; 
using System;

public class M_Atlas : ModelBase 
{
	public V_Atlas			Viewer;
	public C_Atlas			Controler;

	/// <summary>
	/// ComeInType stays -1 until setComeInType is called, and at -1 the return button does neither
	/// action. ComeIn_AdviceGroup has no initializer, so it is 0.
	/// </summary>
	private int ComeInType = -1;
	private int ComeIn_MainScene = 1;
	private int ComeIn_AdviceGroup;

	private ItemInfo m_currentInfo;
	private List<string> jibanIds;

	private bool isShowGoldCard;

	/// <summary>
	/// The outer key is the group index (0 to 3); the inner key is the star level, 2 to 6, plus 7
	/// when the gold card module is on.
	/// </summary>
	private Dictionary<int,Dictionary<int,List<ItemInfo>>> AllHeroList; 
	private int m_index;
	private List<C_AtlasItemList> atlasItemList;
	private List<ItemInfo> longPressInfo;

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_ReturnBtn_click",new EventData(this,null)));
		
		for(int i=0; i<Viewer.TypeBtns.Length; i++)
		{
			Viewer.TypeBtns[i].onClick.Add(new EventDelegate(this,"on_TypeBtns_click",new EventData(this,i+"")));
		}

		AllHeroList = new Dictionary<int, Dictionary<int,List<ItemInfo>>>();
		atlasItemList = new List<C_AtlasItemList>();
		longPressInfo = new List<ItemInfo>();
		jibanIds = new List<string>();

		
		initView ();
	}
	
	public void Destroy()
	{
		
	}

	private void initView()
	{
		// This flag must be read before getHeroDataByDB, which uses it to decide whether 7-star
		// heroes are kept.
		isShowGoldCard = _root.Modules["atlasgoldcard"].AsBool;
		getHeroDataByDB ();
		StartCoroutine (setHeroItem (m_index));
	}

	private IEnumerator setHeroItem(int index)
	{
		destroyItem (atlasItemList);

		Dictionary<int, List<ItemInfo>> tempList = AllHeroList [index];

		// The key count gives the top star: 5 keys (2 to 6) start the loop at 6, 6 keys with the
		// gold card start it at 7, and it walks down to 2.
		int star = tempList.Count + 1;;
		while (star >=2) 
		{
			List<ItemInfo> heroInfo = tempList[star];
			if(heroInfo.Count > 0)
			{
				Transform item = Instantiate(Viewer.ItemList) as Transform;
				item.parent = Viewer.HeroTable.transform;
				item.localScale = Vector3.one;
				item.localPosition = Vector3.zero;

				C_AtlasItemList contro = new C_AtlasItemList();
				contro.Build(item.gameObject, this.transform);
				atlasItemList.Add(contro);

				int hasHeroCount = 0;
				foreach(ItemInfo iteminfo in heroInfo)
				{
					if(iteminfo.isHas)
					{
						hasHeroCount++;
					}
				}
				contro.Modeler.setInfo(heroInfo, star, hasHeroCount, heroInfo.Count);
			}
			star --;
		}
		// Layout and scroll reset wait 0.1 seconds after the rows are built. The current highlight
		// is then reapplied, because jibanIds persists across tab switches.
		yield return new WaitForSeconds(0.1f);
		Viewer.HeroTable.Reposition();
		Viewer.HeroScrollVIew.ResetPosition();

		showPressIcon();
	}
	/// <summary>
	/// 删除原有的item;
	/// </summary>
	/// <param name="itemList">Item list.</param>
	private void destroyItem(List<C_AtlasItemList> itemList)
	{
		foreach (C_AtlasItemList s in itemList) 
		{
			s.Destroy();
		}
		itemList.Clear ();
	}

	public void setComeInType(int type)
	{
		ComeInType = type;
	}
	/// <summary>
	/// 从本地知识库读取英雄,
	/// </summary>
	private void getHeroDataByDB()
	{
		string itemIds = string.Empty;
		
		string sql = "SELECT B FROM sg_show ORDER BY A asc";
		
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		int index = 0;
		while(query.Step())
		{
			// Only the first four rows are used; later rows are read but ignored.
			if(index < 4)
			{
				string id = query.GetString("B");
				string[] ids;
				ids = id.Split('#');
				// A value containing # holds alternatives, and the one at position
				// _root.VersionControl is chosen.
				if(ids.Length>1)
				{
					id = ids[_root.VersionControl];
				}
				if(index == 0)
				{
					itemIds = id;
				}
				else
				{
					itemIds = itemIds + "|" + id;
				}
			}
			index++;
		}
		query.Release ();

		disposeHeroData (itemIds);
	}

	
	/// <summary>
	/// 处理英雄图鉴信息.
	/// </summary>
	/// <param name="itemIdList">英雄Id列表.</param>
	private void disposeHeroData(string itemIdList)
	{
		string sql = string.Empty;
		SQLiteQuery query;
		ItemInfo iteminfo;
		List<Hero> heroList;
		JSONArray heroDataArry;
		int star;
		string[] itemType = itemIdList.Split("|"[0]);
		for(int i=0; i< itemType.Length; i++)
		{
			// Each group string goes into the IN list unchanged, so it must already be a valid SQL
			// list.
			sql = "SELECT id,name,headpic,stars,heromark,profit_ids,color FROM sg_hero WHERE id IN (" + itemType[i] + ")";
			query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			Dictionary<int, List<ItemInfo>> itemInfoDict = new Dictionary<int, List<ItemInfo>>();
			List<ItemInfo> heroInfoList2 = new List<ItemInfo>();
			List<ItemInfo> heroInfoList3 = new List<ItemInfo>();
			List<ItemInfo> heroInfoList4 = new List<ItemInfo>();
			List<ItemInfo> heroInfoList5 = new List<ItemInfo>();
			List<ItemInfo> heroInfoList6 = new List<ItemInfo>();
			List<ItemInfo> heroInfoList7 = new List<ItemInfo>();
			heroDataArry = query.GetAllData();

			foreach (JSONNode heroData in heroDataArry) 
			{
				iteminfo = new ItemInfo ();
				iteminfo.id = heroData ["id"].Value;
				iteminfo.name = heroData ["name"].Value;
				iteminfo.color = heroData ["color"].AsInt;
				iteminfo.headPic = heroData ["headpic"].Value;
				iteminfo.stars = heroData ["stars"].Value;
				iteminfo.type = "hero";
				iteminfo.heromark = heroData ["heromark"].AsInt;
				iteminfo.jiban_ids = heroData ["profit_ids"].Value;

				heroList = _root.heroService.getHerosByHeroProfitId (iteminfo.jiban_ids);
				// A hero counts as owned when the hero service returns at least one hero for its
				// profit ids.
				if (heroList.Count == 0) {
					iteminfo.isHas = false;
				} else {
					iteminfo.isHas = true;
				}

				star = int.Parse(iteminfo.stars);
				// Heroes whose star value is outside 2 to 7 are dropped, and so are 7-star heroes
				// when the gold card module is off.
				switch (star) {
				case 2:
					heroInfoList2.Add (iteminfo);
					break;
				case 3:
					heroInfoList3.Add (iteminfo);
					break;
				case 4:
					heroInfoList4.Add (iteminfo);
					break;
				case 5:
					heroInfoList5.Add (iteminfo);
					break;
				case 6:
					heroInfoList6.Add (iteminfo);
					break;
				case 7:
					if (isShowGoldCard) {
						heroInfoList7.Add (iteminfo);
					}
					break;
				}
			}
			itemInfoDict.Add (2, heroInfoList2);
			itemInfoDict.Add (3, heroInfoList3);
			itemInfoDict.Add (4, heroInfoList4);
			itemInfoDict.Add (5, heroInfoList5);
			itemInfoDict.Add (6, heroInfoList6);
			if (isShowGoldCard) {
				itemInfoDict.Add (7, heroInfoList7);
			}
			AllHeroList.Add (i, itemInfoDict);
			query.Release ();
		}
	}



	private void on_ReturnBtn_click()
	{
		if(ComeInType == ComeIn_AdviceGroup)
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["AdviceGroup"]);
		}
		else if(ComeInType == ComeIn_MainScene)
		{
			_root.MVCManagerInc.del_control("C_Atlas");
			_root.MVCManagerInc.add_control("C_MainScene",new C_MainScene());
			_root.MVCManagerInc.add_control("C_PeopleInfo",new C_PeopleInfo());
			_root.MVCManagerInc.add_control("C_GameMenu",new C_GameMenu());
		}
	}

	/// <summary>
	/// Each tab was registered with its index as the event name; a name that matches no case keeps
	/// the previous index.
	/// </summary>
	private void on_TypeBtns_click(EventData e)
	{
		switch(e.Name)
		{
		case "0":
			m_index = 0;
			break;
		case "1":
			m_index = 1;
			break;
		case "2":
			m_index = 2;
			break;
		case "3":
			m_index = 3;
			break;
		}
		StartCoroutine (setHeroItem(m_index));
	}

	/// <summary>
	/// 长按显示妖灵.
	/// </summary>
	public void setLongPressData(ItemInfo itemInfo)
	{
		m_currentInfo = itemInfo;
		jibanIds.Clear ();
		// The pressed hero always comes first in jibanIds, and setLongPressIcon uses that position
		// to colour it differently.
		jibanIds.Add (itemInfo.id);
		if (itemInfo.jiban_ids != null && itemInfo.jiban_ids != string.Empty) 
		{
			string[] jibanData = m_currentInfo.jiban_ids.Split(',');
			for (int i = 0; i < jibanData.Length; i++) 
			{
				JSONNode heroJiBanData = getData(jibanData[i]);
				//关联妖灵数据;
				if(heroJiBanData != null)
				{
					string condition = heroJiBanData["condition"].Value;
					string[][] conditionArray = StringUtil.str2Array(condition);
					for(int j=0; j<conditionArray.Length; j++)
					{
						// Column 1 of each condition row is a hero id. The pressed hero is
						// skipped, but other ids may be added more than once.
						if(itemInfo.id != conditionArray[j][1])
						{
							jibanIds.Add(conditionArray[j][1]);
						}
					}
				}
			}
		}
		showPressIcon ();
	
	}
	
	/// <summary>
	/// 获取羁绊数据.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	private JSONNode getData(string id)
	{
		int profitId;
		// This returns null for an id that is not an integer, and also when no profit row passes
		// the id below 20000 and version switch filters.
		if(!int.TryParse(id, out profitId))
		{
			return null;
		}
		string sql = "select condition from sg_profit where id < 20000 And id = {0} And switch IN ("+StringUtil.getVersionControlIds()+")";
		string str = string.Format(sql, profitId);
		
		SQLiteQuery query = new SQLiteQuery(ConnDB.ins.DB, str);
		JSONNode ret = null;
		if(query.Step())
		{
			ret = query.GetOneData();
		}
		query.Release();
		query = null;
		
		return ret;
	}
	
	private void showPressIcon()
	{
		if(jibanIds != null && jibanIds.Count > 0)
		{
			foreach(C_AtlasItemList s in atlasItemList)
			{
				s.Modeler.setLongPressIcon(jibanIds);
			}
		}
	}
}
