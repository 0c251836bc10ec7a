/*
 * Shows the score-reward list for the limited-discount screen. setInfo sorts the rewards by state
 * and fills rows, reusing earlier ones by position. send_to_Php_20_3 records the id and sends
 * request 20-3. The one-shot Php_20_3 refreshes the main model's content and red tip, updates the
 * purse, shows a reward window and marks the matching row finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_LimitTuanGou_Gift : ModelBase {
	public C_LimitTuanGou_Gift Controler;
	public V_LimitTuanGou_Gift Viewer;

	private int m_itemIndex;
	private int m_score;
	private List<RebelBossGiftItem> m_itemList;
	/// <summary>
	/// Id of the last claim sent; Php_20_3 uses it to find the row to mark finished.
	/// </summary>
	private string m_itemId;

	public void init(){
		for (int i = 0; i < Viewer.CloseBtn.Length; i++){
			Viewer.CloseBtn[i].onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		}
		m_itemList = new List<RebelBossGiftItem>();
	}

	public void Destroy(){
		destroyGoodList();
		m_itemList = null;
		GC.Collect();
	}
	
	public void setInfo(JSONArray jsonArray,int score){
		m_score = score;
		initScrollView(jsonArray);
	}

	void initScrollView(JSONArray tempList){
		Transform item;
		RebelBossGiftItem itemControl;
		Transform grid = Viewer.Grid.transform;

		// Rows follow the sorted order, not the server order, and each row also gets its position
		// and the score.
		List<JSONNode> tempNode = StringUtil.sortRebelBossGiftItemByState(tempList);

		int len = m_itemList.Count;
		int tempLen = tempList.Count;

		for (int i = 0; i < tempLen; i++){
			if (i < len){
				itemControl = m_itemList[i];
			} else {
				item = UnityEngine.Object.Instantiate(Viewer.ItemTrsf) as Transform;
				item.parent = grid;
				item.localPosition = UnityEngine.Vector3.zero;
				item.localScale = UnityEngine.Vector3.one;
				itemControl = item.GetComponent<RebelBossGiftItem>();
				m_itemList.Add(itemControl);
			}
			
			itemControl.setScoreRewardInfo(tempNode[i], i,m_score);
		}

		// Grid layout and the scroll reset run 0.1 s later in resetPosition.
		StartCoroutine("resetPosition");
	}
	
	IEnumerator resetPosition(){
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}


	void destroyGoodList(){
		foreach (RebelBossGiftItem item in m_itemList) {
			UnityEngine.Object.Destroy (item.gameObject);
		}
		
		m_itemList.Clear ();
	}

	/// <summary>
	/// Unregisters first, so each claim needs a new send_to_Php_20_3. The main model's copy is
	/// refreshed before its red tip is recomputed from the same list.
	/// </summary>
	public void Php_20_3(EventData e){
		EventCenter.instance().remove(this,"Php_20_3");
		JSONNode contentData = (e.Data as JSONNode)["content"];
		M_LimitTuanGou tuanGou = (_root.MVCManagerInc.get_model("C_LimitTuanGou") as M_LimitTuanGou);
		tuanGou.refreshContentData(contentData);

		tuanGou.setScoreRewardRedTip(contentData["rewardlist"] as JSONArray);
		RewardData rewardData = new RewardData();
		rewardData.init(_root,contentData["rewards"]);
		_root.RefreshPurse(contentData["purse"]);

		Transform rewardObj = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		rewardObj.parent = SceneConfig.instance().NGUIRoot;
		rewardObj.localPosition = UnityEngine.Vector3.zero;
		rewardObj.localScale = UnityEngine.Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(rewardObj.gameObject,this.transform);
		rewardControl.Modeler.setInfo(rewardData);

		// Stops at the first row whose id matches; if none matches, no row changes.
		foreach (RebelBossGiftItem item in m_itemList) {
			if (item.m_id == m_itemId){
				item.refreshButtonStatus("finished");
				break;
			}
		}
	}

	public void send_to_Php_20_3(string id){
		EventCenter.instance().asyn_add(this,"Php_20_3");
		m_itemId = id;
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "20-3";
		jsonSend["data"]["id"] = id;
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}

	void on_CloseBtn_click(){
		_root.MVCManagerInc.del_control("C_LimitTuanGou_Gift");
	}
}
