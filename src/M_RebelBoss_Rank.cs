/*
 * Shows the rebel boss ranking window, which has two tabs: a battle ranking and a reward ranking.
 * Both are filled from one server reply. init wires the buttons and event handlers, then sends
 * request 42-8. Php_42_8 stores the reply's content, and initView splits it into one list per tab,
 * shows the player's own rank and draws the first list. A tab click sets m_type, which picks the
 * prefab, grid and scroll view that initScrollView uses, then redraws that tab's list. Destroy
 * removes both event registrations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_RebelBoss_Rank : ModelBase {
	public C_RebelBoss_Rank Controler;
	
	public V_RebelBoss_Rank Viewer;
	
	private JSONNode m_contentData;
	
	/// <summary>
	/// Index 0 holds totalgestelist and index 1 holds rewardlist. These match the tab strings "0"
	/// and "1" given to the buttons in init.
	/// </summary>
	private List<JSONNode> m_dataList;
	
	private List<GameObject> m_rankList;
	
	/// <summary>
	/// Tab index, 0 or 1. It starts at 0, so the first draw uses the battle ranking prefab and
	/// grid.
	/// </summary>
	private int m_type;
	
	public void init()
	{
		Viewer.CloseBtn_Top.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.CloseBtn_Bottom.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.BattleRankBtn.onClick.Add(new EventDelegate(this, "on_RankOptionBtn_click", new EventData(this, "0")));
		Viewer.RewardRankBtn.onClick.Add(new EventDelegate(this, "on_RankOptionBtn_click", new EventData(this, "1")));
		EventCenter.instance().asyn_add(this, "Php_18_20");
		EventCenter.instance().asyn_add(this, "Php_42_8");
		m_rankList = new List<GameObject>();
		
		send_to_Php_42_8();
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_18_20");
		EventCenter.instance().remove(this, "Php_42_8");
	}
	
	private void initView()
	{
		m_dataList = new List<JSONNode>();
		m_dataList.Add(m_contentData["totalgestelist"]);
		m_dataList.Add(m_contentData["rewardlist"]);
		
		JSONNode myRankData = m_contentData["rankingdata"];
		Viewer.MyRank.text = myRankData["ranking"].Value;
		
		if(myRankData["rewarddata"] != null)
		{
			// Shows the third '|'-separated field of rewarddata, so the value needs at least three
			// fields.
			Viewer.RankReward.text = myRankData["rewarddata"].Value.Split('|')[2];
		}
		initScrollView(m_dataList[0].AsArray);
	}
	
	private void initScrollView(JSONArray jsonData)
	{
		destroyGoodList();
		
		// Entries whose userinfo reads as the string "null" get no row. The row count can
		// therefore fall below jsonData.Count, while setInfo still receives the entry's position i
		// in the full list.
		for(int i = 0; i < jsonData.Count; i++)
		{
			if (jsonData[i]["userinfo"].Value != "null") {
				Transform item = Instantiate(Viewer.RebelBossRankItemTrsf[m_type] ) as Transform;
				item.parent = Viewer.Grid[m_type].transform;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;
				m_rankList.Add(item.gameObject);
				
				if (m_type == 0) {
					RebelBossRankItem itemCom = item.GetComponent<RebelBossRankItem>();
					itemCom.setInfo(jsonData[i], i);
				}else{
					RebelBossRankRewardItem itemCom = item.GetComponent<RebelBossRankRewardItem>();
					itemCom.setInfo(jsonData[i], i);
				}
			}
		}
		// resetPosition lays out the grid and scroll view of the current m_type 0.1 seconds later.
		StartCoroutine("resetPosition");
	}
	
	private IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid[m_type].Reposition();
		Viewer.ScrollView[m_type].ResetPosition();
	}
	
	private void destroyGoodList()
	{
		foreach(GameObject go in m_rankList)
		{
			Destroy(go);
		}
		
		m_rankList.Clear();
	}
	
////////////////////////////////////////////////////////////////////
//EventManager

	public void Php_18_20(EventData e)
	{
		// Opens another player's squad view from the reply data. The 18-20 request is sent by a
		// ranking row's lineup button.
		C_Squad squad = new C_Squad();
		squad.BuildViewOtherSquad();
		squad.ViewOtherModeler.initData(e.Data as JSONNode);
	}
	
	public void Php_42_8(EventData e)
	{
		m_contentData = ( e.Data as JSONNode )["content"];
		
		initView();
	}
	
	private void send_to_Php_42_8()
	{
		JSONNode jn = new JSONClass();
		jn["code"] = "42-8";
		jn["data"] = new JSONClass();
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}

	
////////////////////////////////////////////////////////////////////
//onClick
	
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_RebelBoss_Rank");
	}
	
	private void on_RankOptionBtn_click(EventData e)
	{
		// e.Name carries the tab string set in init. A click before the 42-8 reply would find
		// m_dataList still null.
		int value = int.Parse(e.Name);
		m_type = value;
		foreach(GameObject go in Viewer.RankObj)
		{
			go.SetActive(false);
		}
		
		Viewer.RankObj[value].SetActive(true);
		
		initScrollView(m_dataList[value].AsArray);
	}
}
