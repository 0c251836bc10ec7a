/*
 * Drives one activity copy entry: its card, its remaining challenges and the purchase of more
 * challenges. Call order matters: setInfo stores the buy table that setJSONData later copies into
 * the JSON as physicalmaxbuy, and that JSON is what the info window reads. setNums refreshes the
 * counts from a server reply. Clicking the card opens either the money tree or the activity copy
 * info window.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_ActivityCopy : ModelBase
{
	public V_ActivityCopy Viewer;
	public C_ActivityCopy Controler;
	private String copy_id;
	private int remainnums;
	private int buynums;
	private string buynumdata;
	private string copyname;
	
	private JSONNode m_jsonData;

	 /// <summary>
	 /// Description offsets for card positions 0 to 3; setBgPosition indexes this array directly,
	 /// so any other index throws.
	 /// </summary>
	 private Vector3[] pos = new Vector3[]
	{
		new Vector3(-96,111,0),//1
		new Vector3(134, 140 ,0),//2
		new Vector3(-96,140,0),//3
		new Vector3(120,170,0)//4
	};

	
	public void init()
	{
		Viewer.BgClick.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,(string)null)));
		Viewer.AddBtn.onClick.Add(new EventDelegate(this,"on_AddBtn_click",new EventData(this,(string)null)));
	}
	
	public void setInfo(string _bg,string _name,string _remainnums,string _rewards,
	                    string _state,string _openInfo, string _itemId,string _copyid, int _buynums,string _buynumdata)
	{
		copy_id = _copyid;
		// int.Parse throws if the remaining count text is not numeric.
		remainnums = int.Parse(_remainnums);
		buynums = _buynums;
		buynumdata = _buynumdata;
		copyname = _name;
		Viewer.Bg.spriteName = _bg;
		Viewer.Bg.MakePixelPerfect();
		Viewer.Bg.depth = 1;
		Viewer.RemainNums.text = _root.getLanguageByCode(10002) + _remainnums;
		Viewer.Rewards.text = _rewards;
		Viewer.OpenCondition.text = _openInfo;

		if(_state == "close")
		{
			Viewer.Gray.ChangeGrey();
			Viewer.BgClick.transform.GetComponent<BoxCollider>().enabled=false;
			Viewer.AddBtn.gameObject.SetActive(false);
		}

		if (_openInfo == null || _openInfo == string.Empty) 
		{
			Viewer.OpenCondition.gameObject.SetActive(false);
		}

		// This check runs after the closed-state branch, so copy 300001 shows its add button even
		// when it is closed.
		if (copy_id == "300001") {
			Viewer.AddBtn.gameObject.SetActive(true);
		}
	}
	public string getCopyId()
	{
		return copy_id;
	}

	public void setJSONData(JSONNode jsonData)
	{
		m_jsonData = jsonData;
		Viewer.CostPhysical.text = m_jsonData["physical"].Value;
		m_jsonData ["physicalmaxbuy"] = buynumdata;

	}

	//刷新剩余次数
	public void setNums(JSONNode info)
	{
		buynums = info["buynums"].AsInt;
		remainnums = info["remainnums"].AsInt;
		Viewer.RemainNums.text = _root.getLanguageByCode(10002) + remainnums;
	}

	void showActivityCopyInfo()
	{
		C_ActivityCopyInfo control = new C_ActivityCopyInfo ();
		_root.MVCManagerInc.add_control ("C_ActivityCopyInfo", control);
		control.Modeler.setInfo (m_jsonData,copyname);
	}
	
	
	public void setBgPosition(int index)
	{
		if(index == 1 ||index == 3 )
		{
			Viewer.PicBg.flip = UIBasicSprite.Flip.Horizontally;
		}
		// Cards at indexes 1 and 3 are mirrored; the description offset is set for every index.
		Viewer.DescTrsf.localPosition = pos[index];
	}


	private void start_fight()
	{
		JSONNode node = new JSONClass();
		node["code"] = "17-4";
		node["round"].AsInt = 1;


		node["activitycopy_id"] = copy_id;

		_root.MVCManagerInc.send ("C_BattleProxy", "get_data", node);
		
	}
	//点击效果
	public void on_click(EventData e)//弹出对话框，进入战斗
	{
		// A battle proxy control is registered on every click, before the window for either branch
		// opens.
		C_BattleProxy C_BattleProxyInc = new C_BattleProxy ();
		_root.MVCManagerInc.add_control ("C_BattleProxy", C_BattleProxyInc);
		
		if (copy_id == "300001") {
			C_MoneyTree m = new C_MoneyTree ();
			_root.MVCManagerInc.add_control ("C_MoneyTree",m);
			m.Modeler.setInfo(m_jsonData ["copperlist"].Value);
		} else {
			showActivityCopyInfo();
		}
	}

	
	//购买挑战次数
	public void on_AddBtn_click(EventData e)
	{
		// More challenges can only be bought once none are left.
		if (remainnums > 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10112));
			return;
		}
		// The buy table is comma-separated, and each entry is copy id|consume|base|step. For the
		// matching entry the price is base + buynums × step, so base 10, step 5 and 2 purchases
		// give 20. With no match the price stays 0 and consume stays empty.
		string[] str = buynumdata.Split(new char[]{","[0]});
		string[] j;
		int li=0;
		string consume=string.Empty;
		for(int i=0;i<str.Length;i++)
		{
			j=str[i].Split(new char[]{"|"[0]});
			if(j[0]==copy_id)
			{
				consume=j[1];
				int a=int.Parse(j[2]);
				int b=int.Parse(j[3]);
				li=a+buynums*b;
				break;
			}
		}
		
		
		string title = _root.getLanguageByCode(10113);
		title=title.Replace("$Y$",li.ToString()).Replace("$X$",copyname);
		
		string content=_root.getLanguageByCode(10114);
		content=content.Replace("$X$",buynums.ToString());
		
		string vip=(string)_root.UserInfo["vip"];
		
		string buy="[ffff00]"+_root.getLanguageByCode(10100)+"            "+_root.getLanguageByCode(10116);
		buy=buy.Replace("$X$",consume);
		
		C_BuyCountTips tc = new C_BuyCountTips();
		_root.MVCManagerInc.add_control("C_BuyCountTips", tc);
		tc.Modeler.setInfo(2, title, content, buy,vip);
		tc.Modeler.setData(copy_id);
	}
}
