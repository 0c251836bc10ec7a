/*
 * Shows the list of level gifts. init registers for the 31-1 and 31-2 replies and requests 31-1.
 * The 31-1 reply builds one C_SignInItem row per entry and scrolls toward the first completed one.
 * A 31-2 reply opens a reward window and refreshes the existing rows in place. Destroy must be
 * called to unregister both listeners.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_LevelGift : ModelBase {
	public V_LevelGift Viewer;
	public C_LevelGift Controler;

	/// <summary>
	/// Holds the C_SignInItem controllers in the order their rows were built, so Php_31_2 can look
	/// them up by index.
	/// </summary>
	ArrayList controlList;
	
	public void init() {
		controlList = new ArrayList();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click"));
		
		EventCenter.instance().asyn_add(this, "Php_31_1");
		EventCenter.instance().asyn_add(this, "Php_31_2");
		LevelGiftList ();
	}
	
	public void Destroy() {
		
		EventCenter.instance().remove(this, "Php_31_1");
		EventCenter.instance().remove(this, "Php_31_2");
	}
	
	public void on_close_click( EventData e ) {
		// Closing adds the Home control and posts checkNextNode; this model does not delete its
		// own control here.
		_root.MVCManagerInc.add_control_json ( _root.MVCConfig ["Home"] );
		EventCenter.instance().asyn_send(this, "checkNextNode");
	}
	
	private void LevelGiftList() {
		JSONNode json = new JSONClass();
		json ["code"] = "31-1";
		json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (json,true);
	}
	
	public void Php_31_1( EventData e ) {
		
		JSONArray listData = (e.Data as JSONNode)["content"]["levelgiftlist"] as JSONArray;
		initList (listData);
	}
	
	public void Php_31_2( EventData e ) {
		
		JSONNode content = (e.Data as JSONNode)["content"];
		JSONNode rewards = content ["rewards"];
		
		RewardData rewardData = new RewardData ();
		rewardData.init (_root, rewards);
		
		// 设置奖励弹窗
		Transform tempMc = Instantiate (Viewer.SignInRewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;
		
		C_RewardWindow rewardControl = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
		rewardControl.Build (tempMc.gameObject, transform);
		rewardControl.Modeler.setInfo (rewardData);
		// 设置奖励弹窗END
		
		// 刷新列表
		JSONArray giftlist = content ["levelgiftlist"] as JSONArray;
		int giftNum = giftlist.Count;
		// Rows are matched to giftlist entries by position, so the reply must list gifts in the
		// same order as 31-1 and no more of them than were built.
		for (int i = 0; i < giftNum; ++i) {
			JSONNode info = giftlist[i];
			
			C_SignInItem controler = controlList[i] as C_SignInItem;
			
			controler.Modeler.refreshInfo(info);
		}
		EventCenter.instance().asyn_send(this, "checkNextNode");
	}
	
	// 列表
	private void initList( JSONArray listData ) {
		
		// 列表
		int listNum = listData.Count;
		Transform parent = Viewer.Grid.transform;
		
		// flag ends as the first index at or after 1 whose status is "completed"; a completed item
		// at index 0 leaves it at 0 and the scan goes on.
		int flag = 0;
		for (int i = 0; i < listNum; ++i) {
			JSONNode info = listData[i];
			if (flag == 0 && info["status"].Value == "completed")
				flag = i;
			
			Transform tempMc = Instantiate (Viewer.SignInItemMC) as Transform;
			tempMc.name = "item" + i;
			tempMc.parent = parent;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_SignInItem controler = new C_SignInItem();
			controler.Build(tempMc.gameObject, transform);
			controler.Modeler.setInfo(info, 3);
			
			controlList.Add(controler);
		}
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
		// Example: if the first completed item is at index 5, flag becomes 4 and the panel springs
		// down four cell heights. The shift is capped at 16 rows, and flag 0 or 1 leaves the list
		// at the top.
		if (flag > 1) {
			flag = (Mathf.Min(flag - 1, 16));
			Vector3 sp = Viewer.ScrollView.transform.localPosition;
			sp.y += Viewer.Grid.cellHeight * flag;
			
			SpringPanel.Begin(Viewer.ScrollView.gameObject, sp, 13);
		}
	}
}
