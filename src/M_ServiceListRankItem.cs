/*
 * Fills one ranking row and lets the player inspect that user's squad. setInfo records the NPC
 * flag and user id, sets the rank, name and gender-based head sprite, and animates the reward
 * icons in. Clicking the head of a non-NPC row sends request 18-20, and the reply opens a C_Squad
 * view of the other player. Each row registers its own Php_18_20 handler, so viewOtherSquadListen
 * marks the row that actually sent the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_ServiceListRankItem : ModelBase
{
	public C_ServiceListRankItem Controler;
	public V_ServiceListRankItem Viewer;

	private bool isReachLevel;
	private int user_id;
	private bool isNPC;
	private string headName;
    private bool viewOtherSquadListen; // 查看其他玩家阵型 监听

	public void init()
	{
	    EventCenter.instance().asyn_add(this, "Php_18_20");
		Viewer.headBtn.onClick.Add(new EventDelegate(this,"on_Head_click",new EventData(this,null)));
	}
	
	public void Destroy()
	{
        EventCenter.instance().remove(this, "Php_18_20");
	}

	public void setInfo(JSONNode info)
	{
		// Any non-zero isnpc marks the row as an NPC, whose head click is ignored.
		if(info["isnpc"].AsInt == 0)
		{
			this.isNPC = false;
		}
		else
		{
			this.isNPC = true;
		}

		this.user_id = info["userinfo"]["user_id"].AsInt;
		
		Viewer.rank.text = "第"+info["tranking"].Value+"名";
		Viewer.nickName.text = info["userinfo"]["nickname"].Value;
		string url = HeroUtil.getUserIconSpriteName(info["userinfo"]["gender"].AsInt);
        Viewer.HeadPic.spriteName = url;
		StartCoroutine(setItemList(info["rewarddata"]));
	}
	
	private IEnumerator setItemList(JSONNode datas)
	{
		// rewarddata is a comma-separated list; each entry becomes a C_CommonIcon that starts at
		// (-100,100,0) and tweens over 0.15 s to x = 110*i, e.g. the third icon ends at x = 220,
		// with a 0.15 s wait before the next one starts.
		string[] rewarddataStr = datas.Value.Split(new char[]{','});
		int m_len = rewarddataStr.Length;
	    var item_parent = this.Viewer.Grid.transform;
		for (int i=0; i<m_len; i++)
		{
		    string reward = rewarddataStr[i];
			 Transform temp_mc = Instantiate(this.Viewer.serviceListRankChildItem)as Transform;
		  	 temp_mc.parent = item_parent;
			 temp_mc.localPosition = new Vector3(-100,100,0);
		  	 temp_mc.localScale = Vector3.one;
			 C_CommonIcon tempControl = new C_CommonIcon();
		     tempControl.Build(temp_mc.gameObject, this.transform);
		     // This exact reward string is shown through setUIInfo, with the name from language
		     // code 10355, instead of through setRewardInfo.
		     if(reward.Equals("1|1|0"))
		     {
		     	string tempname = _root.getLanguageByCode(10355);
		     	tempControl.Modeler.setUIInfo(1,6,"jinbi_xiao","props_6",5,tempname,string.Empty,null);
		     }
		     else
		     	tempControl.Modeler.setRewardInfo(reward);
            TweenPosition.Begin(temp_mc.gameObject,0.15f,new Vector3(110*i,0,0));
            yield return new WaitForSeconds(0.15f);
		}

	}

	/// <summary>
	/// Loads the for the head selecting by hero ID.
	/// </summary>
	/// <returns>The for the head selecting by hero I.</returns>
	/// <param name="hero_id">Hero_id.</param>
	public string LoadHeadPicByHeroID(int hero_id)
	{
		// Returns the headpic column of the last matching sg_hero row, or an empty string when no
		// row matches; the query is released after stepping.
		string headpic = string.Empty;
		string mysql = "SELECT * FROM sg_hero WHERE id = " + hero_id;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, mysql);
		while (query.Step()) {
			headpic = query.GetString ("headpic");
		}
		query.Release ();
		return headpic;
	}
	
	public void on_Head_click()
	{
        if( this.isNPC)
            return;
	    this.viewOtherSquadListen = true;
        JSONNode drawReqObj = new JSONClass();
        drawReqObj["code"] = "18-20";
        drawReqObj["data"] = new JSONClass();
        drawReqObj["data"]["user_id"] = this.user_id.ToString();
        _root.NetProxyInc.send_to_socket_php(drawReqObj,true);
    }
    
    
    void Php_18_20( EventData _v)
	{
	    // Every row receives the 18-20 reply; only the row whose flag is set handles it, and the
	    // flag is cleared at once so a later reply is ignored.
	    if( !this.viewOtherSquadListen)
	        return;
	    this.viewOtherSquadListen = false;
        C_Squad squad = new C_Squad();
        squad.BuildViewOtherSquad();
        squad.ViewOtherModeler.initData(_v.Data as JSONNode);
        squad.ViewOtherModeler.confirm = this.onVieweOtherSquadClose;
	}
	
	private void onVieweOtherSquadClose()
	{
        
	}
}
