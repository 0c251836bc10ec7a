/*
 * Runs a timed discount list. init registers for the 38-32 reply and requests type 1, and every
 * reply goes to initView. initView refreshes the purse, restarts the countdown and, by tag, either
 * fills the rows or shows a reward window and updates one row's remaining count. When the
 * countdown expires, type 1 is requested again. Destroy unregisters the listener and destroys the
 * row objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_LimitBanJia : ModelBase {

	public C_LimitBanJia Controler;
	public V_LimitBanJia Viewer;

	JSONNode m_contentData;
	List<LimitDiscountItem> m_itemList;
	int remainTime;
	string m_itemId;

	public void init() {
		EventCenter.instance().asyn_add(this, "Php_38_32");
		send_to_Php_38_32("1");
		
		m_itemList = new List<LimitDiscountItem>();
	}

	public void Destroy() {
		EventCenter.instance().remove(this, "Php_38_32");
		
		// Destroys each row's GameObject before dropping the list so no rows are left in the
		// scene.
		destroyGoodList();
		m_itemList = null;
		m_contentData = null;
		
		System.GC.Collect();
	}

	private void initView() {
		JSONArray tempList = m_contentData ["limitbuylist"] as JSONArray;
		_root.RefreshPurse (m_contentData["purse"]);
		
		remainTime = m_contentData ["remainseconds"].AsInt;
		setCoolTime ();
		
		int tag = m_contentData ["tag"].AsInt;
		// Tag 1 fills the list and tag 2 shows the purchase reward. Any other tag only updates the
		// purse and timer.
		if (tag == 1) {
			
			initScrollView (tempList);
		} else if (tag == 2) {
			
			RewardData rewardData = new RewardData ();
			rewardData.init (_root, m_contentData ["rewards"]);
			
			// 设置奖励弹窗
			Transform tempMc = Instantiate (Viewer.SignInRewardPanelTrsf) as Transform;
			tempMc.parent = SceneConfig.instance().NGUIRoot;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_RewardWindow rewardControl = new C_RewardWindow ();
			_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
			rewardControl.Build (tempMc.gameObject, transform);
			rewardControl.Modeler.setInfo (rewardData);
			
			// 刷新数量
			foreach (LimitDiscountItem item in m_itemList) {
				if (item.getItemId() == m_itemId) {
					item.refreshRemainCount();
					break;
				}
			}
		}
	}

	private void setCoolTime() {
		// Any running countdown is cancelled first so repeated replies never stack timers.
		CancelInvoke ("finishRemainTime");
		// Shows remainseconds now and ticks once a second after that; with nothing left, no
		// timer runs.
		Viewer.ActivityRemainTime.text = StringUtil.getFormatTimeCN1 (remainTime);
		if (remainTime > 0) {
			InvokeRepeating ("finishRemainTime", 1, 1); 
		}
	}
	
	private void finishRemainTime () {
		// Example: with remainTime 2, the first tick shows 1 and the next shows 0. The third tick
		// stops the timer, shows zeros and requests the list again.
		if (remainTime > 0) {
			remainTime--;
			Viewer.ActivityRemainTime.text = StringUtil.getFormatTimeCN1 (remainTime);
		} else {
			CancelInvoke("finishRemainTime");
			Viewer.ActivityRemainTime.text = "00:00:00";
			finishOperation();
		}
	}
	
	private void finishOperation() {
		send_to_Php_38_32 ("1");
	}

	private void initScrollView(JSONArray tempList) {
		Transform clone;
		LimitDiscountItem item;
		
		int num = tempList.Count;
		int viewNum = m_itemList.Count;
		for (int i = 0; i < num; ++i) {
			
			// Existing rows are reused by index and new ones are added only when the list grows.
			// Rows beyond num are kept but not updated.
			if (i < viewNum) {
				item = m_itemList[i];
			} else {
				clone = Instantiate (Viewer.ItemTrsf) as Transform;
				clone.parent = Viewer.Grid.transform;
				clone.localPosition = Vector3.zero;
				clone.localScale = Vector3.one;
				
				item = clone.GetComponent<LimitDiscountItem> ();
				m_itemList.Add(item);
				// setType(1) is called only once, for new rows; reused rows keep the type they
				// already had.
				item.setType(1);
			}
			
			item.setInfo(tempList[i], i);
		}
		
		StartCoroutine ("resetPosition");
	}

	IEnumerator resetPosition() {
		yield return new WaitForSeconds(0.1f);
		
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}

	private void destroyGoodList() {
		foreach (LimitDiscountItem item in m_itemList) {
			Destroy(item.gameObject);
		}
		m_itemList.Clear ();
	}

	public void setItemId( string id ) {
		m_itemId = id;
	}

	public void Php_38_32(EventData e) {
		m_contentData = (e.Data as JSONNode)["content"];
		initView ();
	}

	// Type	1:列表  2:购买 3.奖励buff
	private void send_to_Php_38_32(string type) {
		JSONClass json = new JSONClass();
		json ["code"] = "38-32";
		json ["data"] ["type"] = type;
		
		_root.NetProxyInc.send_to_socket_php (json, true);
	}
}
