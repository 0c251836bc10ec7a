/*
 * Runs the result screen shown after a won PvP battle. It fills both players' cards and the fixed
 * silver and exp from the server result, lets the player open one of three reward boxes, then
 * returns to the screen that matches the battle's point code ("27-3", "28-5" or "39-5"). init must
 * run first, because it wires the buttons and creates the three-slot reward arrays that
 * getFileContent fills through setLuckyRewardList. getFileContent calls SetInfo, which loads
 * SelectPointData from the battle proxy model, and every later switch on the point code depends on
 * that. Picking a box runs on_click and then the Effects coroutine, which reveals all three
 * rewards and enables the follow-up buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_PvpWin : ModelBase
{
	public V_PvpWin Viewer;
	public C_PvpWin Controler;

	/// <summary>
	/// Point data of the battle just fought, copied from M_BattleProxy in SetInfo. Its "code" picks
	/// the branch in getFileContent, Effects and the confirm handler, and it also supplies the
	/// enemy's user id, hero id and nickname.
	/// </summary>
	private JSONNode SelectPointData;
	private JSONNode iconInfo;
	/// <summary>
	/// Full server result kept by SetInfo, so the confirm handler can later read the purse and,
	/// after a failed rob, the truce seconds.
	/// </summary>
	private JSONNode ResultData;

	private int iconType = 0;

	private int itemMark;

	/// <summary>
	/// Slot (0 to 2) that holds the server's lucky reward; on_click swaps it into whichever box the
	/// player picks.
	/// </summary>
	private int luckyIndex;

	private JSONNode reward;

	/// <summary>
	/// Reward strings for the three boxes, '|'-separated with the item type first;
	/// setLuckyRewardList fills them and on_click reorders them.
	/// </summary>
	private string[] rewardDataStr;

	/// <summary>
	/// Item type for each slot, taken from the first '|' field of each reward string; Effects sets
	/// it and on_detail_click checks it.
	/// </summary>
	private string[] itemType;

	/// <summary>
	/// Whether the rob succeeded; for "27-3" it chooses the success or failure banner and which
	/// screen Confirm reopens.
	/// </summary>
	bool robResult;

	/// <summary>
	/// Set from the result's isnpc flag; for NPC enemies the enemy-heroes button only shows a tip.
	/// </summary>
	bool isNPC;
	/// <summary>
	/// Reward detail nodes for each slot, filled in Effects and passed to the item tips panel.
	/// </summary>
	JSONArray rewardsInfos;

    /// <summary>
    /// Enemy user id sent in the 18-20 lineup request.
    /// </summary>
    int enemyId;

	/// <summary>
	/// Score gained, added to the tip shown on confirm for "39-5".
	/// </summary>
	string addScore;

	public void init()
	{
		// The 18-20 response arrives as a broadcast event, and Php_18_20 filters it with
		// viewOtherSquadListen; Destroy removes this listener.
		EventCenter.instance().asyn_add(this, "Php_18_20");
		// Each box passes its side as the event name, and on_click switches on "left", "center" or
		// "right".
		Viewer.SelectOneRewards[0].onClick.Add (new EventDelegate (this, "on_click", new EventData (this, "left")));
		Viewer.SelectOneRewards[1].onClick.Add (new EventDelegate (this, "on_click", new EventData (this, "center")));
		Viewer.SelectOneRewards[2].onClick.Add (new EventDelegate (this, "on_click", new EventData (this, "right")));
		Viewer.RobOnceTime.onClick.Add (new EventDelegate (this, "on_RobOnceTime_click", new EventData (this, null)));
		Viewer.SendFightReportBtn2.onClick.Add(new EventDelegate(this, "on_SendFightReportBtn2_click", new EventData (this, null)));
		Viewer.EnemyHerosBtn.onClick.Add(new EventDelegate(this, "on_EnemyHerosBtn_click", new EventData (this, null)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_ConfirmBtn_click", new EventData (this, null)));
		// Both arrays must exist before getFileContent, which writes three reward strings into
		// them through setLuckyRewardList.
		rewardDataStr = new string[3];
		itemType = new string[3];
		rewardsInfos = new JSONArray();

		playMusicOrNot();
	}

	/// <summary>
	/// Turns the win sound component on only when the scene's music setting is on, and off
	/// otherwise.
	/// </summary>
	private void playMusicOrNot()
	{
		bool bo = SceneConfig.instance().PlayMusic;
		if(bo)
		{
			(Viewer.PvpWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
		}
		else
		{
			(Viewer.PvpWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
		}
	}

	/// <summary>
	/// Applies the server result: the lucky box list, fixed resources, purse and both players'
	/// info, then sets the rob banner or the button state for the point code.
	/// </summary>
	public void getFileContent(JSONNode data)
	{
		reward = data["content"]["rewards"];
		RewardData rd = new RewardData();
		rd.init(_root, reward);
		luckyIndex = data["content"]["luckyinfo"]["luckyindex"].AsInt;
		JSONNode node = data["content"]["fixedresource"];
		addScore = node["score"];
		Viewer.GotSilver.text = "+" + node["copper"];
		// A missing field would leave the label showing only the plus sign, so it is replaced with
		// "+0"; exp below is handled the same way.
		if (node["copper"] == null)
			Viewer.GotSilver.text = "+0";
		Viewer.GotExp.text = "+"+node["exp"];
		if(node["exp"] == null) Viewer.GotExp.text = "+0";
		_root.RefreshPurse(data["content"]["purse"]);
		Viewer.EnemyFightPoint.text =  data["content"]["strengthdata"]["defender"];
		JSONNode luckyInfo = data["content"]["luckyinfo"]["luckylist"];
		setLuckyRewardList(luckyInfo);
		// SetInfo must run before the switch below, because SetInfo is what loads SelectPointData.
		SetInfo(data);
		robResult = data["content"]["robresult"].AsBool;
		switch(SelectPointData["code"])
		{
		case "27-3":
			if(robResult)
			{
				// A won rob shows the success banner without the dark overlay and, if the bag data
				// knows the item id, names the robbed item.
				Viewer.RobSuccessT.active = true;
				Viewer.RobFailedT.active = false;
				Viewer.DarkT.active = false;
				JSONNode goodsInfo = _root.BagDataInc.getItemInfoById(SelectPointData["item_id"].Value);
				if(goodsInfo != null)
				{
					Viewer.RobGoodsName.text = goodsInfo["name"].Value;
				}
			}
			else
			{
				Viewer.RobSuccessT.active = false;
				Viewer.RobFailedT.active = true;
				Viewer.DarkT.active = true;
			}


			// In this method only "27-3" signals checkNextNode; Effects and the confirm handler
			// signal it again later.
			EventCenter.instance().asyn_send(this,"checkNextNode");
			break;
		case "28-5":
			break;
		case "39-5":
			// Shows the gray rob button in place of the gray arena one.
			Viewer.GrayArenaBtnT.active = false;
			Viewer.GrayRobBtnT.active = true;
			break;
		}
	}

	/// <summary>
	/// Fills both players' names, strength and icons, loads the point data from the battle proxy
	/// model and, for a rob, refreshes the treasure screens; ResultData is the same node
	/// getFileContent received.
	/// </summary>
	public void SetInfo(JSONNode ResultData)
	{
		this.ResultData = ResultData;
		isNPC = ResultData["content"]["isnpc"].AsInt == 1;
		int myStars = _root.heroService.RoleHeroInfo.getStars();
		// The star count sets both the name's colour prefix and the two icon backgrounds; the
		// enemy side below does the same from its sample hero.
		Viewer.MyName.text = HeroUtil.getTextColorBgStar(myStars) + _root.UserInfo["nickname"];
		Viewer.MyFightPoint.text = _root.UserInfo["strength"];
		Viewer.MyHeadIcon.spriteName = HeroUtil.getUserIconSpriteName(_root.UserInfo["gender"].AsInt);
		Viewer.MyIconBg1.spriteName = HeroUtil.getIconBgByStar(myStars);
		Viewer.MyIconBg2.spriteName = HeroUtil.getIconBgByStar2(myStars);
		SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		switch(SelectPointData["code"])
		{
		case "27-3":
			(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).refreshInfo(SelectPointData["currentIndex"].AsInt);
			(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
			break;
		case "28-5":
			break;
		}
		enemyId = SelectPointData["user_id"].AsInt;
		Hero enemyHero = _root.heroService.LoadSampleById(SelectPointData["hero_id"].Value);
		int enemyStars = enemyHero.getStars();
		Viewer.EnemyName.text = HeroUtil.getTextColorBgStar(enemyStars) + SelectPointData["nickname"];
		Viewer.EnemyHeadIcon.spriteName = enemyHero.getHeadpic();
		Viewer.EnemyIconBg1.spriteName = HeroUtil.getIconBgByStar(enemyStars);
		Viewer.EnemyIconBg2.spriteName = HeroUtil.getIconBgByStar2(enemyStars);
		// The rob-again button stays unclickable until Effects re-enables it after a box is opened
		// for "27-3".
		Viewer.RobOnceTime.GetComponent<BoxCollider>().enabled = false;
	}

	//查看敌阵营列表
	public void on_EnemyHerosBtn_click(EventData e)
	{
		// For an NPC enemy only the tip with code 11056 is shown, and no request is sent.
		if(isNPC){StringUtil.showSystemTip(11056); return;}
		
		// Set before sending so that Php_18_20 accepts the next 18-20 response.
		viewOtherSquadListen = true;
		JSONNode param = new JSONClass ();
		param ["code"] = "18-20";
		param ["data"] = new JSONClass ();
		param["data"]["user_id"] = enemyId.ToString();
		_root.NetProxyInc.send_to_socket_php (param);
	}
	bool viewOtherSquadListen = false;
	private void Php_18_20(EventData _v)
	{
		// Ignores broadcast responses this screen did not ask for; clearing the flag means each
		// click opens at most one view.
		if(!viewOtherSquadListen)return;
		viewOtherSquadListen = false;
		C_Squad c_prop=new C_Squad ();
		c_prop.BuildViewOtherSquad();
		c_prop.ViewOtherModeler.initData(_v.Data as JSONNode);
		// The closing callback is empty, so closing the lineup view leaves this screen unchanged.
		c_prop.ViewOtherModeler.confirm = onVieweOtherSquadClose;
	}
	void onVieweOtherSquadClose(){}
	//抢夺一次
	public void on_RobOnceTime_click(EventData e)
	{
		// Removes the win screen and the battle controls, shows the treasure screens again, then
		// starts a new rob using the rob list's battle parameters.
		_root.MVCManagerInc.del_control("C_PvpWin");
		_root.MVCManagerInc.del_control("C_FightTop");
		_root.MVCManagerInc.del_control("C_Battle");
		_root.MVCManagerInc.del_control("C_BattleProxy");
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).Controler.show();
		(_root.MVCManagerInc.get_model("C_SystemNotice") as M_SystemNotice).Controler.show();
		(_root.MVCManagerInc.get_model("C_GameMenu") as M_GameMenu).Controler.show();
		(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).Controler.show();
		// The old proxy was deleted above, so a new one can be registered under the same name.
		C_BattleProxy battleProxy = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy", battleProxy);
		JSONNode _data = (_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).getBattleParam();
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", _data);
	}

	//发送战报
	public void on_SendFightReportBtn2_click(EventData e)
	{
		// Only shows the tip for language code 10024; nothing is sent.
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
	}
	
	//确认
	public void on_ConfirmBtn_click(EventData e)
	{
		SceneConfig.instance().PlayMainAudio();

		// Reopens the screen for the point code. A won rob returns to the treasure screen, a lost
		// one returns to the rob list with its truce countdown, "28-5" goes to the arena, and
		// "39-5" goes to the contest after a score tip.
		switch(SelectPointData["code"])
		{
		case "27-3":
			if(robResult)
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
				(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).initOptionTabRed();
			}
			else
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
				(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
				(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setRemainTime(ResultData["content"]["userinfo"]["truceremainseconds"].AsInt);
			}
			break;
		case "28-5":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
			(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).setUserInfo();
			break;
		case "39-5":
			SceneConfig.instance().show_systemTips("[00ff00]" + _root.getLanguageByCode(10033) + addScore);
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
			break;
		}

		// Runs for every code after the switch: it offers the level-up panel from the result purse
		// and signals checkNextNode.
		_root.ShowLevelUpPanel(ResultData["content"]["purse"],1);
		EventCenter.instance().asyn_send(this,"checkNextNode");
	}
	
	//点击查看详情
    public void on_detail_click(EventData e)
	{
		// e.Name carries the slot index as text. itemType and rewardsInfos are filled only once
		// Effects has run, and only type "3" opens the item tips.
		int num = int.Parse(e.Name);
		if(itemType[num].Equals("3"))
		{
			C_PropItemTips c_prop=new C_PropItemTips ();
			_root.MVCManagerInc.add_control("C_PropItemTips",c_prop);
			c_prop.Modeler.setInfo (rewardsInfos[num]);
		}
	}

	/// <summary>
	/// Box-opening sequence started by on_click. After 0.3 s it builds an icon for each of the
	/// three rewards and opens the picked box; 0.4 s later it opens all the boxes, and 0.1 s after
	/// that it enables the follow-up buttons. _index and _type name the same slot.
	/// </summary>
	IEnumerator Effects(int _index, string _type)
	{
		yield return new WaitForSeconds (0.3f);

		for(int i = 0; i < 3; i++)
		{
			string tempStr = rewardDataStr[i];
			itemMark = i;
			// The type is the text before the first '|'.
			itemType[i] = tempStr.Split('|')[0];
			// SimpleJSON's array indexer appends when the index is past the end, so writing slots
			// 0, 1 and 2 in order fills the empty array created in init.
			rewardsInfos[i] = StringUtil.getRewardInfo(_root, tempStr)["mInfo"];
			
			Transform itemParent = Viewer.RewardParents[i];
			// Each slot gets its own copy of the reward prefab, placed at its parent's origin at
			// unit scale.
			Transform tempMc = (Instantiate(Viewer.RewardItemT) as Transform);
			tempMc.name = "item"+i;
			tempMc.parent = itemParent;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;

				C_CommonIcon rewardItemC = new C_CommonIcon();
				rewardItemC.Build(tempMc.gameObject, transform);
				rewardItemC.Modeler.setRewardInfo(tempStr);
		}

		int clickNum = 0;
		// The picked box switches to its open sprite while the other two closed boxes start their
		// scale tweens; clickNum records the slot, so "center" gives 1.
		switch(_type){
		case "left":
			Viewer.LeftBoxCloseT.active = false;
			Viewer.LeftBoxOpenT.active = true;
			(Viewer.MiddleBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			(Viewer.RightBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			clickNum = 0;
			break;
		case "center":
			Viewer.MiddleBoxCloseT.active = false;
			Viewer.MiddleBoxOpenT.active = true;
			(Viewer.LeftBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			(Viewer.RightBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			clickNum = 1;
			break;
		case "right":
			Viewer.RightBoxCloseT.active = false;
			Viewer.RightBoxOpenT.active = true;
			(Viewer.MiddleBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			(Viewer.LeftBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			clickNum = 2;
			break;
		}
		
		Viewer.SelectedStateT[_index].active = true;
		
		yield return new WaitForSeconds (0.4f);
		
		Viewer.LeftBoxCloseT.active = false;
		Viewer.MiddleBoxCloseT.active = false;
		Viewer.RightBoxCloseT.active = false;
		Viewer.LeftBoxOpenT.active = true;
		Viewer.MiddleBoxOpenT.active = true;
		Viewer.RightBoxOpenT.active = true;
		
		//显示箱子开启的状态
		yield return new WaitForSeconds (0.1f);

		Viewer.GrayBtnT.active = false;
		Viewer.BrightBtnT.active = true;
		Viewer.DarkT.active = false;
		// The money effect plays on the picked slot only when the reward string's first two fields
		// are "1" and "0"; the string must hold at least two '|' fields here.
		string[] rewardstr = rewardDataStr[clickNum].Split('|');
		if(rewardstr[0] == "1" && rewardstr[1] == "0")
		{
			Viewer.MoneyEffects[clickNum].active = true;
		}

		// For "27-3" the rob-again button turns white and clickable; for "28-5" the bright arena
		// button replaces the bright rob one.
		switch(SelectPointData["code"].Value)
		{
		case "27-3":
			((Viewer.RobOnceTime.GetComponent<UISprite>() as UISprite)).color = Color.white;
			((Viewer.RobOnceTime.GetComponent<BoxCollider>() as BoxCollider)).enabled = true;
			break;
		case "28-5":
			Viewer.BrightArenaBtnT.active = true;
			Viewer.BrightRobBtnT.active = false;
			break;
		}

		EventCenter.instance().asyn_send(this,"checkNextNode");
	}
	
	//转动箱子
    public void on_click(EventData e)
	{
		// All three box colliders are turned off first, so no second box can be picked.
		string tempStr = "";
		(Viewer.LeftBoxCloseT.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		(Viewer.MiddleBoxCloseT.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		(Viewer.RightBoxCloseT.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		
		// Swapping the clicked slot with luckyIndex puts the lucky reward in the picked box. With
		// luckyIndex 2 and strings [a, b, c], "left" leaves [c, b, a], so the left box shows c;
		// clicking the lucky slot itself swaps nothing.
		switch(e.Name)
		{
		case "left":
			itemMark = 0;
			tempStr = rewardDataStr[0];
			rewardDataStr[0] = rewardDataStr[luckyIndex];
			rewardDataStr[luckyIndex] = tempStr;
			(Viewer.LeftBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			StartCoroutine(Effects(0,"left"));
			break;
		case "center":
			itemMark = 1;
			tempStr = rewardDataStr[1];
			rewardDataStr[1] = rewardDataStr[luckyIndex];
			rewardDataStr[luckyIndex] = tempStr;
			(Viewer.MiddleBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			StartCoroutine(Effects(1,"center"));	
			break;
		case "right":
			itemMark = 2;
			tempStr = rewardDataStr[2];
			rewardDataStr[2] = rewardDataStr[luckyIndex];
			rewardDataStr[luckyIndex] = tempStr;
			(Viewer.RightBoxCloseT.GetComponent("TweenScale") as TweenScale).enabled = true;
			StartCoroutine(Effects(2,"right"));	
			break;
		}
	}
	
	//销毁自身
    public void Destroy()
	{
		// Removes the listener added in init; otherwise the broadcast 18-20 event would keep
		// reaching this model.
		EventCenter.instance().remove(this, "Php_18_20");
	}

	/// <summary>
	/// Resets the panel to its arena look: gray buttons, the arena piece shown, all three boxes
	/// closed and no dark overlay.
	/// </summary>
	public void setArenaShow()
	{
		Viewer.BrightBtnT.active = false;
		Viewer.GrayBtnT.active = true;
		Viewer.GrayArenaBtnT.active = true;
		Viewer.GrayRobBtnT.active = false;
		Viewer.ArenaPieceT.active = true;
		Viewer.RobPeiceT.active = false;
		Viewer.LeftBoxOpenT.active = false;
		Viewer.MiddleBoxOpenT.active = false;
		Viewer.RightBoxOpenT.active = false;
		
		//关箱子状态
		Viewer.LeftBoxCloseT.active = true;
		Viewer.MiddleBoxCloseT.active = true;
		Viewer.RightBoxCloseT.active = true;
		
		Viewer.DarkT.active = false;
	}
	
	/// <summary>
	/// Does the same reset for the rob look, with the rob piece and the gray rob button; unlike
	/// setArenaShow, it leaves DarkT as it is.
	/// </summary>
	public void setRobShow()
	{
		Viewer.BrightBtnT.active = false;
		Viewer.GrayBtnT.active = true;
		Viewer.GrayArenaBtnT.active = false;
		Viewer.GrayRobBtnT.active = true;
		Viewer.ArenaPieceT.active = false;
		Viewer.RobPeiceT.active = true;
		Viewer.LeftBoxOpenT.active = false;
		Viewer.MiddleBoxOpenT.active = false;
		Viewer.RightBoxOpenT.active = false;
		
		//关箱子状态
		Viewer.LeftBoxCloseT.active = true;
		Viewer.MiddleBoxCloseT.active = true;
		Viewer.RightBoxCloseT.active = true;
	}

	/// <summary>
	/// Copies the first three lucky list entries into rewardDataStr, so init must already have
	/// created that array; the string cast uses SimpleJSON's node-to-string conversion.
	/// </summary>
	public void setLuckyRewardList(JSONNode _luckyInfo)
	{
		for(int i = 0 ; i < 3 ; i ++)
		{
			string _stype = (string)_luckyInfo[i];
			rewardDataStr[i] = _stype;
			itemMark = i;
		}
	}
}
