/*
 * Lists battle-merit rewards. init sends 42-9, and the reply builds the list through
 * initScrollView. That method reuses existing item objects, creates extra ones when the list grows
 * and hides any surplus. A 42-10 reply, after a claim, rebuilds the list, refreshes the purse,
 * opens a reward window and updates M_RebelBoss's stats and red dot. Destroy destroys every item
 * object before removing the event handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;


public class M_RebelBoss_Gift : ModelBase {
	
	public C_RebelBoss_Gift Controler=null;
	public V_RebelBoss_Gift Viewer=null;

	private JSONNode m_contentData;
	private JSONArray m_invadeData;

	/// <summary>
	/// Pool of item objects kept between refreshes; index i always shows reward i.
	/// </summary>
	private List<RebelBossGiftItem> m_giftList;
	
	private int m_itemIndex = 0;

	/// <summary>
	/// The grid is repositioned only after the first fill; later refreshes only reset the scroll
	/// position.
	/// </summary>
	private bool isNeedInitGrid = true;

	public void init() {
		Viewer.CloseBtn_Bottom.onClick.Add (new EventDelegate (this, "on_CloseBtn_click", new EventData (this)));
		Viewer.CloseBtn_Top.onClick.Add (new EventDelegate (this, "on_CloseBtn_click", new EventData (this)));

		EventCenter.instance ().asyn_add (this, "Php_42_9");
		EventCenter.instance ().asyn_add (this, "Php_42_10");

		m_giftList = new List<RebelBossGiftItem> ();

		send_to_Php_42_9 ();
	}
	
	public void Destroy() {
		destroyGoodList ();

		EventCenter.instance ().remove (this, "Php_42_9");
		EventCenter.instance ().remove (this, "Php_42_10");
	}

	private void initView() {
		m_invadeData = m_contentData["invaderewardlist"] as JSONArray;
		initScrollView (m_invadeData);
	}

	// 刷新奖励列表
	private void initScrollView(JSONArray itemList) {
		int listCount = m_giftList.Count;
		// Example: with 5 pooled items and 3 rewards, items 0-2 are reused and 3-4 hidden; with 7
		// rewards, all 5 are reused and 2 new items are created.
		int count = itemList.Count;

		Transform item;
		RebelBossGiftItem scriptItem;
		for (int i = 0; i < count; i++) {
			if(i < listCount) {
				scriptItem = m_giftList[i];
			}else {		// 当道具列表长度　超过　已有列表长度的时候
				item = Instantiate (this.Viewer.RebelBossGiftItemTrsf) as Transform;
				item.parent = Viewer.Grid.transform;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;

				scriptItem = item.GetComponent<RebelBossGiftItem>();

				m_giftList.Add(scriptItem);
			}
			
			scriptItem.setInfo(itemList[i], i);
			scriptItem.SetActive(true);
		}
		
		if (count < listCount) {		// 如果列表长度变少，则超出的部分隐藏
			for (int i = count; i < listCount; i++) {
				m_giftList[i].SetActive(false);
			}
		}
		
		// Positioning waits 0.1 s inside resetPosition, after the items have been set up.
		StartCoroutine ("resetPosition");
	}
	
	private IEnumerator resetPosition () {
		yield return new WaitForSeconds (0.1f);
		
		if (isNeedInitGrid) {
			this.Viewer.Grid.Reposition ();
			isNeedInitGrid = false;
		}
		
		Viewer.ScrollView.ResetPosition ();
	}
	
	private void destroyGoodList() {
		foreach (var item in m_giftList) {
			Destroy (item.gameObject);
		}
		
		m_giftList.Clear ();
	}

	// 记录背包道具index
	public void keepItemIndex(int index) {
		m_itemIndex = -1;
		m_itemIndex = index;
	}
	
/////////////////////////////事件接收//////////////////////////////

	public void Php_42_9 (EventData e) {
		m_contentData = (e.Data as JSONNode) ["content"];
		initView ();
	}

	// 领取奖励
	public void Php_42_10 (EventData e) {
		JSONNode contentData = e.Data as JSONNode;
		JSONNode content = contentData["content"];
		
		// The claim reply carries the updated reward list, so the same pool is refreshed in place.
		m_invadeData = content["invaderewardlist"] as JSONArray;
		initScrollView (m_invadeData);

		_root.RefreshPurse (content["purse"], false);
		
		// The rewards are wrapped in RewardData for the reward window that is created below.
		RewardData data = new RewardData ();
		data.init(_root, content ["rewards"]);
		
		Transform rewardWindow = Instantiate(this.Viewer.SignRewardPanel) as Transform;
		rewardWindow.parent = SceneConfig.instance().NGUIRoot;
		
		rewardWindow.localPosition = Vector3.zero;
		rewardWindow.localScale = Vector3.one;
		C_RewardWindow win = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",win);
		win.Build(rewardWindow.gameObject, this.transform);
		win.Modeler.setInfo(data);

		// Keeps the main screen's top stats, red dot and purse labels in step with the claim.
		M_RebelBoss re = _root.MVCManagerInc.get_model ("C_RebelBoss") as M_RebelBoss;
		re.setTopDetailInfo (content ["userinvadedata"]);
		re.refreshBattleRedDot (m_invadeData);
		re.RefreshUserInfo ();
	}
	
/////////////////////////////socket 发送//////////////////////////////

	// (1) 请求奖励列表
	private void send_to_Php_42_9 () {
		JSONNode data = new JSONClass ();
		data ["code"] = "42-9";
		data ["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php (data);
	}

/////////////////////////////按钮事件/////////////////////////////

	// >>> 关闭按钮
	private void on_CloseBtn_click () {
		_root.MVCManagerInc.del_control ("C_RebelBoss_Gift");
	}
}
