/*
 * Model for the total-login reward panel. init subscribes to the 38-14 reply and requests the list
 * with type 1. A reply tagged 1 builds one row per reward entry. A reply tagged 2 is a claim
 * result: it greys the row recorded by setCurrenrRewardIndex, applies rewards and purse, opens a
 * reward window and updates the red-dot flag. Replies with either tag refresh the login-day count
 * and the activity period.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_TotalLoginReward : ModelBase {

	public V_TotalLoginReward Viewer;
	public C_TotalLoginReward Controler;

	private int _currentDay;
	
	/// <summary>
	/// Index of the row whose receive button was last pressed. A row reports it through the MVC
	/// manager, and the tag 2 reply uses it to find that row in itemList.
	/// </summary>
	private int _currentRewardIndex;

	private List<C_TotalLoginRewardItem> itemList = new List<C_TotalLoginRewardItem>();
	
	public M_TotalLoginReward (){}

	public void init()
	{
		EventCenter.instance ().asyn_add (this,"Php_38_14");
		sendPhp();
	}

	public void Destroy()
	{
		EventCenter.instance ().remove (this,"Php_38_14");
	}
	
	private void sendPhp()
	{
		JSONNode newDataNode = new JSONClass();
		newDataNode ["code"] = "38-14"; 
		// Type 1 requests the list. Rows send type 2 along with a day index to claim a reward.
		newDataNode ["data"]["type"]="1";
		_root.NetProxyInc.send_to_socket_php (newDataNode,true);
	}
	
	private void Php_38_14(EventData e)
	{
		JSONNode data = (e.Data as JSONNode) ["content"];
		string tag = (string)data["tag"];
		// logins is parsed as the count of days logged in. starttime and endtime are parsed as
		// longs and formatted by DateTimeUtil.
		_currentDay = int.Parse((string)data["logins"]);
		string starttime =(string) data["starttime"];
		string endtime = (string)data["endtime"];
		string status = (string)data["status"];
		JSONArray loginrewardlist = data ["loginrewardlist"] as JSONArray;
		if (tag == "1") 
		{
			setItemList (loginrewardlist);
		}
		else if(tag == "2")
		{
			C_TotalLoginRewardItem tmp = itemList[_currentRewardIndex];
			tmp.Modeler.setButtonState ("false");

			JSONNode purse = data["purse"] as JSONNode;
			JSONNode rewards = data["rewards"] as JSONNode;

			RewardData reward = new RewardData();
			reward.init(_root,rewards);
			_root.RefreshPurse(purse,false);

			
			Transform _unit = Instantiate(Viewer.rewardMC) as Transform;
			_unit.parent = Viewer.transform;
			_unit.localPosition = Vector3.zero;
			_unit.localScale = Vector3.one;
			
			C_RewardWindow rewardWindow = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",rewardWindow);
			rewardWindow.Build(_unit.gameObject,this.transform);
			rewardWindow.Modeler.setInfo(reward);

			// A status of "true" sets the loginreward red-dot flag to 1; any other status sets it
			// to 0.
			if(status == "true")
			{
				_root.RedModeulesInfo["loginreward"].AsInt  = 1;
			}else
			{
				_root.RedModeulesInfo["loginreward"].AsInt  = 0;
			}
		}

		Viewer.LoginDay.text = _currentDay + string.Empty;
		Viewer.ActivityTime.text = _root.getLanguageByCode (10489) + getFormatTime(long.Parse(starttime)) + " —— " + getFormatTime (long.Parse(endtime));
	}
	
	private void setItemList(JSONArray jsonArray)
	{
		for (int i = 0; i < jsonArray.Count; i++) 
		{
			Transform _unit = Instantiate (Viewer.Item) as Transform;
			_unit.parent = Viewer.Grid.transform;
			_unit.localPosition = Vector3.zero;
			_unit.localScale = Vector3.one;
			JSONNode itemInfo = jsonArray[i];
			C_TotalLoginRewardItem item  = new C_TotalLoginRewardItem();
			item.Build(_unit.gameObject,this.transform);
			// Each row receives the current login count and its own array index, which it reports
			// back when it is claimed.
			item.Modeler.setInfo(itemInfo,_currentDay,i);
			itemList.Add(item);
		}

		Viewer.ScrollView.ResetPosition ();
		Viewer.Grid.Reposition ();
	}
	
	private string getFormatTime(long time){
		return  DateTimeUtil.time_to_string_e8 (time);
	}

	public void setCurrenrRewardIndex(int index)
	{
		_currentRewardIndex = index;
	}
}
