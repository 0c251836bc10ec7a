/*
 * Drives the limited-exchange activity screen. init hooks up the preview buttons, subscribes to
 * the 38-12 response and sends a type-1 request. The reply sets the period text, starts a
 * one-second countdown and fills four exchange slots through setItemList, which a slot's own model
 * also calls after an exchange. Every slot model listens to the same response, so mark is 1 only
 * while this model waits for its own request. The preview panels are built from the stored
 * rewardlist once, on the first preview click.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class M_LimitExchange : ModelBase
{
	public V_LimitExchange Viewer;
	public C_LimitExchange Controler;
	
	private int requestType;
	private int requestIndex;
	private int remainsTime;
	/// <summary>
	/// 1 while this model's own request is pending; Php_38_12 ignores replies while it is 0.
	/// </summary>
	private int mark = 0;
	private string exchangeType = string.Empty;
	private SimpleJSON.JSONNode rewardStrs;
	
	public SimpleJSON.JSONNode tempDatas;	//列表中每个item的数据
	
	public List<C_LimitExchangeItem> limitExchangeItems;

	/// <summary>
	/// Set to 1 once the preview grids are filled, so later clicks only show the panel.
	/// </summary>
	private int mark2 = 0;
	
	public M_LimitExchange ()
	{
	}
	
	public void init ()
	{
		limitExchangeItems = new List<C_LimitExchangeItem>();
		
		Viewer.ClosePreviewBtn.onClick.Add(new EventDelegate(this, "on_ClosePreviewBtn_click"));
		Viewer.PreviewBtn.onClick.Add(new EventDelegate(this, "on_PreviewBtn_click"));
		
		EventCenter.instance ().asyn_add (this, "Php_38_12");
		
		exchangeInit();
	}
	
	public void Destroy ()
	{
		EventCenter.instance ().remove (this, "Php_38_12");
	}
	
	public void on_ClosePreviewBtn_click (EventData e)
	{
		Viewer.RewardPreview.active = false;
	}
	
	public void on_PreviewBtn_click (EventData e)
	{	
		Viewer.RewardPreview.active = true;
		Viewer.ListScrollView.ResetPosition();
		if(mark2 == 1)
			return;
		mark2 = 1;
		herosoulPreview();
		treasurePreview();
	}
	
	public void phpRequest ()
	{
		mark = 1;
		SimpleJSON.JSONClass os = new SimpleJSON.JSONClass ();
		os ["code"] = "38-12";
		os ["data"] = new SimpleJSON.JSONClass ();
		os ["data"] ["type"].AsInt = requestType;
		os ["data"] ["exchangetype"] = exchangeType;
		os ["data"] ["index"].AsInt = requestIndex;
		_root.NetProxyInc.send_to_socket_php (os);
	}
	
	//整个活动初始化
	public void exchangeInit ()
	{
		requestType = 1;
		phpRequest ();
	}
	
	public void Php_38_12 (EventData e)
	{
		if (mark == 0) {
			return;
		}
		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode) ["content"];
	
		rewardStrs = content ["rewardlist"];
		long startTime = content ["starttime"].AsInt;
		long endTime = content ["endtime"].AsInt;
		
		DateTime currentDate = DateTime.Now;
		// Seconds since the Unix epoch: the epoch is converted to local time, so subtracting it
		// from local now gives a count that can be compared with the server's times.
		long timeStamp = (long)(currentDate - new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ()).TotalSeconds;
		remainsTime = (int)(endTime - timeStamp);
		
		if(remainsTime > 0)
		{
			// Runs remainCountTime at once and then every second; nothing starts if the end time
			// has passed.
			InvokeRepeating("remainCountTime", 0, 1);
		}
		
		setActivityTime (startTime, endTime);
		
		SimpleJSON.JSONNode herosouls = content ["exchangelist"] ["herosoul"];
		SimpleJSON.JSONNode treasures = content ["exchangelist"] ["treasure"];
		
		StartCoroutine(setItemList(herosouls,treasures));
		
		mark = 0;
	}
	
	//生成兑换列表上的item
	public IEnumerator setItemList(SimpleJSON.JSONNode _herosoul, SimpleJSON.JSONNode _treasure)
	{
		Transform itemParent = Viewer.ItemGrid.transform;
		
		SimpleJSON.JSONNode itemInfo = null;
		
		C_LimitExchangeItem itemC = null;
		
		// Slots built by an earlier call are reused and only refilled; a missing slot is cloned
		// from ItemT.
		int length = limitExchangeItems.Count;
		
		// Always four slots: i 0 and 1 read herosoul[0] and [1], and i 2 and 3 read treasure[i-2],
		// so i 3 reads treasure[1].
		for (int i = 0; i < 4; i++) 
		{
			if(i < length)
			{
				if(i<2)
				{
					itemInfo = _herosoul[i];
				}
				else
				{
					itemInfo = _treasure[i-2];
				}
				
				itemC = limitExchangeItems[i];
				itemC.Modeler.setInfo(itemInfo,i);
			}
			else
			{
				Transform tempT = Instantiate(Viewer.ItemT) as Transform;
				tempT.name = "item" + i;
				tempT.parent = itemParent;
				tempT.localPosition = Vector3.zero;
				tempT.localScale = Vector3.one;
				
				itemC = new C_LimitExchangeItem();
				itemC.Build(tempT.gameObject,this.transform);
				
				if(i<2)
				{
					itemInfo = _herosoul[i];
				}
				else
				{
					itemInfo = _treasure[i-2];
				}
				
				itemC.Modeler.setInfo(itemInfo,i);
				// Lets the slot reach its siblings and rebuild the list after an exchange.
				itemC.Modeler.limitExchange = this;
				
				limitExchangeItems.Add(itemC);
			}
		}
			
		// repositionNow only flags the grid to lay out on its update, so the scroll view reset
		// waits until the end of the frame.
		Viewer.ItemGrid.repositionNow = true;
		yield return new WaitForEndOfFrame();
		Viewer.ExchangeScrollView.ResetPosition();
	}
		
	//设置活动时间
	private void setActivityTime (long _startTime, long _endTime)
	{
		DateTime startTime = new DateTime(1970,1,1,0,0,0).AddSeconds((double)_startTime);
		DateTime endTime = new DateTime(1970,1,1,0,0,0).AddSeconds((double)_endTime);
		
		// Joins year, month and day with localized unit strings looked up by code, with a long
		// dash between start and end.
		string timeString = startTime.Date.Year + _root.getLanguageByCode(10252) + startTime.Date.Month + _root.getLanguageByCode(10253) + startTime.Date.Day +
			_root.getLanguageByCode(10254) + "——" + endTime.Date.Year + _root.getLanguageByCode(10252) + endTime.Date.Month + _root.getLanguageByCode(10253) + 
				endTime.Date.Day + _root.getLanguageByCode(10254);
		
		Viewer.ActivityPeriod.text = timeString;
		
	}
	
	//设置倒计时
	private void remainCountTime()
	{
		if(remainsTime <= 0)
		{
			Viewer.EndLeftTime.text = _root.getLanguageByCode(10257);
			CancelInvoke("remainCountTime");
		}
		else
		{
			// Treats the remaining seconds as a date past the epoch so its fields read as a
			// duration: 90061 seconds gives 1970-01-02 01:01:01, shown as 1 day, 1 hour, 1 minute,
			// 1 second.
			DateTime leftTime = new DateTime(1970,1,1,0,0,0).AddSeconds((double)remainsTime);
			Viewer.EndLeftTime.text = (leftTime.Day-1) + _root.getLanguageByCode(10258) + leftTime.Hour + _root.getLanguageByCode(10259) +
				leftTime.Minute + _root.getLanguageByCode(10260) + leftTime.Second + _root.getLanguageByCode(10261);
			// Day restarts each month, so Month is prepended as well: 32 days left gives Month 2
			// and Day 2, shown as 1 month 1 day.
			if(leftTime.Month > 1)
			{
				Viewer.EndLeftTime.text = (leftTime.Month-1) + _root.getLanguageByCode(10253) + Viewer.EndLeftTime.text;
			}
			
			remainsTime = remainsTime - 1;
		}	
	}
	
	//魂将预览
	public void herosoulPreview()
	{
		Transform tempTran = Viewer.HerosoulGrid.transform;
		Transform tempItemT;
		C_CommonIcon tempItemC;
		// Entry 0 of rewardlist is a comma-separated herosoul list; an empty string leaves the
		// grid and its background untouched.
		string herosoul = (string)rewardStrs[0];
		if(herosoul == string.Empty)
			return;
		string[] herosouls = herosoul.Split(',');
		string itemDesc = string.Empty;
		// Four icons per row: 9 entries give ceil(9/4) = 3 rows, so with a cellHeight of 100 the
		// background is 30 + 300 = 330 high.
		int rowCount = (int)Math.Ceiling(herosouls.Length/4.0);
		Viewer.RewardHeroBg.height = 30 + (int)Viewer.HerosoulGrid.cellHeight * rowCount;
		for (int i = 0; i < herosouls.Length; i++) 
		{
			itemDesc = herosouls[i];
			tempItemT = Instantiate(Viewer.PreviewItemT) as Transform;
			tempItemT.name = "herosoul" + i;
			tempItemT.parent = tempTran;
			tempItemT.localPosition = Vector3.zero;
			tempItemT.localScale = Vector3.one;
			
			tempItemC = new C_CommonIcon();
			tempItemC.Build(tempItemT.gameObject,this.transform);
			tempItemC.Modeler.setRewardInfo(itemDesc);
		}
		
		Viewer.HerosoulGrid.Reposition();
	}
	
	//还魂预览
	public void treasurePreview()
	{
		Transform tempTran = Viewer.TreasureGrid.transform;
		Transform tempItemT;
		C_CommonIcon tempItemC;
		// Same layout as herosoulPreview, using rewardlist entry 1 with the treasure grid and
		// background.
		string treasure = (string)rewardStrs[1];
		if(treasure == string.Empty)
			return;
		string[] treasures = treasure.Split(',');
		string itemDesc = string.Empty;
		int rowCount = (int)Math.Ceiling(treasures.Length/4.0);
		Viewer.RewardTreasureBg.height = 30 + (int)Viewer.TreasureGrid.cellHeight * rowCount;
		for (int i = 0; i < treasures.Length; i++) 
		{
			itemDesc = treasures[i];
			tempItemT = Instantiate(Viewer.PreviewItemT) as Transform;
			tempItemT.name = "treasure" + i;
			tempItemT.parent = tempTran;
			tempItemT.localPosition = Vector3.zero;
			tempItemT.localScale = Vector3.one;
			
			tempItemC = new C_CommonIcon();
			tempItemC.Build(tempItemT.gameObject,this.transform);
			tempItemC.Modeler.setRewardInfo(itemDesc);
		}
		
		Viewer.TreasureGrid.Reposition();
	}
}
