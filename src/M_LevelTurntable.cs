/*
 * Runs the level turntable. init hooks three buttons, registers for the 31-1 and 31-3 replies and
 * requests 31-1, which fills the tips and the reward icons for the current level. Pressing run
 * sends 31-3; its reply stores the reward, sets count and starts the spin, which Update animates
 * frame by frame. When the spin ends, rewardwindow opens the reward popup, and closing that popup
 * redraws the tips and icons from the newer server data.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using System;

public class M_LevelTurntable : ModelBase {
	
	public V_LevelTurntable Viewer;
	public C_LevelTurntable Controler;

	JSONArray levelwheellist;
	JSONNode levelwheelinfo;
	List<C_CommonIcon> IconList;
	/// <summary>
	/// Segment index where the last spin stopped; spin lengths are computed relative to it.
	/// </summary>
	int lastSelectIndex;
	RewardData reward;
	
	int count;
	/// <summary>
	/// Degrees the arrow has turned since the highlight last stepped. It is offset by 5 so the
	/// first step happens at 65 rather than 60.
	/// </summary>
	int selectangle = 5;
	int angle;
	
	public void init() {
		lastSelectIndex = 0;
		IconList = new List<C_CommonIcon>();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click"));
		Viewer.RewardBtn.onClick.Add(new EventDelegate(this, "on_RewardBtn_click"));
		Viewer.RunBtn.onClick.Add(new EventDelegate(this, "on_RunBtn_click"));
		
		EventCenter.instance().asyn_add(this, "Php_31_1");
		EventCenter.instance().asyn_add(this, "Php_31_3");
		LevelTurntable ();
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this, "Php_31_1");
		EventCenter.instance().remove(this, "Php_31_3");
	}
	
	// 播放动画
	void Update() {
		// While count is positive, the arrow turns count degrees per frame, so it slows as steps
		// are used up. Each time the accumulated turn reaches 65, the highlight rotates one
		// 60-degree segment and count drops by one, giving at most one step per frame.
		if (count > 0)
		{
			angle=count;
			selectangle+=angle;
			Viewer.Arror.Rotate(0, 0, -angle);
			if(selectangle >= 65)
			{
				count--;
				Viewer.SelectEffect.Rotate(0, 0, -60);
				selectangle-=60;
				if(count == 0)
				{
					selectangle = 5;
					StartCoroutine (rewardwindow ());
				}
			}
		}
	}
	
	private void LevelTurntable() {
		JSONNode json = new JSONClass();
		json ["code"] = "31-1";
		json ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (json,true);
	}
	
	public void Php_31_1( EventData e ) {
		JSONNode content = (e.Data as JSONNode)["content"];
		levelwheellist = content ["levelwheellist"] as JSONArray;
		levelwheelinfo = content ["levelwheelinfo"];
		
		setTipsInfo ();
		setTableInfo ();
	}
	
	/**
	 * 预览
	 */
	public void on_RewardBtn_click( EventData e ) {
		C_TurntablePreview control = new C_TurntablePreview ();
		_root.MVCManagerInc.add_control ("C_TurntablePreview", control);
		control.Modeler.setInfo (levelwheellist);
	}
	
	public void on_close_click( EventData e ) {
		_root.MVCManagerInc.del_control ("C_LevelTurntable");
	}

	/**
	 * 转动
	 */
	public void on_RunBtn_click( EventData e ) {
		
		JSONNode json = new JSONClass();
		json ["data"] = new JSONClass ();
		json ["code"] = "31-3";
		json ["data"]["level"] = levelwheelinfo["currentlevel"];
		_root.NetProxyInc.send_to_socket_php (json,true);
	}
	
	public void Php_31_3( EventData e ) {
		
		JSONNode content = (e.Data as JSONNode)["content"];
		reward = new RewardData ();
		reward.init (_root, content ["rewards"]);
		_root.RefreshPurse (content["purse"]);
		levelwheellist = content ["levelwheellist"] as JSONArray;
		levelwheelinfo = content ["levelwheelinfo"];
		int pos = content ["levelwheelindex"].AsInt;
		
		// UnClickObj stays active for the whole spin and is switched off in rewardwindow after the
		// last step.
		Viewer.UnClickObj.SetActive (true);
		// Each highlight step uses one unit of count, and there are six segments. Example: last
		// index 2, new index 4 gives 60 + 8 = 68 steps, which is eleven full turns plus two
		// segments, ending on segment 4.
		count = 60 + (6 - lastSelectIndex + pos);
		lastSelectIndex = pos;
		
		// When no spins remain, an 11-4 request is sent, passing false as the send flag where the
		// other requests here pass true.
		if (levelwheelinfo ["remainnums"].AsInt == 0) {
			JSONNode json = new JSONClass();
			json ["code"] = "11-4";
			json ["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php (json,false);
		}
	}
	
	IEnumerator rewardwindow () {
		// The 0.3 s pause lets the final highlight position show before input is re-enabled and
		// the popup appears.
		yield return new WaitForSeconds (0.3f);
		Viewer.UnClickObj.SetActive (false);

		// 设置奖励弹窗
		Transform tempMc = Instantiate (Viewer.RewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;
		
		C_RewardWindow rewardControl = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
		rewardControl.Build (tempMc.gameObject, transform);
		rewardControl.Modeler.setInfo (reward);
		// Tips and icons are refreshed only after the popup closes, so the old reward row stays
		// visible until then.
		rewardControl.Modeler.OnCloseClick = onRewardClose;
		// 设置奖励弹窗END

	}
	
	private void onRewardClose() {
		
		setTipsInfo ();
		setTableInfo ();
	}
	
	private void setTipsInfo() {
	
		Viewer.PerLevel.text = levelwheelinfo ["perlevel"].Value;
		Viewer.LeftCount.text = string.Format (_root.getLanguageByCode(10620), levelwheelinfo ["remainnums"].AsInt);
		Viewer.NextLevel.text = "Lv." + levelwheelinfo ["nextlevel"].Value;
	}
	
	private void setTableInfo() {
		
		int length = levelwheellist.Count;
		for (int i = 0; i < length; ++i) {
			
			// Only entries whose level equals currentlevel are drawn. rewarddata is
			// comma-separated, with one icon per item.
			if (levelwheellist[i] ["level"].AsInt == levelwheelinfo ["currentlevel"].AsInt) {
				
				string[] rewardDataArry = levelwheellist[i] ["rewarddata"].Value.Split(',');
				int num = rewardDataArry.Length;
				
				// Icons are created once, each under ItemParents[j], and then reused, so later
				// lists must not have more items than the first one. The first list must not have
				// more items than ItemParents has slots.
				if (IconList.Count == 0) {
					for (int j = 0; j < num; ++j) {
					
						// 设置IconList
						Transform tempMc = Instantiate (Viewer.IconItem) as Transform;
						tempMc.parent = Viewer.ItemParents [j];
						tempMc.localPosition = Vector3.zero;
						tempMc.localScale = Vector3.one;
						
						C_CommonIcon control = new C_CommonIcon();
						control.Build(tempMc.gameObject, transform);
						control.Modeler.setRewardInfo(rewardDataArry[j]);
						// 设置IconList END
						
						IconList.Add(control);
					}
				} else {
					
					for (int j = 0; j < num; ++j) {
						IconList[j].Modeler.setRewardInfo(rewardDataArry[j]);
					}
				}
			}
		}
	}
}
