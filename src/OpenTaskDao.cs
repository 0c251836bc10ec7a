/*
 * Data types for the seven-day event and static helpers that build and sort them from server JSON.
 * OPen7DaysTask holds one task, and its init derives IsCanGetReward from the status.
 * Open7DaysStore holds one half-price offer, and isCanBuy compares purchases with the limit.
 * OpenTaskDao splits a day's tasks into three tabs by fixed Category sets, each time returning a
 * new list with completed tasks first, and turns the store array into a list. Categories in none
 * of the sets, such as 22 or 24, appear in no tab.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Open7 days task.
/// </summary>
public class OPen7DaysTask
{
	//id
	string rewardId;
	string openTaskId;
	int count;
	/// <summary>
	/// Compared with the exact text "completed" by init and by sortOpenTaskByCompleted.
	/// </summary>
	string status;
	int day;
	/// <summary>
	/// Selects the tab through OpenTaskDao's fixed category sets.
	/// </summary>
	int category;
	int complete;
	string rewardData;
	/// <summary>
	/// Set in init; M_7Days.chageTaskListItem clears it after a claim.
	/// </summary>
	bool isCanGetReward;//是否可以领取

	string name;
	string intro;

	public string RewardId
	{
		get
		{
			return this.rewardId;
		}
		set
		{
			this.rewardId = value;
		}
	}
	public string OpenTaskId
	{
		get
		{
			return this.openTaskId;
		}
		set
		{
			this.openTaskId = value;
		}
	}


	public int Count
	{
		get
		{
			return this.count;
		}
		set
		{
			this.count = value;
		}
	}


	public string Status
	{
		get
		{
			return this.status;
		}
		set
		{
			this.status = value;
		}
	}


	public int Day
	{
		get
		{
			return this.day;
		}
		set
		{
			this.day = value;
		}
	}


	public int Category
	{
		get
		{
			return this.category;
		}
		set
		{
			this.category = value;
		}
	}


	public int Complete
	{
		get
		{
			return this.complete;
		}
		set
		{
			this.complete = value;
		}
	}
	public string RewardData
	{
		get
		{
			return this.rewardData;
		}
		set
		{
			this.rewardData = value;
		}
	}
	public bool IsCanGetReward
	{
		get
		{
			return this.isCanGetReward;
		}
		set
		{
			this.isCanGetReward = value;
		}
	}
	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}
	public string Intro
	{
		get
		{
			return this.intro;
		}
		set
		{
			this.intro = value;
		}
	}
	public void init(SimpleJSON.JSONNode data)
	{
		this.rewardId = data["id"].Value;
		this.openTaskId = data["opentask_id"].Value;
		this.count = data["count"].AsInt;
		this.status = data["status"].Value;
		this.day = data["day"].AsInt;
		this.category = data["category"].AsInt;
		this.complete = data["complete"].AsInt;
		this.rewardData = data["rewarddata"].Value;
		this.name = data["name"].Value;
		this.intro = data["intro"].Value;
		// "completed" gives true; any other text gives false, including "Completed", because
		// string == is case-sensitive.
		this.isCanGetReward = status == "completed" ? true : false;
	}
}

/// <summary>
/// Open7 days store.
/// </summary>
public class Open7DaysStore
{
	string storeId; 
	string name;
	string type;
	int count;
	int soldNums;//已卖出道具数
	int maxBuyNums;//最大购买数
	float maxRatio;//购买百分比
	int needVIP;//需要vip
	int freeSeconds;//免费时间
	int redNums;//vip按钮上面的红色数字
	string originalGold;
	string gold;
	int score;
	int useNow;
	/// <summary>
	/// Pipe-separated: M_7daybuy reads the first field as a type flag and the second as an id.
	/// </summary>
	string item_id;
	string hero_view_id;
	int day;
	/// <summary>
	/// Compared against maxBuyNums by isCanBuy.
	/// </summary>
	int buyNums;

	public string StoreId
	{
		get
		{
			return this.storeId;
		}
		set
		{
			this.storeId = value;
		}
	}
	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}
	public string Type
	{
		get
		{
			return this.type;
		}
		set
		{
			this.type = value;
		}
	}
	public int Count
	{
		get
		{
			return this.count;
		}
		set
		{
			this.count = value;
		}
	}
	public int SoldNums
	{
		get
		{
			return this.soldNums;
		}
		set
		{
			this.soldNums = value;
		}
	}
	public int MaxBuyNums
	{
		get
		{
			return this.maxBuyNums;
		}
		set
		{
			this.maxBuyNums = value;
		}
	}
	public float MaxRatio
	{
		get
		{
			return this.maxRatio;
		}
		set
		{
			this.maxRatio = value;
		}
	}
	public int NeedVIP
	{
		get
		{
			return this.needVIP;
		}
		set
		{
			this.needVIP = value;
		}
	}
	public int FreeSeconds
	{
		get
		{
			return this.freeSeconds;
		}
		set
		{
			this.freeSeconds = value;
		}
	}
	public int RedNums
	{
		get
		{
			return this.redNums;
		}
		set
		{
			this.redNums = value;
		}
	}
	public string OriginalGold
	{
		get
		{
			return originalGold;
		}
		set
		{
			originalGold = value;
		}
	}
	public string Gold
	{
		get
		{
			return gold;
		}
		set
		{
			gold = value;
		}
	}
	public int Score
	{
		get
		{
			return this.score;
		}
		set
		{
			this.score = value;
		}
	}
	public int UseNow
	{
		get
		{
			return this.useNow;
		}
		set
		{
			this.useNow = value;
		}
	}
	public string Item_id
	{
		get
		{
			return this.item_id;
		}
		set
		{
			this.item_id = value;
		}
	}
	public string Hero_view_id
	{
		get
		{
			return this.hero_view_id;
		}
		set
		{
			this.hero_view_id = value;
		}
	}
	public int Day
	{
		get
		{
			return this.day;
		}
		set
		{
			this.day = value;
		}
	}
	public int BuyNums
	{
		get
		{
			return this.buyNums;
		}
		set
		{
			this.buyNums = value;
		}
	}

	public bool isCanBuy()
	{
		// Example: maxBuyNums 1 and buyNums 0 gives true; buyNums 1 gives false. With maxBuyNums 0
		// it is never true.
		return maxBuyNums > buyNums ? true : false;
	}
	public void init(SimpleJSON.JSONNode jsonData)
	{
		storeId = jsonData ["id"].Value;
		name = jsonData ["name"].Value;
		type = jsonData ["type"].Value;
		soldNums = jsonData ["soldnums"].AsInt;
		maxBuyNums = jsonData ["maxbuynums"].AsInt;
		maxRatio = jsonData ["maxratio"].AsFloat;
		needVIP = jsonData ["needvip"].AsInt;
		freeSeconds = jsonData ["freeseconds"].AsInt;
		redNums = jsonData ["rednums"].AsInt;
		originalGold = jsonData ["originalgold"].Value;
		gold = jsonData ["gold"].Value;
		score = jsonData ["score"].AsInt;
		useNow = jsonData ["usenow"].AsInt;
		item_id = jsonData ["item_id"].Value;
		hero_view_id = jsonData ["hero_view_id"].Value;
		day = jsonData ["day"].AsInt;
		buyNums = jsonData ["buynums"].AsInt;
		count = jsonData ["count"].AsInt ;
	}
}

public class OpenTaskDao{


	//至尊福利
	public static List<OPen7DaysTask> getEveryDayWelfareTask(List<OPen7DaysTask> openTaskList)
	{
		List<OPen7DaysTask> taskList = new List<OPen7DaysTask>();
		foreach (OPen7DaysTask task in openTaskList) {
			// Categories 20 and 21 form the first tab.
			if (task.Category == 20 || task.Category == 21) {
				taskList.Add (task);
			}
		}
		taskList = sortOpenTaskByCompleted (taskList);
		return taskList;
	}
	//战力突破
	public static List<OPen7DaysTask> getOpenTask_1(List<OPen7DaysTask> openTaskList)
	{
		List<OPen7DaysTask> taskList = new List<OPen7DaysTask>();
		foreach (OPen7DaysTask task in openTaskList) {
			// Ten categories feed the second tab; the sets do not overlap, so a task appears in at
			// most one tab.
			if (task.Category == 1 || task.Category == 2 || task.Category == 5 || task.Category == 8 
				|| task.Category == 9 || task.Category == 12 || task.Category == 14 || task.Category == 15
				|| task.Category == 23 || task.Category == 25) {
				taskList.Add (task);
			}
		}
		taskList = sortOpenTaskByCompleted (taskList);
		return taskList;
	}
	//等级突破
	public static List<OPen7DaysTask> getOpenTask_2(List<OPen7DaysTask> openTaskList)
	{
		List<OPen7DaysTask> taskList = new List<OPen7DaysTask>();
		foreach (OPen7DaysTask task in openTaskList) {
			// Thirteen categories feed the third tab.
			if (task.Category == 3 || task.Category == 4 || task.Category == 6 || task.Category == 7 
				|| task.Category == 10 || task.Category == 11 || task.Category == 13
				|| task.Category == 16 || task.Category == 17 || task.Category == 18 || task.Category == 19 || task.Category == 26 || task.Category == 27) {
				taskList.Add (task);
			}
		}
		taskList = sortOpenTaskByCompleted (taskList);
		return taskList;
	}
	//排序
	public static List<OPen7DaysTask>  sortOpenTaskByCompleted(List<OPen7DaysTask> openTaskList)
	{
		// Stable partition into a new list, leaving the input untouched. For example, [A open, B
		// completed, C open, D completed] becomes [B, D, A, C].
		List<OPen7DaysTask> taskList = new List<OPen7DaysTask>();
		List<OPen7DaysTask> taskTemp = new List<OPen7DaysTask>();
		foreach (OPen7DaysTask task in openTaskList) {
			if (task.Status == "completed") {
				taskList.Add (task);
			} else {
				taskTemp.Add (task);
			}
		}
		taskList.AddRange (taskTemp);
		return taskList;
	}
	//获取日常特惠列表
	public static List<Open7DaysStore> getHalfPriceStoreList(SimpleJSON.JSONArray jsonArray){
		// One store per array element, in array order; M_7Days indexes the result by day, so the
		// order must follow the days. A null array, for example from a failed as cast, throws in
		// the foreach.
		List<Open7DaysStore> tempList = new List<Open7DaysStore>();
		foreach (SimpleJSON.JSONNode jsonNode in jsonArray) {
			Open7DaysStore store = new Open7DaysStore();
			store.init (jsonNode);

			tempList.Add (store);
		}
		return tempList;
	}
}
