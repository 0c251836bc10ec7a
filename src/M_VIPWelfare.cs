/*
 * Model for the VIP welfare window, which has a daily tab and a weekly tab. init wires the
 * day-reward and tab buttons, subscribes Php_38_2, sends a 38-2 request with draw 0, and loads a
 * texture; Destroy undoes the subscription and the texture and destroys the week items. Each
 * Php_38_2 event rebuilds the day reward lists, the week items, the red dot and the claim button
 * state. When the reply's tag is not "0", the handler also refreshes the purse and opens a reward
 * window. The day claim here and the week purchases in VIPWelfareWeekItem use the same code, 38-2,
 * with draw 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_VIPWelfare : ModelBase
{
	public C_VIPWelfare Controler;
	public V_VIPWelfare Viewer;

	/// <summary>
	/// Whether the first VIP reward can be claimed, taken from viprewards[0].status; it is false
	/// until a reply is handled.
	/// </summary>
	bool isCanGet = false;

	/// <summary>
	/// Icons for day grid 0, and for every other grid index, respectively; setItemList picks the
	/// list by index.
	/// </summary>
	List<C_CommonIcon> itemDayList1 = new List<C_CommonIcon>();
	List<C_CommonIcon> itemDayList2 = new List<C_CommonIcon>();
	List<VIPWelfareWeekItem> weekItemList = new List<VIPWelfareWeekItem>();

	public void init()
	{
		for(int i = 0 ; i < Viewer.DayRewardBtns.Length ; i++)
		{
			// The button index travels as the EventData name string, and the click handler parses
			// it back with int.Parse.
			Viewer.DayRewardBtns[i].onClick.Add(new EventDelegate(this,"on_DayRewardBtns_click",new EventData(this,i.ToString())));
		}
		for(int i = 0 ; i < Viewer.OptionsBtns.Length ; i++)
		{
			Viewer.OptionsBtns[i].onClick.Add(new EventDelegate(this,"on_OptionsBtns_click",new EventData(this,i.ToString())));
		}
		EventCenter.instance().asyn_add(this,"Php_38_2");
		sendPhp();
		SceneConfig.instance().LoadTexture("DialogHead/064","VIPWelfare");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_2");
		SceneConfig.instance().ReleaseTexture("VIPWelfare");
		destroyGoodList();
	}
	
	void sendPhp()
	{
		SimpleJSON.JSONNode jsonsend = new SimpleJSON.JSONClass();
		jsonsend["code"] = "38-2"; 
		// The initial request sends draw 0, while the claim click sends draw 1 together with type
		// and index.
		jsonsend["data"]["draw"] = "0";
		_root.NetProxyInc.send_to_socket_php(jsonsend, true);
	}
	
	void Php_38_2(EventData e)
	{
		
		SimpleJSON.JSONNode php = new SimpleJSON.JSONClass();
		php = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONArray viprewards = php["content"]["viprewards"] as SimpleJSON.JSONArray;
		SimpleJSON.JSONArray weekrewards = php["content"]["weekrewards"] as SimpleJSON.JSONArray;
		SimpleJSON.JSONNode userInfo = _root.UserInfo;
		// int.Parse throws if the user's vip value is not a numeric string.
		int vipLevel = int.Parse((string)userInfo["vip"]);
		Viewer.VIPLevel.text = string.Format(_root.getLanguageByCode(10630),vipLevel);
		string tag = (string)php["content"]["tag"];
		// Only the first VIP reward's status drives the claim button, so viprewards must have at
		// least one entry.
		isCanGet = viprewards[0]["status"].AsBool;
		initDayWelfarePanel(viprewards);
		initWeekPanel(weekrewards);
		disposeWeekRedDot(weekrewards);
		refreshBtnState();
		
		// Only when tag differs from "0" are the purse refreshed and a RewardWindow built from the
		// RewardMC prefab and filled with the reply's rewards.
		if(tag != "0")
		{
			SimpleJSON.JSONNode purse = php["content"]["purse"];
			SimpleJSON.JSONNode rewards = php["content"]["rewards"];
			
			_root.RefreshPurse(purse, false);
			
			RewardData reward = new RewardData();
			reward.init(_root,rewards);
			
			Transform m_MC_temp = Instantiate(Viewer.RewardMC) as Transform;
			m_MC_temp.parent =  Viewer.transform;
			m_MC_temp.localPosition = Vector3.zero;
			m_MC_temp.localScale = Vector3.one;
			C_RewardWindow C_RewardWindow = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", C_RewardWindow);
			C_RewardWindow.Build(m_MC_temp.gameObject,this.transform);
			C_RewardWindow.Modeler.setInfo(reward);
		}
	}

	void initDayWelfarePanel(SimpleJSON.JSONArray vipRewards)
	{
		// vipRewards.Count must not exceed the lengths of VipDescs and DayGrids. The week section
		// is shown only when there is more than one VIP reward entry.
		for(int i=0; i<vipRewards.Count; i++)
		{
			Viewer.VipDescs[i].text = "VIP " + vipRewards[i]["vip"].Value;
			setItemList(vipRewards[i]["rewarddata"].Value,i);
		}
		Viewer.WeekObj.SetActive(vipRewards.Count > 1);
	}

	void setItemList(string rewards,int index)
	{
		// Old icons for this grid are destroyed first, so repeated replies do not stack duplicate
		// icons.
		destroyDayList(index);
		string[] temp = rewards.Split(',');
		for(int i=0; i<temp.Length; i++)
		{
			Transform trsfTemp = Instantiate(Viewer.Item) as Transform;
			trsfTemp.parent =  Viewer.DayGrids[index].transform;
			trsfTemp.localScale = Vector3.one;
			trsfTemp.position = Vector3.zero;
			C_CommonIcon CommonIcon = new C_CommonIcon();
			CommonIcon.Build(trsfTemp.gameObject,this.transform);
			CommonIcon.Modeler.setRewardInfoWithoutBgAndName(temp[i]);
			// Index 0 goes to itemDayList1, and every other index goes to itemDayList2.
			if(index == 0)
				itemDayList1.Add(CommonIcon);
			else
				itemDayList2.Add(CommonIcon);
		}

		Viewer.DayGrids[index].Reposition();
		Viewer.DayScrollViews[index].ResetPosition();
	}

	void refreshBtnState()
	{
		// This only disables the first claim button and relabels its text1 sibling; nothing here
		// turns the button back on.
		if(!isCanGet)
		{
			Viewer.DayRewardBtns[0].GetComponent<UISprite>().color = Color.blue;
			Viewer.DayRewardBtns[0].GetComponent<BoxCollider>().enabled = false;

			Viewer.DayRewardBtns[0].transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10202);
			Viewer.DayRewardBtns[0].transform.parent.Find("text1").GetComponent<UILabel>().color = Color.gray;
		}
	}
	
	void destroyDayList(int index)
	{
		if(index == 0)
		{
			foreach(C_CommonIcon item in itemDayList1)
			{
				item.Destroy();
			}
			itemDayList1.Clear();
		}
		else
		{
			foreach(C_CommonIcon item in itemDayList2)
			{
				item.Destroy();
			}
			itemDayList2.Clear();
		}

	}
	
	void initWeekPanel(SimpleJSON.JSONArray tempList)
	{
		// Earlier week items are destroyed before the list is rebuilt, so each reply replaces the
		// weekly rows instead of adding to them.
		destroyGoodList();
		
		for(int i=0 ; i< tempList.Count; i++)
		{
			Transform m_go = Instantiate(Viewer.VIPWelfareWeekItemTrsf) as Transform;
			m_go.parent =  Viewer.WeekGrid.transform;
			m_go.localPosition = Vector3.zero;
			m_go.localScale = Vector3.one;
			
			VIPWelfareWeekItem item = m_go.GetComponent<VIPWelfareWeekItem>();
			weekItemList.Add(item);
			item.setInfo(tempList[i],i);
		}
		
		// Grid and scroll view positions are reset in a coroutine after 0.1 s rather than
		// immediately.
		StartCoroutine("resetPosition");
	}
	
	IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Viewer.WeekGrid.Reposition ();
		Viewer.WeekScrollView.ResetPosition();
	}
	
	void destroyGoodList()
	{
		// Each week item first destroys its own reward icons, and then its game object is
		// destroyed.
		foreach(VIPWelfareWeekItem item in weekItemList)
		{
			item.destroyGoodList();
			Destroy(item.gameObject);
		}
		weekItemList.Clear();
	}
	
	void disposeWeekRedDot(SimpleJSON.JSONArray jsonArray)
	{
		int count = 0;
		// The loop stops at the first claimable week reward, so count is 0 or 1 and only records
		// whether any exists.
		foreach(SimpleJSON.JSONNode node in jsonArray)
		{
			if(node["status"].AsBool)
			{
				count++;
				break;
			}
		}
		
		Viewer.WeekRedDot.SetActive(count>0);
	}


	void on_DayRewardBtns_click(EventData e)
	{
		int index = int.Parse(e.Name);
		// Button 0 sends the claim request. Any other button opens recharge, but only when the
		// recharge module flag is on; otherwise it shows a tip and stops.
		if(index == 0)
		{
			SimpleJSON.JSONNode jsonsend = new SimpleJSON.JSONClass();
			jsonsend["code"] = "38-2"; 
			jsonsend["data"]["type"] = (index+1).ToString();
			jsonsend["data"]["index"] = index.ToString();
			jsonsend["data"]["draw"] = "1";
			_root.NetProxyInc.send_to_socket_php(jsonsend, true);
			refreshBtnState();
		}
		else
		{
			if (!_root.Modules["recharge"].AsBool)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
				return;
			}
			C_Recharge C_Recharge = new C_Recharge();
			_root.MVCManagerInc.add_control("C_Recharge", C_Recharge);
		}
	}
	
	void on_OptionsBtns_click(EventData e)
	{
		int index = int.Parse(e.Name);
		// Tab 0 shows the day panel; every other tab index shows the week panel.
		if(index == 0)
		{
			Viewer.DayPanelObj.SetActive(true);
			Viewer.WeekPanelObj.SetActive(false);
		}
		else
		{
			Viewer.DayPanelObj.SetActive(false);
			Viewer.WeekPanelObj.SetActive(true);
		}
	}
}
