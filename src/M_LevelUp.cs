/*
 * Shows the level-up popup. initInfo shows the new level and a lineup tip when a level threshold
 * was crossed, then sends 11-11 and 11-4. The 11-11 reply draws the reward icons and VIP recharge
 * hint, then sends 11-12 to claim the reward, and the 11-12 reply refreshes the purse. Confirm
 * closes the popup after notifying the main scene and, when comingType is 0, the copy-point model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_LevelUp : ModelBase {
	public V_LevelUp Viewer;
	public C_LevelUp Controler;
	int m_leve;
	
	/// <summary>
	/// Starts at -1 and stays there unless setComingType is called. Only 0 triggers the story check
	/// on confirm.
	/// </summary>
	private int comingType = -1;
	
	public void init() {

		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_Click"));
		
		EventCenter.instance().asyn_add(this, "Php_11_11");
		EventCenter.instance().asyn_add(this, "Php_11_12");
		initInfo ();
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this, "Php_11_11");
		EventCenter.instance().remove(this, "Php_11_12");
	}
	
	public void on_ConfirmBtn_Click( EventData e ) {
		
		M_MainScene control = _root.MVCManagerInc.get_model("C_MainScene") as M_MainScene;
		if( control != null ) {
			control.hideChatBtnLvNotEnough();
		}
		 	
		// get_model can return null when that screen is absent, so each call is guarded.
		if (comingType == 0) {
			M_CopyPoint copy = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
			
			if (copy != null) {
				copy.check_story();
			}
		}
		
		SceneConfig.instance ().checkShowNewSystem ();
		_root.MVCManagerInc.del_control ("C_LevelUp");				
	}
	
	private void setLineupTips( int lineupNum ) {
	
		Viewer.LineupTips.text = _root.getLanguageByCode(10256) + lineupNum;
	}
	
	private void initInfo() {
		
		int level = _root.UserInfo ["level"].AsInt;
		m_leve = level;
		int lastLevel = _root.lastLevel;
		Viewer.Level.text = level.ToString ();
		// Branches are checked in order, and only the first threshold crossed is shown. Example:
		// going from level 1 to 6 crosses both 2 and 5, but the tip reads 2. Thresholds 2, 5, 18,
		// 24 and 30 map to lineup counts 2 to 6.
		if (lastLevel < 2 && level >= 2) {
			
			setLineupTips(2);
		} else if (lastLevel < 5 && level >= 5) {

			setLineupTips(3);
		} else if (lastLevel < 18 && level >= 18) {
			
			setLineupTips(4);
		} else if (lastLevel < 24 && level >= 24) {
			
			setLineupTips(5);
		} else if (lastLevel < 30 && level >= 30) {
			
			setLineupTips(6);
		} else {
			
			Viewer.LineupTips.gameObject.SetActive (false);
		}
		
		Send_To_Php_11_11 ();
		
		JSONNode json = new JSONClass();
		json ["code"] = "11-4";
		json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (json,false);
	}
	
	public void setComingType(int type) {
		
		comingType = type;
	}
	
	private void SetRewardIcon(int level, JSONNode content) {
		JSONNode rewardinfo = content ["levelrewarddata"];
		JSONArray levelupbuff = content ["levelupbuff"] as JSONArray;

		int vip = _root.UserInfo["vip"].AsInt;

		// The gold entry has pipe-separated fields, and the third one, an integer, is scaled by
		// the VIP buff. Example: "a|b|100" with a buff of 1.5 becomes "a|b|150".
		string gold = rewardinfo["gold"].Value;
		string[] goldParams = gold.Split('|');
		goldParams[2] = ((int.Parse (goldParams[2])) * levelupbuff[vip].AsFloat).ToString ();
		gold = string.Join("|", goldParams);

		string items = gold + "," + rewardinfo ["item"].Value;
		
		C_CommonIcon icon;
		Transform clone;
		Transform parent = Viewer.Grid.transform;
		// Every icon starts at the same spot; ResetPosition lays them out through the grid.
		Vector3 pos = new Vector3 (-130, 0, 0);
		string[] rewardarray = items.Split(',');
		int num = rewardarray.Length;
		for (int i = 0; i < num; ++i) {
			clone = Instantiate (Viewer.IconTrsf) as Transform;
			clone.parent = parent;
			clone.localPosition = pos;
			clone.localScale = Vector3.one;
			
			icon = new C_CommonIcon ();
			icon.Build (clone.gameObject, transform);
			icon.Modeler.setRewardInfo (rewardarray [i]);
		
		}
		// The short delay lets the new icons exist before the grid repositions them.
		StartCoroutine (ResetPosition ());

		// 充值提示
		if (vip > 10) {
			
			Viewer.RechargeTip.SetActive (false);
		} else {
			
			int nextvip = 0;
			if (vip >= 3) {
				nextvip = vip + 1;
			} else {
				nextvip = 3;
			}

			Viewer.NextVIP.text = nextvip.ToString();
			// Example: a buff of 1.2 at the next VIP level shows "20%".
			Viewer.ExtraGold.text = ((levelupbuff[nextvip].AsFloat - 1) * 100).ToString("F0") + "%";

		}
	}
	
	IEnumerator ResetPosition() {
		yield return new WaitForSeconds(0.05f);
		
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}
	
	private void Send_To_Php_11_11() {
		JSONNode json = new JSONClass();
		json ["code"] = "11-11";
		json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (json,true);
	}
	
	public void Php_11_11(EventData e) {
		
		JSONNode content = (e.Data as JSONNode)["content"];
		JSONNode rewardinfo = content ["levelrewardinfo"];
		SetRewardIcon (m_leve, content);
		
		// The claim request is sent only after the reward icons are built, so display precedes the
		// claim.
		Send_To_Php_11_12 ();
	}
	
	// 请求领取奖励
	private void Send_To_Php_11_12() {
		JSONNode json = new JSONClass();
		json ["code"] = "11-12";
		json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (json,true);
	}
	
	public void Php_11_12(EventData e) {

		JSONNode content = (e.Data as JSONNode)["content"];
		JSONNode rewards = content ["rewards"];
		
		RewardData rewardData = new RewardData ();
		rewardData.init (_root, rewards);

		_root.RefreshPurse (content["purse"]);
	}
}
