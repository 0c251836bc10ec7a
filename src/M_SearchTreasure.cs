/*
 * Drives the treasure-search screen over request code 38-10. init wires the buttons, registers
 * Php_38_10 and sends an opening request, and the two gold buttons send further 38-10 requests
 * whose replies come back through the same handler. Each reply refreshes the gold, date range,
 * remaining count and free-search display. It then either lays out seven star-grouped item blocks
 * with a one-second countdown (tag "1") or builds a C_RewardWindow from the reward data. The
 * coolTime field is shared between the reply handler and the repeating TimerCount.
 */
using System;
using UnityEngine;
using System.Collections;
using SimpleJSON;


public class M_SearchTreasure : ModelBase {
	
	public C_SearchTreasure Controler;
	public V_SearchTreasure Viewer;
	
	/// <summary>
	/// Seconds left on the countdown, set from remaintime in each reply and decremented once per
	/// second by TimerCount.
	/// </summary>
	private int coolTime;
	private string tag;
	
	/// <summary>
	/// Seven slots, one per star level; a block's index in itemArray is its star level minus one.
	/// </summary>
	private JSONNode[] itemInfo = new JSONClass[7];
	private C_SearchTreasureItem[] itemArray = new C_SearchTreasureItem[7];
	
	ArrayList rewardItemList = new ArrayList();

	string _findGoldType = "1";
	public M_SearchTreasure()
	{
	
	}
	
	public void init ()
	{
		// Php_38_10 handles the reply to every 38-10 request this model sends, the opening one and
		// both gold searches.
		EventCenter.instance().asyn_add(this, "Php_38_10");


        // The third EventData argument arrives as e.Data in the handler, so the one-search button
        // passes 1 and the five-search button passes 5 as the count.
        Viewer.GoldOneBtn.onClick.Add(new EventDelegate(this, "gold_one_time",new EventData(this,null,1)));
		Viewer.GoldFiveBtn.onClick.Add(new EventDelegate(this, "gold_five_time",new EventData(this,null,5)));

		Viewer.RewardConfirmBtn.onClick.Add(new EventDelegate(this, "reward_confirm",new EventData(this,null)));

		// 打开预览窗口按钮
        Viewer.PreviewOpenBtn.onClick.Add(new EventDelegate(this, "open_previewPanel", new EventData(this, null)));
		Viewer.PreviewCloseBtn.onClick.Add(new EventDelegate(this, "close_previewPanel", new EventData(this, null)));
		sendPhpMessage();
	}
	
	/// <summary>
	/// Opening request: type "1" with no count, unlike the gold searches, which send type "2" plus
	/// counts.
	/// </summary>
	private void sendPhpMessage ()
	{
		
		JSONNode _data = new JSONClass();
		_data["code"] = "38-10";
		_data["data"]["type"] = "1";
		_root.NetProxyInc.send_to_socket_php( _data,true );
	}
	
	/// <summary>
	/// Reads the content fields of any 38-10 reply; starttime, endtime and remaintime go through
	/// double.Parse and int.Parse, so a missing or non-numeric value throws before any widget is
	/// updated.
	/// </summary>
	private void Php_38_10 (EventData e)
	{
		JSONNode _jsonData = new JSONClass();
		_jsonData = e.Data as JSONNode;
	       
		JSONArray jsonArray = new JSONArray();
		jsonArray = _jsonData["content"]["tomblist"] as JSONArray;
		double startTime = double.Parse(_jsonData["content"]["starttime"]);
		double endTime = double.Parse(_jsonData["content"]["endtime"]);
		string goldCount = _jsonData["content"]["purse"]["gold"];
		coolTime = int.Parse(_jsonData["content"]["remaintime"]);
		string freeTimes = _jsonData["content"]["freenums"];
		string totalTimes = _jsonData["content"]["totalnums"];
		tag = _jsonData["content"]["tag"];

		Viewer.GoldCount.text = goldCount;
   		Viewer.ActivityDay.text = getFormatDay(startTime) + " -- " + getFormatDay(endTime);
   		Viewer.RemainSearchTimes.text = totalTimes;

		setView_One_FreeTimes(freeTimes);

		// Tag "1" shows the item catalogue and starts the countdown; any other tag means the reply
		// carries a rewards node to display.
		if ( tag == "1" )
		{
			setItemList(jsonArray);
			InvokeRepeating("TimerCount",0,1);
		}
		else
		{
			JSONArray jsonArray_Reward = new JSONArray();
			jsonArray_Reward = _jsonData["content"]["rewards"]["itemlist"] as JSONArray;
			JSONNode jsonNode = _jsonData["content"]["rewards"];
			
			RewardData rewardData = new RewardData();
			rewardData.init(_root,jsonNode);
			
			// The reward prefab is parented to the view and reset to zero position and unit scale
			// before C_RewardWindow is registered with the MVC manager, built on it and given the
			// parsed RewardData.
			Transform prefab_MC = Instantiate(Viewer.RewardMC)as Transform;
			prefab_MC.parent = this.Viewer.transform;
			prefab_MC.localPosition = Vector3.zero;
			prefab_MC.localScale = Vector3.one;

			C_RewardWindow control = new C_RewardWindow();
			_root.MVCManagerInc.add_control( "C_RewardWindow",control );			
			control.Build(prefab_MC.gameObject, this.transform);
			control.Modeler.setInfo(rewardData);
		}
	}


	/// <summary>
	/// A freeTimes of exactly "0" hides the free-search counter and shows the Gold20 object; any
	/// other string, even an empty one, shows the counter with that text.
	/// </summary>
	private void setView_One_FreeTimes(string freeTimes)
	{
		if( freeTimes.Equals("0") )
		{
			Viewer.RemainSearch.active = false;
			Viewer.Gold20.active = true;
		}
		else
		{
			Viewer.Gold20.active = false;
			Viewer.RemainSearch.active = true;
			Viewer.FreeSearchText.text = freeTimes;
		}
	}
	
	
	/// <summary>
	/// _findGoldType records which button was pressed; the request's counts comes from the button's
	/// EventData, which is 1 here.
	/// </summary>
	private void gold_one_time (EventData e)
	{
		int type = (int)e.Data;
		_findGoldType = "1";
		JSONNode _data = new JSONClass();
		_data["code"]="38-10";
		_data["data"]["type"] = "2";
		_data["data"]["counts"] = type.ToString();
		_root.NetProxyInc.send_to_socket_php( _data,true );
	}
	
	private void gold_five_time (EventData e)
	{
		int type = (int)e.Data;
		_findGoldType = "5";

		JSONNode _data = new JSONClass();
		_data["code"]="38-10";
		_data["data"]["type"] = "2";
		_data["data"]["counts"] = type.ToString();
		_root.NetProxyInc.send_to_socket_php( _data,true );
	}
	
	private void reward_confirm()
	{
   		Viewer.RewardPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// 获得道具数组
	/// </summary>
	private void setItemArray()
	{
		// Instantiates seven item blocks into the table in order and stores the first at index 6
		// and the last at index 0, so the topmost block holds the highest star level.
		for (int i=0;i<itemArray.Length;i++)
		{
  			Transform mc = Instantiate(Viewer.Item)as Transform;
  			mc.parent = this.Viewer.Table.transform;
  			mc.localScale = Vector3.one;
  			
			C_SearchTreasureItem control = new C_SearchTreasureItem();
  			_root.MVCManagerInc.add_control( "C_SearchTreasureItem",control );
  			control.Build(mc.gameObject, this.transform);

  			itemArray[6-i] = control;
		}
	}
	
	
	/// <summary>
	/// 设置道具信息
	/// </summary>
	private void setItemList(JSONArray _jsonArray)
	{
  		
  		setItemArray();

  		// Each entry is a '|'-separated string whose second field is the item id; the whole string
  		// is kept as that item's reward data.
  		for (int i=0;i<_jsonArray.Count;i++)
  		{
	  		string str = _jsonArray[i].Value;
	  		string[] arr = str.Split(new char[]{','});
	  		
	  		string[] strArr = str.Split(new char[]{'|'});
	  		string id = strArr[1];
	  		JSONNode itemData =  _root.BagDataInc.getItemInfoById(id);

	  		// Ids unknown to the bag data are dropped; known ones are grouped by stars, which must
	  		// lie in 1 to 7 to index itemArray, e.g. stars 3 goes to itemArray[2].
	  		if(itemData != null )
	  		{
	  		   int stars = itemData["stars"].AsInt;
		       itemArray[stars-1].Modeler.addItemList(id,str);
	  		}
  		}

  		// Runs from index 6 down to 0 and passes i+1 as the star level, so each block gets the
  		// level of its slot; blocks with no items destroy their own view inside setItemInfo before
  		// the table is repositioned.
  		for (int i=itemArray.Length-1;i>=0;i--)
  		{
	  		itemArray[i].Modeler.setItemInfo(i+1);
	  	}

  		Viewer.Table.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	/// <summary>
	/// Treats _time as seconds since the Unix epoch; .Date drops the time of day before formatting.
	/// </summary>
	private string getFormatDay( double _time )
	{
		DateTime GTM_time = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		DateTime _dateTime = GTM_time.AddSeconds(_time);
		return _dateTime.Date.ToString("yy-MM-dd hh:mm:ss");
	}

	/// <summary>
	/// Called once a second through InvokeRepeating; with coolTime 3 the label shows 3, 2 and 1 on
	/// successive ticks, and the fourth tick cancels the repeat and leaves the last text in place.
	/// </summary>
	private void TimerCount()
	{
		if( coolTime <= 0)
		{
			CancelInvoke();
		}
		else
		{
			Viewer.CoolTime.text = StringUtil.getFormatTime(coolTime);
			coolTime--;
		}
	}

	/// <summary>
	/// Clears earlier reward entries, then builds one SearchTreasureRewardItem per entry from its
	/// item_id and count; init must run before setInfo because it fetches _root.
	/// </summary>
	private void setRewardInfo(JSONArray _jsonArray)
	{
		destroyRewardItem();

  		for (int i=0;i<_jsonArray.Count;i++)
  		{
  			JSONNode jsonObj = _jsonArray[i];
  			
  			Transform mc = Instantiate(Viewer.RewardItem)as Transform;
  			mc.parent = this.Viewer.RewardGrid.transform;
  			mc.localScale = Vector3.one;
  			
  			string id = jsonObj["item_id"];
  			string count = jsonObj["count"];

  			SearchTreasureRewardItem item = mc.GetComponent<SearchTreasureRewardItem>();
  			rewardItemList.Add(item);
  			item.init();
  			item.setInfo(id,count);
	  	}

  		Viewer.RewardGrid.Reposition();
		Viewer.RewardScrollView.ResetPosition();
	}

	/// <summary>
	/// Each item removes its own GameObject immediately, then the list is emptied so the next
	/// setRewardInfo starts from nothing.
	/// </summary>
	private void destroyRewardItem()
	{
		if( this.rewardItemList == null)
			return;

		for (int i = 0;i<rewardItemList.Count;i++)
		{
		   (rewardItemList[i] as SearchTreasureRewardItem).destroy();
		}

		rewardItemList.Clear();
	}

	private void open_previewPanel()
	{
		Viewer.PreviewPanel.SetActive(true);
	}
	
	private void close_previewPanel()
	{
		Viewer.PreviewPanel.SetActive(false);
	}
}
