/*
 * Lists refundable discount purchases and handles claiming them. setInfo rebuilds the rows from a
 * refund list, keeping only entries that are inprogress or completed. Single claims come from
 * LimitTuanGouRewardItem sending 20-4, and claim-all comes from the button sending 20-5. Both
 * replies refresh the purse and the main screen's user info, show a reward window and rebuild the
 * list from the returned refundlist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_LimitTuanGou_RewardCenter : ModelBase {
	public C_LimitTuanGou_RewardCenter Controler;
	public V_LimitTuanGou_RewardCenter Viewer;

	private List<LimitTuanGouRewardItem> m_itemList;

	public void init(){
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.OneKeyGetRewardBtn.onClick.Add(new EventDelegate(this,"on_OneKeyGetRewardBtn_click",new EventData(this,null)));
		// Php_20_4 stays registered for this control's lifetime because rows send 20-4 themselves,
		// so every row claim made while the control is open is handled; Destroy removes it.
		EventCenter.instance().asyn_add(this,"Php_20_4");
		m_itemList = new List<LimitTuanGouRewardItem>();
	}

	public void Destroy(){
		EventCenter.instance().remove(this,"Php_20_4");
		destroyGoodList();
		m_itemList = null;
		GC.Collect();
	}
	
	public void setInfo(JSONArray jsonArray){
		initScrollView(jsonArray);	
	}
	
	void initScrollView(JSONArray tempList){
		// Unlike the gift list, rows are never reused: all are destroyed and rebuilt on each call.
		destroyGoodList();

		int len = tempList.Count;
		Transform item;
		LimitTuanGouRewardItem itemControl;
		JSONNode nData;
		for (int i = 0; i < len; i++){
			nData = tempList[i];
			// Entries with any other status get no row.
			if (nData ["status"].Value == "inprogress" || nData ["status"].Value == "completed") {
				item = UnityEngine.Object.Instantiate(Viewer.ItemTrsf) as Transform;
				item.parent = Viewer.Grid.transform;
				item.localPosition = UnityEngine.Vector3.zero;

				item.localScale = UnityEngine.Vector3.one;
				itemControl = item.GetComponent<LimitTuanGouRewardItem>();
				itemControl.setInfo(tempList[i]);
				m_itemList.Add(itemControl);
			}
		}

		// With no rows, the empty-state object is shown and the scroll reset is skipped.
		if (m_itemList.Count > 0){
			Viewer.UnCanGetObj.SetActive(false);
			StartCoroutine("resetPosition");
		} else {
			Viewer.UnCanGetObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Lays out the grid 0.1 s after the rows are created.
	/// </summary>
	IEnumerator resetPosition(){
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	void destroyGoodList(){
		foreach (LimitTuanGouRewardItem item in m_itemList) {
			UnityEngine.Object.Destroy (item.gameObject);
		}
		
		m_itemList.Clear ();
	}

	/// <summary>
	/// Reply to a single row's claim; unlike Php_20_5 it does not unregister, which matches the
	/// registration in init.
	/// </summary>
	public void Php_20_4(EventData e){
		JSONNode contentData = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(contentData["purse"]);
		(_root.MVCManagerInc.get_model("C_LimitTuanGou") as M_LimitTuanGou).setUserInfo();

		RewardData rewardData = new RewardData();
		rewardData.init(_root,contentData["rewards"]);

		Transform rewardObj = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		rewardObj.parent = SceneConfig.instance().NGUIRoot;
		rewardObj.localPosition = UnityEngine.Vector3.zero;
		rewardObj.localScale = UnityEngine.Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(rewardObj.gameObject,this.transform);
		rewardControl.Modeler.setInfo(rewardData);

		initScrollView(contentData["refundlist"] as JSONArray);
	}

	/// <summary>
	/// One-shot reply to the claim-all request; it unregisters before processing.
	/// </summary>
	public void Php_20_5(EventData e){
		EventCenter.instance().remove(this,"Php_20_5");
		JSONNode contentData = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(contentData["purse"]);
		(_root.MVCManagerInc.get_model("C_LimitTuanGou") as M_LimitTuanGou).setUserInfo();
		
		RewardData rewardData = new RewardData();
		rewardData.init(_root,contentData["rewards"]);
		
		Transform rewardObj = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		rewardObj.parent = SceneConfig.instance().NGUIRoot;
		rewardObj.localPosition = UnityEngine.Vector3.zero;
		rewardObj.localScale = UnityEngine.Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(rewardObj.gameObject,this.transform);
		rewardControl.Modeler.setInfo(rewardData);

		initScrollView(contentData["refundlist"] as JSONArray);
	}

	void send_to_Php_20_5(){
		EventCenter.instance().asyn_add(this,"Php_20_5");
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "20-5";
		jsonSend["data"] = "";
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}
	
	void on_CloseBtn_click(){
		_root.MVCManagerInc.del_control("C_LimitTuanGou_RewardCenter");
	}

	void on_OneKeyGetRewardBtn_click(){
		send_to_Php_20_5();
	}

}
