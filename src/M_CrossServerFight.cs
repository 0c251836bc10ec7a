/*
 * Drives the cross-server tournament bracket screen. init wires the buttons, registers for server
 * replies and sends request 47-1; Php_47_1 caches the user list and match info, splits the first
 * 32 users into four groups of eight, and sets buttons and labels from the status and round. It
 * then starts a one-second countdown and redraws the selected group through setPage. setPage calls
 * player32Init, which cascades into player16Init, player8Init and player4Init as the status
 * advances, reading winners from the final32user, final16user, final08user and final04user arrays.
 * The fight-detail and cheer handlers find the two players of a slot in those arrays before
 * sending a request or opening a popup.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_CrossServerFight : ModelBase
{
	/// <summary>
	/// Picks the screen the return button opens (1 opens the prepare screen, 0 the over screen) and
	/// is passed as the jump type to child screens; changed through setMark.
	/// </summary>
	private int mark = 1;
	public V_CrossServerFight Viewer;
	public C_CrossServerFight Controler;
	/// <summary>
	/// Each of the four group arrays holds eight user entries, copied by Php_47_1 from user list
	/// positions 0–7, 8–15, 16–23 and 24–31.
	/// </summary>
	private JSONArray classA;
	private JSONArray classB;
	private JSONArray classC;
	private JSONArray classD;
	private JSONNode tmpInfopkInfo;
	private JSONArray userInfo;
	private JSONNode tmpMatchinfoInfo;
	/// <summary>
	/// The group (0–3) now shown, used as an offset into the bracket arrays: 8 entries per group in
	/// final32user, 4 in final16user, 2 in final08user and 1 in final04user.
	/// </summary>
	private int curClassIndex;
	private int attackerId;
	private int defenderId;
	private JSONNode attackerInfo;
	private JSONNode defenderInfo;
	private string fightType;
	private int championId;
	private int winner;
	private string pkStatus;
	private int remainsTime;
	private string match_id;
	private int round;
	private int roundTime;
	private JSONNode rewardInfo;
	/// <summary>
	/// Set to 1 when a final04 status is seen, so that the first later final02 or final01 reply
	/// opens the over screen once and then clears it.
	/// </summary>
	private int jumpMark;
	private int refreshCoolTime = -1;

	public M_CrossServerFight()
	{
	}

	public void init()
	{
		// Each click is routed by method name; the EventData name carries a slot index as a
		// string, which the handlers turn back into a number with int.Parse.
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
		Viewer.refreshBtn.onClick.Add(new EventDelegate(this, "on_refreshBtn_click", new EventData(this, null)));
		Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
		Viewer.PKReportBtn.onClick.Add(new EventDelegate(this, "on_PKReportBtn_click", new EventData(this, null)));	
		Viewer.personalRewardBtn.onClick.Add(new EventDelegate(this, "on_personalRewardBtn_click", new EventData(this, null)));
		Viewer.myPrizesBtn.onClick.Add (new EventDelegate(this, "on_myPrizes_click", new EventData(this, null)));
		// Four group tabs, then seven fight slots: slots 0–3 are pairs from final32user, 4–5 pairs
		// from final16user, and 6 the pair from final08user.
		for (int i = 0; i < 4; i++) {
			Viewer.TeamsBtn [i].onClick.Add (new EventDelegate (this, "on_TeamsBtn_click", new EventData (this, i.ToString ())));
		}
		for (int i = 0; i < 7; i++) {
			Viewer.SeeFightDetails [i].onClick.Add (new EventDelegate (this, "on_SeeFightDetails_click", new EventData (this, i.ToString ())));
		}
		for (int i = 0; i < 7; i++) {
			Viewer.zhuwei [i].onClick.Add (new EventDelegate (this, "on_ZhuWei_click", new EventData (this, i.ToString ())));
		}
		// The group arrays must exist before the first 47-1 reply arrives, because Php_47_1 writes
		// into them by index.
		classA = new JSONArray ();
		classB = new JSONArray ();
		classC = new JSONArray ();
		classD = new JSONArray ();
		// Destroy removes these same five names, so the two lists must stay in step.
		EventCenter.instance ().asyn_add (this, "Php_47_1");
		EventCenter.instance ().asyn_add (this, "Php_47_4");
		EventCenter.instance ().asyn_add (this, "Php_47_3");
		EventCenter.instance ().asyn_add (this, "Php_47_8");
		EventCenter.instance ().asyn_add (this, "Socket_34_4");
		RequestPKInfo();

	}

	public void on_ReturnBtn_click(EventData e)
	{
		// Any mark other than 0 or 1 makes the return button do nothing.
		if (mark == 1) {
			_root.MVCManagerInc.add_control_json (_root.MVCConfig ["CrossServerFightPrepare"]);
			(_root.MVCManagerInc.get_model ("C_CrossServerFightPrepare") as M_CrossServerFightPrepare).setTop ();
		} else if (mark == 0) {
			_root.MVCManagerInc.add_control_json (_root.MVCConfig ["CrossServerFightOver"]);
			//跳往跨服战结束页
			(_root.MVCManagerInc.get_model ("C_CrossServerFightOver") as M_CrossServerFightOver).setTop ();
		}

	}

	//刷新按钮
	public void on_refreshBtn_click(EventData e)
	{
		// Sends 47-3 with the current match_id; the Php_47_3 handler is empty, so its reply
		// changes nothing on this screen.
		JSONNode data = new JSONClass ();
		data ["code"] = "47-3";
		data ["data"] ["match_id"] = match_id;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	public void Php_47_3(EventData e)
	{
	}

	//Php_47_8
	public void Php_47_8(EventData e)
	{
		// Reply to the 47-8 request sent by on_SeeFightDetails_click: opens the round detail popup
		// with the reply content plus the cached match info and user list, then passes typevalue
		// 0, the current group and mark.
		JSONNode data = (e.Data as JSONNode)["content"];
		C_CrossServerRoundDetail view = new C_CrossServerRoundDetail ();
		_root.MVCManagerInc.add_control ("C_CrossServerRoundDetail", view);
		view.Modeler.SetNeededInfo (data, tmpMatchinfoInfo, userInfo);
		JSONNode info = new JSONClass ();
		info ["typevalue"].AsInt = 0;
		info ["curClassIndex"].AsInt = curClassIndex;
		info ["jumpType"].AsInt = mark;
		//是否可点击
		view.Modeler.SetClickTypePage (info);
	}

	//奖励预览
	public void on_PKRewardsBtn_click(EventData e)
	{
		C_CrossServerReward view = new C_CrossServerReward ();
		_root.MVCManagerInc.add_control ("C_CrossServerReward", view);
		// rewardInfo is the rewarddata stored by Php_47_1, so it stays null until the first reply
		// has arrived.
		view.Modeler.SetRewardInfo (rewardInfo);
		view.Modeler.SetItemData ();
	}

	//战报
	public void on_PKReportBtn_click(EventData e)
	{
		// The report screen gets the match info and match id, type 4 with the current group and
		// mark, and then requests its own data.
		C_CrossServerFightReoprt view = new C_CrossServerFightReoprt ();
		_root.MVCManagerInc.add_control ("C_CrossServerFightReoprt", view);
		view.Modeler.SetNeedInfo (tmpMatchinfoInfo);
		view.Modeler.Setmatch_id (match_id);
		//战报界面类型
		view.Modeler.SetType (4, curClassIndex, mark);
		view.Modeler.ReportInfoRequest ();
	}

	//我的奖品
	public void on_myPrizes_click(EventData e)
	{
		C_CrossServerFightPrizes view = new C_CrossServerFightPrizes ();
		_root.MVCManagerInc.add_control ("C_CrossServerFightPrizes", view);
		// Passes the user list and match info, type 2 with the current group and mark, and then
		// lets the prizes screen send its own request.
		view.Modeler.SetUserInfo (userInfo, tmpMatchinfoInfo, null);
		view.Modeler.SetType(2,curClassIndex,mark);			//设置类型为当前奖品
		view.Modeler.PrizesInfoRequest();
	}

	//32强阵营
	public void on_TeamsBtn_click(EventData e)
	{
		// The tab index comes from the button's EventData name, set in init as 0–3.
		setPage (int.Parse (e.Name));
	}

	public void setPage(int _page)
	{
		// The tab is highlighted first; the switch keeps curClassIndex equal to the page, so later
		// bracket lookups use this group.
		setTeamSeleted (_page.ToString ());
		switch (_page) {
		case 0:
			curClassIndex = 0;
			player32Init (classA);
			break;
		case 1:
			curClassIndex = 1;
			player32Init (classB);
			break;
		case 2:
			curClassIndex = 2;
			player32Init (classC);
			break;
		case 3:
			curClassIndex = 3;
			player32Init (classD);
			break;
		}
	}

	//查看战斗详情
	public void on_SeeFightDetails_click(EventData e)
	{
		JSONNode final32 = tmpMatchinfoInfo ["final32user"];
		JSONNode final16 = tmpMatchinfoInfo ["final16user"];
		JSONNode final08 = tmpMatchinfoInfo ["final08user"];
		JSONNode final04 = tmpMatchinfoInfo ["final04user"];
		// Example for group 2: slot 3 pairs final32[22] and final32[23] and checks final16[11];
		// slot 5 pairs final16[10] and [11] and checks final08[5]; slot 6 pairs final08[4] and [5]
		// and checks final04[2].
		int tmpInfo = int.Parse (e.Name);
		if (tmpInfo >= 0 && tmpInfo <= 3) {
			attackerId = final32 [curClassIndex * 8 + tmpInfo * 2].AsInt;
			defenderId = final32 [curClassIndex * 8 + tmpInfo * 2 + 1].AsInt;
			fightType = "final16";
			// winner is 0 when the attacker's id appears at the matching position of the next
			// round's array, otherwise 1.
			if (attackerId == final16 [curClassIndex * 4 + tmpInfo].AsInt) {
				winner = 0;
			} else {
				winner = 1;
			}
		} else if (tmpInfo == 4 || tmpInfo == 5) {
			attackerId = final16 [curClassIndex * 4 + (tmpInfo - 4) * 2].AsInt;
			defenderId = final16 [curClassIndex * 4 + (tmpInfo - 4) * 2 + 1].AsInt;
			fightType = "final08";
			if (attackerId == final08 [curClassIndex * 2 + tmpInfo - 4].AsInt) {
				winner = 0;
			} else {
				winner = 1;
			}
		} else if (tmpInfo == 6) {
			attackerId = final08 [curClassIndex * 2 + tmpInfo - 6].AsInt;
			defenderId = final08 [curClassIndex * 2 + tmpInfo - 5].AsInt;
			fightType = "final04";
			if (attackerId == final04 [curClassIndex].AsInt) {
				winner = 0;
			} else {
				winner = 1;
			}
		}
		// A linear scan over the whole user list; if an id is not found, attackerInfo or
		// defenderInfo keeps the value from an earlier click.
		for (int i = 0; i < userInfo.Count; i++) {
			if (attackerId == userInfo [i] ["user_id"].AsInt) {
				attackerInfo = userInfo [i];
			} 
			if (defenderId == userInfo [i] ["user_id"].AsInt) {
				defenderInfo = userInfo [i];
			}
		}
		// Only the race name and the attacker id identify the fight; the reply is handled by
		// Php_47_8.
		JSONNode data = new JSONClass ();
		data ["code"] = "47-8";
		data ["data"] ["match_id"] = match_id;
		data ["data"] ["race"] = fightType;
		data ["data"] ["race_user_id"] = attackerId.ToString ();
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	//冠军个人奖励
	public void on_personalRewardBtn_click()
	{
		C_CrossServerFightReward view = new C_CrossServerFightReward ();
		_root.MVCManagerInc.add_control ("C_CrossServerFightReward", view);
		// The reward screen gets the match id and user list, then sends its own request.
		view.Modeler.Setmatch_id(match_id);
		view.Modeler.SetNeedInfo (userInfo, null);
		view.Modeler.FightRewardRequest ();
	}

	public void on_ZhuWei_click(EventData e)
	{
		JSONNode final32 = tmpMatchinfoInfo ["final32user"];
		JSONNode final16 = tmpMatchinfoInfo ["final16user"];
		JSONNode final08 = tmpMatchinfoInfo ["final08user"];
		JSONNode final04 = tmpMatchinfoInfo ["final04user"];
		// Uses the same slot-to-bracket mapping as on_SeeFightDetails_click, without working out a
		// winner.
		int tmpInfo = int.Parse (e.Name);
		if (tmpInfo >= 0 && tmpInfo <= 3) {
			attackerId = final32 [curClassIndex * 8 + tmpInfo * 2].AsInt;
			defenderId = final32 [curClassIndex * 8 + tmpInfo * 2 + 1].AsInt;
			fightType = "final16";
		} else if (tmpInfo == 4 || tmpInfo == 5) {
			attackerId = final16 [curClassIndex * 4 + (tmpInfo - 4) * 2].AsInt;
			defenderId = final16 [curClassIndex * 4 + (tmpInfo - 4) * 2 + 1].AsInt;
			fightType = "final08";
		} else if (tmpInfo == 6) {
			attackerId = final08 [curClassIndex * 2 + tmpInfo - 6].AsInt;
			defenderId = final08 [curClassIndex * 2 + tmpInfo - 5].AsInt;
			fightType = "final04";
		}
		for (int i = 0; i < userInfo.Count; i++) {
			if (attackerId == userInfo [i] ["user_id"].AsInt) {
				attackerInfo = userInfo [i];
			} 
			if (defenderId == userInfo [i] ["user_id"].AsInt) {
				defenderInfo = userInfo [i];
			}
		}
		C_CrossServerFightCheer view = new C_CrossServerFightCheer ();
		_root.MVCManagerInc.add_control ("C_CrossServerFightCheer", view);
		// The cheer popup receives both players, the race name and the match info id as the match
		// id.
		view.Modeler.setInfo (attackerInfo, defenderInfo, fightType, tmpMatchinfoInfo ["id"]);
	}

	//请求PK信息
	public void RequestPKInfo()
	{
		JSONNode data = new JSONClass();
		data["code"] = "47-1";
		// The match-state request carries no parameters; its reply is handled by Php_47_1.
		data["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	//Php_47_1
	public void Php_47_1(EventData e)
	{
		JSONNode data = (e.Data as JSONNode)["content"];
		JSONArray tempUserInfo = (data["userlist"] as JSONArray);
		// The user list is kept for later lookups by id in the click handlers and in
		// getPlayerInfoById.
		userInfo = tempUserInfo;
		tmpMatchinfoInfo = data["matchinfo"];
		// championId and match_id both read matchinfo's id, one as a number and one as text.
		championId = data ["matchinfo"] ["id"].AsInt;
		match_id = data ["matchinfo"] ["id"];
		round = data ["matchinfo"] ["round"].AsInt;
		roundTime = data ["matchinfo"] ["roundremainseconds"].AsInt;
		rewardInfo = data ["matchinfo"] ["rewarddata"];
		// The order of the user list alone decides the group, for example user 19 becomes
		// classC[3].
		for (int i = 0; i < 32; i++) {
			if (i >= 0 && i < 8) {
				classA[i] = tempUserInfo[i];
			} else if (i >= 8 && i < 16) {
				classB [i - 8] = tempUserInfo[i];
			} else if (i >= 16 && i < 24) {
				classC[i - 16] = tempUserInfo[i];
			} else if (i >= 24 && i < 32) {
				classD[i - 24] = tempUserInfo[i];
			}
		}

		remainsTime = data ["matchinfo"] ["remainseconds"].AsInt;
		pkStatus = data ["matchinfo"] ["status"];
		// In each bracket stage, round 1 with time left shows that stage's cheer buttons, and a
		// round above 1 shows the detail buttons and hides cheering. The last branch is reached
		// only when round is at most 1 and no time is left; for example round 1 with 0 seconds
		// runs BringResult, which asks for the state again.
		switch (pkStatus) {
		case "final16":
			Viewer.CompeteNow.text = string.Format (_root.getLanguageByCode (10624), 16);
			if (round == 1 && roundTime > 0) {
				for (int i = 0; i < Viewer.zhuwei.Length; i++) {
					if (i < 4) {
						Viewer.zhuwei [i].gameObject.SetActive (true);
					}
				}
			} else if (round > 1) {
				for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
					if (i < 4) {
						Viewer.SeeFightDetails [i].gameObject.SetActive (true);
					}
				}
				for (int i = 0; i < Viewer.zhuwei.Length; i++) {
					if (i < 4) {
						Viewer.zhuwei [i].gameObject.SetActive (false);
					}
				}
			} else if (round < 4 && roundTime <= 0) {
				StartCoroutine(BringResult());
			}

			break;
		case "final08":
			// In the final08 stage, round 1 already shows details for slots 0–3, the finished
			// matches of the earlier stage, while cheering opens on slots 4 and 5.
			Viewer.CompeteNow.text = string.Format (_root.getLanguageByCode (10624), 8);
			if (round == 1 && roundTime > 0) {
				for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
					if (i < 4) {
						Viewer.SeeFightDetails [i].gameObject.SetActive (true);
					}
				}
				for (int i = 0; i < Viewer.zhuwei.Length; i++) {
					if (i == 4 || i == 5) {
						Viewer.zhuwei [i].gameObject.SetActive (true);
					}
				}
			} else if (round > 1) {
				for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
					if (i < 6) {
						Viewer.SeeFightDetails [i].gameObject.SetActive (true);
					}
				}
				Viewer.zhuwei [4].gameObject.SetActive (false);
				Viewer.zhuwei [5].gameObject.SetActive (false);
			} else if (round < 4 && roundTime <= 0) {
				StartCoroutine(BringResult());
			}
			break;
		case "final04":
			// Arms the one-time jump to the over screen for when the status reaches final02 or
			// final01.
			jumpMark = 1;
			Viewer.CompeteNow.text = string.Format (_root.getLanguageByCode (10624), 4);
			if (round == 1 && roundTime > 0) {
				// Every detail button except slot 6 is shown, since the slot 6 fight is the one
				// being cheered now.
				for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
					if (i != 6) {
						Viewer.SeeFightDetails [i].gameObject.SetActive (true);
					}
				}
				Viewer.zhuwei [6].gameObject.SetActive (true);
			} else if (round > 1) {
				for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
					Viewer.SeeFightDetails [i].gameObject.SetActive (true);
				}
				Viewer.zhuwei [6].gameObject.SetActive (false);
			} else if (round < 4 && roundTime <= 0) {
				StartCoroutine(BringResult());
			}
			break;
		case "final02":
		// final02 and final01 share this branch: all detail buttons are shown, the over screen
		// opens once if jumpMark is set, and the result label 10386 replaces the stage labels.
		case "final01":
			for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
				Viewer.SeeFightDetails [i].gameObject.SetActive (true);
			}
			if (jumpMark == 1) {
				jumpMark = 0;
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightOver"]);
			}
			Viewer.CompeteNow.gameObject.SetActive (false);
			Viewer.CompeteContinue.gameObject.SetActive (false);
			(Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode (10386);
			Viewer.CompeteOver.gameObject.SetActive (true);
			break;
		case "end":
			// Same as the final stages but with label 10901, and without the jump to the over
			// screen.
			for (int i = 0; i < Viewer.SeeFightDetails.Length; i++) {
				Viewer.SeeFightDetails [i].gameObject.SetActive (true);
			}
			Viewer.CompeteNow.gameObject.SetActive (false);
			Viewer.CompeteContinue.gameObject.SetActive (false);
			(Viewer.CompeteOver.transform.GetComponent ("UILabel") as UILabel).text = _root.getLanguageByCode (10901);
			Viewer.CompeteOver.gameObject.SetActive (true);
			break;
		}
		// The countdown starts only when it is not already running and time is left, and only in
		// the three bracket stages, so repeated replies never stack timers.
		if (!IsInvoking ("timerCount") && roundTime > 0) {
			if (pkStatus == "final16" || pkStatus == "final08" || pkStatus == "final04") {
				InvokeRepeating ("timerCount", 0, 1.0f);
				Viewer.CompeteContinue.gameObject.SetActive (true);
			}
		}
		// Redraws the current group with the fresh data; this is also where a page set by
		// setCurrentPage first shows.
		setPage (curClassIndex);
	}

	//Php_47_4
	public void Php_47_4(EventData e)
	{
		JSONNode data = (e.Data as JSONNode)["content"];
		// 47-4 is the request the cheer popup sends on confirm; on this screen its reply only
		// refreshes the purse.
		_root.RefreshPurse (data["purse"], false);
	}

	//Php_34_5
	public void Php_34_5(EventData e)
	{
	}

	/// <summary>
	/// Shows label 10388 for two seconds, hides it, then asks for the match state again so that
	/// Php_47_1 can draw the next stage.
	/// </summary>
	IEnumerator BringResult()
	{
		Viewer.CompeteContinue.gameObject.SetActive (false);
		(Viewer.CompeteOver.transform.GetComponent ("UILabel") as UILabel).text = _root.getLanguageByCode (10388);
		Viewer.CompeteOver.gameObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		Viewer.CompeteOver.gameObject.SetActive (false);
		RequestPKInfo ();
	}

	//请求最新战报
	public void allReportRequest()
	{
		JSONNode data = new JSONClass();
		// Sends 34-5 with empty data; Php_34_5 is not among the names registered in init.
		data["code"] = "34-5";
		data["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	//请求个人战报
	public void ownReportRequest()
	{
		JSONNode data = new JSONClass();
		// Sends 34-6 with empty data.
		data["code"] = "34-6";
		data["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}
		
	//计时器
	private void timerCount()
	{
		// Called once per second: it shows roundTime and then counts it down. With roundTime 2,
		// the ticks show 2, 1 and 0, and the fourth tick sees -1 and stops.
		if (roundTime < 0)
		{
			// CancelInvoke without arguments stops every Invoke on this component, timerCount
			// included, before the result refresh.
			CancelInvoke();
			StartCoroutine(BringResult());
		}
		else
		{
		Viewer.LeftTime.text = StringUtil.getFormatTime(roundTime);
			roundTime--;
		}
	}

	public void setTeamSeleted(string _index)
	{
		// All four tabs are reset to the normal sprite, then the chosen one gets the selected
		// sprite.
		for (int i = 0; i < 4; i++) {
			(Viewer.TeamsBtn[i].gameObject.GetComponent ("UISprite") as UISprite).spriteName = "ban_027";
		}
		(Viewer.TeamsBtn[int.Parse(_index)].gameObject.GetComponent ("UISprite") as UISprite).spriteName = "ban_028";
	}

	public void player32Init(JSONArray _class)
	{
		for (int i = 0; i < 8; i++) {
			Viewer.PlayersName [i].text = _class[i]["nickname"];
			Viewer.PlayersLevel [i].text = _root.getLanguageByCode (10906) + _class[i]["strength"];
            // A positive dress_id picks the head from HeroIconUtil using the gender; otherwise the
            // hero's picture is looked up in the local table.
            if (_class[i]["dress_id"].AsInt > 0)
            {
                Viewer.PlayersHead[i].spriteName = HeroIconUtil.getHeadPicByOther(_class[i]["dress_id"].AsInt,_class[i]["gender"].AsInt, _root);
            }
            else {
                Viewer.PlayersHead[i].spriteName = LoadHeadPicByHeroID(_class[i]["hero_id"].AsInt);
             }
				
		}
		// Each later stage also draws the results of the earlier ones; for example final04 draws
		// the 32, 16 and 8 views, and end draws all four.
		if (pkStatus == "final08" || pkStatus == "final04" || pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end") {
			player16Init ();
		}
	}

	public void player16Init()
	{
		JSONNode final32 = tmpMatchinfoInfo ["final32user"];
		JSONNode final16 = tmpMatchinfoInfo ["final16user"];
		int j = curClassIndex;
		for (int i = 0; i < 4; i++) {
			// In pair i, the left slot 2i won if its final32 id equals the final16 entry; the
			// loser's head is tinted blue and the win and lose marks swap. Example: group 1, pair
			// 2 compares final32[12] with final16[6].
			if (final32 [j * 8 + 2 * i].AsInt == final16 [j * 4 + i].AsInt) {
				Viewer.PlayersHead [2 * i + 1].color = new Color (0f, 0f, 1f, 1f);
				Viewer.PlayersHead [2 * i].color = Color.white;
				Viewer.PlayersLose [2 * i].active = false;
				Viewer.PlayersWin [2 * i + 1].active = false;
				Viewer.PlayersWin [2 * i].active = true;
				Viewer.PlayersLose [2 * i + 1].active = true;
			} else {
				Viewer.PlayersHead [2 * i].color = new Color (0f, 0f, 1f, 1f);
				Viewer.PlayersHead [2 * i + 1].color = Color.white;
				Viewer.PlayersLose [2 * i + 1].active = false;
				Viewer.PlayersWin [2 * i].active = false;
				Viewer.PlayersWin [2 * i + 1].active = true;
				Viewer.PlayersLose [2 * i].active = true;
			}
			// The four line sprites are reset inside the pair loop, which gives the same result on
			// every pass.
			for (int k = 0; k < 4; k++) {
				Viewer.line [k].spriteName = "leitai_0001";
				Viewer.line [k].color = Color.white;
			}
		}
		if (pkStatus == "final04" || pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end") {
			player8Init ();
		}
	}

	public void player8Init()
	{
		JSONNode final08 = tmpMatchinfoInfo ["final08user"];
		for (int i = 0; i < 2; i++) {
			// Slots 8 and 9 show this group's two entries in final08user, looked up by id in the
			// user list.
			int tmpId = final08 [curClassIndex * 2 + i].AsInt;
			JSONNode tmpInfo = getPlayerInfoById (tmpId);
            if (tmpInfo["dress_id"].AsInt > 0)
            {
                Viewer.PlayersHead[8 + i].spriteName = HeroIconUtil.getHeadPicByOther(tmpInfo["dress_id"].AsInt, tmpInfo["gender"].AsInt, _root);
            }
            else {
                Viewer.PlayersHead[8 + i].spriteName = LoadHeadPicByHeroID(tmpInfo["hero_id"].AsInt);
            }
			Viewer.PlayersName [8 + i].text = tmpInfo ["nickname"];
			Viewer.PlayersLevel [8 + i].text = _root.getLanguageByCode (10906) + tmpInfo ["strength"];
			Viewer.PlayersHead [8 + i].transform.active = true;
		}
		if (pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end") {
			player4Init ();
		}
	}

	public void player4Init()
	{
		JSONNode final08 = tmpMatchinfoInfo ["final08user"];
		JSONNode final04 = tmpMatchinfoInfo ["final04user"];
		int j = curClassIndex;
		// The first final08 entry of the group decides whether slot 8 or slot 9 won; slot 10 then
		// shows the final04 winner.
		if (final08 [ j * 2].AsInt == final04 [j].AsInt) {
			Viewer.PlayersHead [9].color = new Color (0f, 0f, 1f, 1f);
			Viewer.PlayersHead [8].color = Color.white;
			Viewer.PlayersLose [8].active = false;
			Viewer.PlayersWin [9].active = false;
			Viewer.PlayersWin [8].active = true;
			Viewer.PlayersLose [9].active = true;
		} else {
			Viewer.PlayersHead [8].color = new Color (0f, 0f, 1f, 1f);
			Viewer.PlayersHead [9].color = Color.white;
			Viewer.PlayersLose [9].active = false;
			Viewer.PlayersWin [8].active = false;
			Viewer.PlayersWin [9].active = true;
			Viewer.PlayersLose [8].active = true;
		}
		int tmpId = final04 [j].AsInt;
		JSONNode tmpInfo = getPlayerInfoById (tmpId);
        if (tmpInfo["dress_id"].AsInt > 0)
        {
            Viewer.PlayersHead[10].spriteName = HeroIconUtil.getHeadPicByOther(tmpInfo["dress_id"].AsInt, tmpInfo["gender"].AsInt, _root);
        }
        else {
            Viewer.PlayersHead[10].spriteName = LoadHeadPicByHeroID(tmpInfo["hero_id"].AsInt);
        }
		Viewer.PlayersName [10].text = tmpInfo ["nickname"];
		Viewer.PlayersLevel [10].text = _root.getLanguageByCode (10906) + tmpInfo ["strength"];
		Viewer.PlayersHead [10].transform.active = true;
	}

	private JSONNode getPlayerInfoById(int _id)
	{
		// Only the first 32 user entries are searched; null is returned when no user_id matches.
		for (int i = 0; i < 32; i++) {
			JSONNode tmpInfo = userInfo [i];
			if (tmpInfo ["user_id"].AsInt == _id) {
				return tmpInfo;
			}
		}
		return null;
	}

	public void setMark(int _mark)
	{
		mark = _mark;
	}

	public void setCurrentPage(int _page)
	{
		// Only sets the index; nothing is redrawn until the next setPage call.
		curClassIndex = _page;
	}

	public void Destroy()
	{
		// Unregisters the same five reply names that init registered.
		EventCenter.instance().remove(this, "Php_47_1");
		EventCenter.instance().remove(this, "Php_47_4");
		EventCenter.instance().remove(this, "Php_47_3");
		EventCenter.instance().remove(this, "Php_47_8");
		EventCenter.instance().remove(this, "Socket_34_4");
	}

	//根据伙伴ID加载伙伴头像
	public string LoadHeadPicByHeroID (int hero_id)
	{
		// Reads the headpic column from the local sg_hero table for this id; the last row read
		// wins, an empty string is returned when there is no row, and the query is released
		// afterwards.
		string headPic = string.Empty;
		string sql = "SELECT * FROM sg_hero WHERE id = " + hero_id;
		SQLiteQuery qLoadHeadPicHeroID = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		while (qLoadHeadPicHeroID.Step ()) {
			headPic = qLoadHeadPicHeroID.GetString ("headpic");
		}
		qLoadHeadPicHeroID.Release ();
		return headPic;
	}
}
