/*
 * Fills the activity copy info window from the JSON prepared by M_ActivityCopy and lets the player
 * buy more challenges from it. setInfo fills the labels, stores the remaining count and sets up
 * the prebuilt reward items, and a coroutine then repositions the grid. The buy flow reads the buy
 * table that M_ActivityCopy.setJSONData inserted as physicalmaxbuy.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class M_ActivityCopyInfo : ModelBase
{
	public C_ActivityCopyInfo Controler;
	public V_ActivityCopyInfo Viewer;

	private JSONNode m_jsonData;
	private string buynumdata;
	private string copyName;

	private int m_remainNums;

	public void init()
	{
		Viewer.ClostBtn.onClick.Add(new EventDelegate(this, "on_ClostBtn_click", new EventData(this, (string)null)));
		Viewer.AddChallengeBtn.onClick.Add(new EventDelegate(this, "on_AddChallengeBtn_click", new EventData(this, (string)null)));
	}

	public void Destroy()
	{

	}

	public void setInfo(JSONNode jsonData,string name)
	{
		m_jsonData = jsonData;
		Viewer.Title.text = name;
		copyName = name;
		Viewer.Desc.text = jsonData["openinfo"].Value;
		Viewer.CostPhysical.text = jsonData["physical"].Value;
		setRemainNum(jsonData["remainnums"].AsInt);
		initScrollView(jsonData["multidata"] as JSONArray);

	}

	public void setRemainNum(int remainNum)
	{
		m_remainNums = remainNum;
		Viewer.ChallengeCount.text = m_remainNums.ToString();
	}

	private void initScrollView(JSONArray jsonArray)
	{
		// Items are taken from the view's prebuilt array by index, so the view needs at least as
		// many items as multidata has entries.
		for(int i = 0; i < jsonArray.Count; i ++)
		{
			ActivityCopyInfoItem item = Viewer.ActivityCopyInfoItemObjs[i];
			item.setInfo(jsonArray[i],i,m_jsonData);
		}

		// Started by name, so the string must match the coroutine method's name.
		StartCoroutine("resetPosition");
	}
	
	private IEnumerator resetPosition()
	{
		// Waits 0.1 seconds after the items are filled, then repositions the grid and resets the
		// scroll view.
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	private void addChallengeCount()
	{
		// Reads the count from m_remainNums, so later setRemainNum updates are seen here.
		int remain = m_remainNums;
		if(remain > 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10112));
			return;
		}

		//实现购买效果
		buynumdata = m_jsonData["physicalmaxbuy"].Value;
		// Each comma-separated entry is copy id|consume|base|step; the matching entry's price is
		// base + buynums × step, so base 10, step 5 and 2 purchases give 20, and with no match the
		// price is 0.
		string[] str = buynumdata.Split(new char[]{","[0]});
		string[] j;

		string activitycopy_id = m_jsonData["activitycopy_id"].Value;
		int buynums = m_jsonData["buynums"].AsInt;
		int li=0;
		string consume=string.Empty;
		for(int i=0;i<str.Length;i++)
		{
			j=str[i].Split(new char[]{"|"[0]});
			if(j[0]==activitycopy_id)
			{
				consume=j[1];
				int a=int.Parse(j[2]);
				int b=int.Parse(j[3]);
				li=a+buynums*b;
				break;
			}
		}

		
		string title = _root.getLanguageByCode(10113);
		title=title.Replace("$Y$",li.ToString()).Replace("$X$",copyName);
		
		string content=_root.getLanguageByCode(10114);
		content=content.Replace("$X$",buynums.ToString());
		
		string vip=(string)_root.UserInfo["vip"];
		
		string buy="[ffff00]"+_root.getLanguageByCode(10100)+"            "+_root.getLanguageByCode(10116);
		buy=buy.Replace("$X$",consume);
		
		C_BuyCountTips tc = new C_BuyCountTips();
		_root.MVCManagerInc.add_control("C_BuyCountTips", tc);
		tc.Modeler.setInfo(2, title, content, buy,vip);
		tc.Modeler.setData(activitycopy_id);
	}

	void on_ClostBtn_click()
	{
		// Closing removes the whole control by its registered name.
		_root.MVCManagerInc.del_control("C_ActivityCopyInfo");
	}
	void on_AddChallengeBtn_click()
	{
		addChallengeCount();
	}
}
