/*
 * Runs a guild skill screen. init wires the tab, help and back buttons, subscribes to the
 * "Php_36_46" and "Php_36_47" replies, and sends a "36-45" request. That request's reply fills the
 * guild header, loads the "sg_teamskill" config and builds the rows. Tab clicks rebuild the rows
 * from the cached reply under another key, reusing a pool of item components. Each later reply
 * refreshes only the row at the index last passed to SetRecodeItemIndex, copies guild info into
 * the shared root, and shows a tip naming the skill last passed to setSkillName, so both setters
 * should run before such a reply arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
// Auto Generated 
public class M_GuildSkill : ModelBase {
	public C_GuildSkill Controler;
	public V_GuildSkill Viewer;
	
	/// <summary>
	/// Row pool: rows are reused or hidden across rebuilds and destroyed only in Destroy, and row i
	/// shows entry i of the current list.
	/// </summary>
	private List<GuildSkillItem> m_itemList; //物品列表
	private Transform itemParent; 

	/// <summary>
	/// Content of the latest reply. Tab clicks index into it, so they expect the "36-45" reply to
	/// have arrived first.
	/// </summary>
	private JSONNode _contentData;
	private JSONArray skillDataArray;

	/// <summary>
	/// 0 lists "teamskilldatalist" and 1 lists "teamskilllist". It starts at 0, which matches the
	/// first build.
	/// </summary>
	private int currentTab;
	private int _itemIndex;

	private string _skillName;
	
	public void init() {

		for(int i=0;i<2;++i) {
			// Each tab's EventData carries its index i, which on_TabBtns_click casts back to int.
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_TabBtns_click",new EventData(this,null, i)));
			Viewer.HelpPanelCloseBtn[i].onClick.Add(new EventDelegate(this,"on_HelpPanelCloseBtn_click",new EventData(this,null)));
		}
		Viewer.HelpBtn.onClick.Add(new EventDelegate(this,"on_HelpBtn_click",new EventData(this, null)));
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this, null)));
        
        // These stay subscribed until Destroy. The "Php_36_45" handler is added in
        // send_to_Php_36_45 and removes itself when its reply arrives.
        EventCenter.instance().asyn_add(this,"Php_36_46");
        EventCenter.instance().asyn_add(this,"Php_36_47");

        send_to_Php_36_45();

        m_itemList = new List<GuildSkillItem>();
        itemParent = Viewer.Grid.transform;
	}
	public void Destroy() {

        DestroyGoodList();
        m_itemList = null;

        EventCenter.instance().remove(this, "Php_36_46");
        EventCenter.instance().remove(this, "Php_36_47");

    }

    private void RefreshUserInfo()
    {
        JSONNode userData = _root.UserInfo;
        Viewer.FightValue.text = userData["strength"].Value;
        Viewer.CopperValue.text = StringUtil.copperTranslate(userData["copper"].Value);
        Viewer.GoldValue.text = userData["gold"].Value;
    }

    /// <summary>
    /// For each server row, a linear search over the config rows finds the one with the same "id";
    /// with 5 rows and 20 config rows that is at most 100 comparisons.
    /// </summary>
    private void InitScrollView(JSONArray tempList)
    {
        int tempListL = tempList.Count;
        int mItemListL = m_itemList.Count;
        int skillDataArrayL = skillDataArray.Count;

        Transform rewardItemTrans;
        GuildSkillItem temp;

        JSONNode skillList = null;

        for (int i = 0; i < tempListL; ++i)
        {
            for (int k = 0; k < skillDataArrayL;++k )
            {
                if (tempList[i]["id"].Value == skillDataArray[k]["id"].Value)
                {
                    skillList = skillDataArray[k];
                    break;
                }
            }

            // Pooled rows are used first: with 3 pooled rows and 5 entries, rows 0-2 are reused
            // and 2 new rows are instantiated.
            if (i < mItemListL)
            {
                //Open visible
                temp = m_itemList[i];
            }
            else
            {
                //allocation
                rewardItemTrans = Instantiate(Viewer.ItemTrsf) as Transform;
                // Parenting under the grid and resetting local position and scale lets the grid
                // lay the new row out.
                rewardItemTrans.parent = itemParent;
                rewardItemTrans.localPosition = Vector3.zero;
                rewardItemTrans.localScale = Vector3.one;
                temp = rewardItemTrans.GetComponent<GuildSkillItem>();
                m_itemList.Add(temp);
            }
            temp.gameObject.SetActive(true);

            temp.SetInfo(tempList[i], skillList, currentTab, i);
        }

        //for extra close
        if (tempListL < mItemListL)
        {
            // Surplus rows are hidden, not destroyed: with 5 pooled rows and 2 entries, rows 2-4
            // are hidden.
            for (int i = tempListL; i < mItemListL; ++i)
            {
                m_itemList[i].gameObject.SetActive(false);
            }
        }
        // The coroutine is started by name, so renaming ResetPosition breaks this call without a
        // compile error.
        StartCoroutine("ResetPosition");
    }

    private IEnumerator ResetPosition()
    {
        // The grid and scroll view are repositioned 0.1 s after the rows change rather than in the
        // same frame.
        yield return new WaitForSeconds(0.1f);
        Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();
    }

    /// <summary>
    /// 清空s物品列表
    /// </summary>
    private void DestroyGoodList()
    {
        foreach (GuildSkillItem p in m_itemList)
        {
            Destroy(p.gameObject);
        }
        m_itemList.Clear();
    }

    public void SetRecodeItemIndex(int index)
    {
        _itemIndex = index;
    }

    private void RefreshItemData(JSONArray jsonArray, int index)
    {
        // The same index selects both the server entry and the pooled row, so the reply's list
        // must keep the order the rows were built in.
        m_itemList[index].RefreshData(jsonArray[index], currentTab);
    }

    public void setSkillName(string skillName)
    {
       _skillName = skillName;
    }


	#region network 

    private void Php_36_45(EventData e)
    {
        // One-shot: the handler unsubscribes itself, so a later "36-45" reply is not handled here.
        EventCenter.instance().remove(this, "Php_36_45");

        _contentData = ((SimpleJSON.JSONNode)e.Data)["content"];
        RefreshUserInfo();

        JSONNode guildInfo = _root.GuildInfo["teaminfo"];
        Viewer.GuildName.text = guildInfo["name"].Value;
        Viewer.GuildExp.text = guildInfo["exp"].Value;
        Viewer.GuildDevote.text = _root.GuildInfo["teammemberinfo"]["worth"].Value;

        skillDataArray = _root.getAllDatas("sg_teamskill");

        InitScrollView(_contentData["teamskilldatalist"] as JSONArray);
    }

    /// <summary>
    /// Refreshes from "teamskilllist" (the tab 1 list) and shows tip 11113. Php_36_47 does the same
    /// from "teamskilldatalist" (the tab 0 list) with tip 11112.
    /// </summary>
    private void Php_36_46(EventData e)
    {
        _contentData = ((SimpleJSON.JSONNode)e.Data)["content"];
        RefreshItemData(_contentData["teamskilllist"] as JSONArray, _itemIndex);

        JSONNode guildInfo = _contentData["teaminfo"];
        // Parsing the serialized text stores new nodes in the shared GuildInfo instead of nodes
        // taken from this reply.
        _root.GuildInfo["teaminfo"] = JSON.Parse(guildInfo.ToString());
        _root.GuildInfo["teammemberinfo"] = JSON.Parse(_contentData["teammemberinfo"].ToString());

        Viewer.GuildName.text = guildInfo["name"].Value;
        Viewer.GuildExp.text = guildInfo["exp"].Value;
        Viewer.GuildDevote.text = _contentData["teammemberinfo"]["worth"].Value;

        string str = StringUtil.formatString(11113, _skillName);
        SceneConfig.instance().show_systemTips(str);
    }

    private void Php_36_47(EventData e)
    {
        _contentData = ((SimpleJSON.JSONNode)e.Data)["content"];
        RefreshItemData(_contentData["teamskilldatalist"] as JSONArray, _itemIndex);

        JSONNode guildInfo = _contentData["teaminfo"];
        _root.GuildInfo["teaminfo"] = JSON.Parse(guildInfo.ToString());
        _root.GuildInfo["teammemberinfo"] = JSON.Parse(_contentData["teammemberinfo"].ToString());

        Viewer.GuildName.text = guildInfo["name"].Value;
        Viewer.GuildExp.text = guildInfo["exp"].Value;
        Viewer.GuildDevote.text = _contentData["teammemberinfo"]["worth"].Value;

        string str = StringUtil.formatString(11112, _skillName);
        SceneConfig.instance().show_systemTips(str);
    }

    private void send_to_Php_36_45() {
        // Subscribing before sending means the handler is already registered when the reply is
        // dispatched.
        EventCenter.instance().asyn_add(this,"Php_36_45");

        JSONNode data = new JSONClass();
        data.Add("code",new JSONData("36-45"));
        data.Add("data",new JSONData(""));
		_root.NetProxyInc.send_to_socket_php(data,true);
    }
	
	#endregion
	#region View callback	
	
    private void on_TabBtns_click(EventData e) {
        int _tabIndex = (int)e.Data;
        if ( _tabIndex == currentTab)
        {
            //equals
            return;
        }

        currentTab = _tabIndex;
        if (currentTab == 0)
        {
            InitScrollView(_contentData["teamskilldatalist"] as JSONArray);
        }
        else if (currentTab == 1)
        {
            InitScrollView(_contentData["teamskilllist"] as JSONArray);
        }
    }
	private void on_HelpBtn_click(){
		if(!Viewer.HelpPanel.activeInHierarchy) {
			Viewer.HelpPanel.SetActive(true);
		}
	}
	private void on_HelpPanelCloseBtn_click(){
		if(Viewer.HelpPanel.activeInHierarchy) {
			Viewer.HelpPanel.SetActive(false);
		}
	}
	private void on_BackBtn_click(){
		_root.MVCManagerInc.add_control("C_GuildMain",new C_GuildMain());
		_root.MVCManagerInc.del_control("C_GuildSkill");
	}
	#endregion
}
