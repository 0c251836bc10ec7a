/*
 * Model for one of the four exchange slots. setInfo maps the slot index to an exchange type and a
 * list position, fills the cost and count labels, and lays out five material icons and one target
 * icon. The refresh and exchange clicks clear every slot's mark, set this slot's mark to 2 or 3
 * and send a 38-12 request. All slots and the parent handle that shared response, and any listener
 * whose mark is 0 ignores it. A refresh re-renders this slot alone, while an exchange opens the
 * reward popup and rebuilds all slots through the parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class M_LimitExchangeItem:ModelBase
{
	public V_LimitExchangeItem Viewer;
	public C_LimitExchangeItem Controler;
	
	public M_LimitExchange limitExchange;
	
	private SimpleJSON.JSONNode itemInfo;
	
	private string exchangeType = string.Empty;
	private int requestType;
	private int requestIndex;
	/// <summary>
	/// 0 when idle, 2 while awaiting a refresh reply, 3 while awaiting an exchange reply; it is
	/// public so sibling slots can clear it.
	/// </summary>
	public int mark = 0;
	private int mIndex;
	
	/// <summary>
	/// Material icons, created on the first setLeftShow and reused afterwards.
	/// </summary>
	private List<C_CommonIcon> goodsItemCs;
	
	private C_CommonIcon rightItemC;
	
	private string rightStr;
	
	public M_LimitExchangeItem()
	{
	}
	
	public void init()
	{
		Viewer.RefreshBtn.onClick.Add(new EventDelegate(this,"on_RefreshBtn_click"));
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate(this,"on_ExchangeBtn_click"));
		EventCenter.instance().asyn_add(this,"Php_38_12");
		
		goodsItemCs = new List<C_CommonIcon>();
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_12");
	}
	
	public void phpRequest()
	{
		SimpleJSON.JSONClass os = new SimpleJSON.JSONClass();
		os["code"] = "38-12";
		os["data"] = new SimpleJSON.JSONClass();
		os["data"]["type"].AsInt = requestType;
		os["data"]["exchangetype"] = exchangeType;
		os["data"]["index"].AsInt = requestIndex;
		_root.NetProxyInc.send_to_socket_php(os);
	}
	
	public void Php_38_12(EventData e)
	{
		if(mark == 0)
			return;
		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
		if(mark == 3)
		{
			C_OnlineRewardPopup popC = new C_OnlineRewardPopup();
			_root.MVCManagerInc.add_control("C_OnlineRewardPopup",popC);
			popC.Modeler.LimitExchangeCome(rightStr,2);
			SimpleJSON.JSONNode rewardsJ = content["rewards"];	
			RewardData rewardData = new RewardData();
			rewardData.init(_root,rewardsJ);
			SimpleJSON.JSONNode herosouls = content ["exchangelist"] ["herosoul"];
			SimpleJSON.JSONNode treasures = content ["exchangelist"] ["treasure"];
			// Runs on this slot but refills all four slots from the new exchangelist.
			this.StartCoroutine(limitExchange.setItemList(herosouls,treasures));			
		}
		if (mark == 2)
		{
			SimpleJSON.JSONNode tempInfo = content["exchangelist"][exchangeType];
			// Only this slot's entry is read again: exchangeType and requestIndex pick it, for
			// example treasure[1] for slot 3.
			setInfo(tempInfo[requestIndex], mIndex);
		}
		
		_root.RefreshPurse(content["purse"]);
		
		mark = 0;
	}
	
	public void setInfo(SimpleJSON.JSONNode _info, int _index)
	{
		itemInfo = _info;
		mIndex = _index;
		
		// Slots 0 and 1 are herosoul and slots 2 and 3 are treasure; index % 2 is the position in
		// that type's list, so slot 2 sends treasure index 0.
		if(_index==0 || _index == 1)
		{
			Viewer.Title.text = _root.getLanguageByCode(10262);
			exchangeType = "herosoul";
		}
		else
		{
			Viewer.Title.text = _root.getLanguageByCode(10263);
			exchangeType = "treasure";
		}
		if(_index%2 == 0)
		{
			requestIndex = 0;
		}
		else
		{
			requestIndex = 1;
		}
		
		int cost = itemInfo["cost"].AsInt;
		int total = itemInfo["count"].AsInt;
		int pay = itemInfo["per"].AsInt;
		
		Viewer.RefreshCost.text = cost.ToString();
		Viewer.ExchangeTimes.text = pay.ToString();
		Viewer.TotalTimes.text = total.ToString();
		
		string leftStr = (string)itemInfo["material"];
		rightStr = (string)itemInfo["target"];
		
		setLeftShow(leftStr);
		setRightShow(rightStr);
		Viewer.itemObj.SetActive(true);
	}
	
	//大将、魂魄 刷新
	public void on_RefreshBtn_click(EventData e)
	{
		// Clearing every slot's mark makes this slot the only one that acts on the shared reply.
		for(int i = 0 ; i < limitExchange.limitExchangeItems.Count ; i++)
		{
			limitExchange.limitExchangeItems[i].Modeler.mark = 0;
		}
		
		mark = 2;
		requestType = 2;
		phpRequest();
	}
	
	//大将、魂魄 兑换
	public void on_ExchangeBtn_click(EventData e)
	{
		for(int i = 0 ; i < limitExchange.limitExchangeItems.Count ; i++)
		{
			limitExchange.limitExchangeItems[i].Modeler.mark = 0;
		}
		mark = 3;
		requestType = 3;
		phpRequest();
	}
	
	//设置兑换前的道具列表
	public void setLeftShow(string _list)
	{
		// Expects at least five comma-separated entries; each splits on '|' with the item id at
		// position 1 and the needed count at position 2.
		string[] tempList = _list.Split(',');
		
		Transform parentTran = Viewer.ItemParent;
		Transform tempTran;
		C_CommonIcon tempItemC =null;
		int hasCount = 0;
		string reward;
		int count = goodsItemCs.Count;
		
		for (int i = 0; i < 5; i++) 
		{
			if(i<count)
			{
				reward = tempList[i];
				tempItemC = goodsItemCs[i];
				tempItemC.Modeler.setRewardInfo(reward);
			}
			else
			{
				reward = tempList[i];
				tempTran = Instantiate(Viewer.ItemT) as Transform;
				tempTran.name = "item" + i;
				tempTran.parent = parentTran;
				tempTran.localPosition = getPosition(i);
				tempTran.localScale = Vector3.one;
				
				tempItemC = new C_CommonIcon();
				goodsItemCs.Add(tempItemC);
				tempItemC.Build(tempTran.gameObject,this.transform);
				
				tempItemC.Modeler.setRewardInfo(reward);
			}
			
			// The fifth icon is shown in green and skips the bag count.
			if(i == 4)
			{
				tempItemC.Modeler.Viewer.Nums.color = Color.green;
				break;
			}
			
			List<Goods> goodsList = _root.BagDataInc.getGoodsByItemId(int.Parse(reward.Split('|')[1]));
			int itemId = int.Parse(reward.Split('|')[1]);
			
			// Owned count is the first stack's count times the number of stacks, minus one for
			// each stack equipped on a hero: 3 stacks of 1 with one equipped give 2, shown in red
			// as 2/3 when 3 are needed.
			if(goodsList.Count != 0)
			{
				hasCount = goodsList[0].getCount();
				hasCount = hasCount * goodsList.Count;
				for (int j = 0; j < goodsList.Count; j++) 
				{
					//已装备的魂将不计算在内
					if(goodsList[j].getHeroId() != 0)
						hasCount = hasCount - 1;
				}
			}
			else
			{
				hasCount = 0;
			}
			
			int neednum = int.Parse(reward.Split('|')[2]);
			if(hasCount < neednum)
			{
				tempItemC.Modeler.Viewer.Nums.color = Color.red;
			}
			else
			{
				tempItemC.Modeler.Viewer.Nums.color = Color.green;
			}
			
			tempItemC.Modeler.Viewer.Nums.text = hasCount.ToString() + "/" + neednum.ToString();
			
		}
	}
	
	//设置兑换后的物品
	public void setRightShow(string _list)
	{
		Transform parentTran = Viewer.ItemParent;
		Transform tempTran;
		string reward = _list;
		
		// The target icon is created once at a fixed spot right of the materials; later calls only
		// change its reward, and its green count colour is set once.
		if(rightItemC == null)
		{
			tempTran = Instantiate(Viewer.ItemT) as Transform;
			tempTran.name = "item5";
			tempTran.parent = parentTran;
			tempTran.localPosition = new Vector3(215,9,0);
			tempTran.localScale = Vector3.one;
			
			rightItemC = new C_CommonIcon();
			rightItemC.Build(tempTran.gameObject,this.transform);
			
			rightItemC.Modeler.setRewardInfo(reward);
			rightItemC.Modeler.Viewer.Nums.color = Color.green;
		}
		else
		{
			rightItemC.Modeler.setRewardInfo(reward);
		}
		
	}
	
	/// <summary>
	/// Fixed local positions for the five material icons: 0 and 1 stacked on the left, 2 in the
	/// middle, 3 and 4 stacked on the right; any other index gives the origin.
	/// </summary>
	public Vector3 getPosition(int index)
	{
		Vector3 itemP = new Vector3(0,0,0);
		switch(index)
		{
		case 0:
			itemP = new Vector3(-215,89,0);
			break;
		case 1:
			itemP = new Vector3(-215,-71,0);
			break;
		case 2:
			itemP = new Vector3(-75,9,0);
			break;
		case 3:
			itemP = new Vector3(65,89,0);
			break; 
		case 4:
			itemP = new Vector3(65,-71,0);
			break;
		}
		return itemP;
	}

}
