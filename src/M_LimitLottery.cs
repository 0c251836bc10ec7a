/*
 * Drives a 3×3 prize-draw screen. init binds the buttons, registers for code 38-20 and requests
 * the display data. Php_38_20 fills costs, timers, the grid, the rank list and the reward list on
 * the first reply. A draw reply instead stores its data and sets runState to 1, so Update moves a
 * selection box with a slowing rhythm until it lands on the winning cell. rewardwindow then shows
 * the prize and applies the stored lists. runState is shared: every button handler refuses with a
 * tip unless it is 0, and only rewardwindow sets it back to 0.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_LimitLottery : ModelBase
{
	public V_LimitLottery Viewer;
	public C_LimitLottery Controler;
	/// <summary>
	/// Type of the most recent request; Php_38_20 branches on it to tell the initial display reply
	/// from a draw result.
	/// </summary>
	RequestType nowType;
	private RewardData reward;
	private JSONArray scoreRankData;
	private JSONArray rewardTipsData;
	private JSONNode rewardsData;
	/// <summary>
	/// The integer value is sent as the request's "type" field.
	/// </summary>
	private enum RequestType
	{
		init = 1,
		free = 2,
		gold = 3
	}
	
	/// <summary>
	/// Frame counter for Update; the box moves only on frames where count is a multiple of rate.
	/// </summary>
	private int count = 1;
	/// <summary>
	/// Set to 3 and 10 when a draw result arrives; Update raises rate as the spin slows and stops
	/// once rate passes 10.
	/// </summary>
	public int rate = 2;
	public int maxRate = 10;
	private int cost;			//替换奖励物品所需要的元宝数
	private int freeTimes;		//免费抽取剩余时间
	private int activityTimes;	//活动剩余时间
	private bool freeStatus;	//抽取标识  true是免费 false不是
	/// <summary>
	/// Local x of the three grid columns and y of the three rows; cell n sits at column n % 3, row
	/// n / 3, so cells 0 to 8 are addressable.
	/// </summary>
	private int[] itemPosX = {-219,-113,-8};
	private int[] itemPosY = {157,47,-57};
	public int resultNum;
	/// <summary>
	/// 0 means idle, which is the state the handlers require before acting.
	/// </summary>
	public int runState; //状态 1：旋转中 2:旋转结束
	private int mod;
	
	public M_LimitLottery ()
	{
	}

	public void init ()
	{
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		Viewer.RunOneBtn.onClick.Add (new EventDelegate (this, "on_RunOneBtn_click", new EventData (this, null)));
		Viewer.RunTenBtn.onClick.Add (new EventDelegate (this, "on_RunTenBtn_click", new EventData (this, null)));
		Viewer.HelpBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, true)));
		Viewer.HelpCloseBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, false)));
		Viewer.HelpConfirmBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, false)));
		// Registered before the first request is sent so the init reply is handled; Destroy
		// removes the same name.
		EventCenter.instance ().asyn_add (this, "Php_38_20");
		//请求信息
		send_server(RequestType.init);
	}
	
	/**
	 * 摧毁函数
	 */
	public void Destroy ()
	{
		EventCenter.instance ().remove (this, "Php_38_20");
	}
	
	//摧毁界面事件
	public void on_close_click (EventData e)
	{
		if(runState != 0)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10573));
			return;
		}
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
	}
	//帮助按钮
	public void on_HelpBtn_click (EventData e)
	{
		if(runState != 0)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10573));
			return;
		}
		// HelpBtn passes true and both help close buttons pass false, so one handler opens and
		// closes the panel.
		bool isOpen = (bool)e.Data;
		Viewer.HelpObj.SetActive(isOpen);
	}
	
	private void send_server (RequestType mType, int count = 1)
	{		//mtype:1请求展示信息,2免费抽取,3压宝抽取; count:1单次请求,10次请求
		// Stored before sending because the reply handler decides how to treat the reply from this
		// value.
		nowType = mType;
		JSONNode sdata = new JSONClass ();
		sdata ["data"] = new JSONClass ();
		sdata ["code"] = "38-20";
		sdata ["data"] ["type"].AsInt = (int)nowType;
		sdata ["data"] ["count"].AsInt = count;
		_root.NetProxyInc.send_to_socket_php (sdata, true);

	}

	/**
	 * 处理抽奖信息
	 * 
	 * */
	public void Php_38_20 (EventData e)
	{
		JSONNode recevieData = (e.Data as JSONNode) ["content"] ;
		//初始化钱的界面
		cost = recevieData["cost"].AsInt;
		freeTimes = recevieData["freeremaintime"].AsInt;
		freeStatus = recevieData["freestatus"].AsBool;
		activityTimes = recevieData["remaintime"].AsInt;
		Viewer.CostGold.text = cost.ToString() + _root.getLanguageByCode(10579);
		Viewer.Scores.text = _root.getLanguageByCode(10578) + recevieData["ranklist"]["my"]["score"].Value;
		// The guard keeps repeated replies from starting a second timer; the running timer keeps
		// counting down the fields just overwritten.
		if (!IsInvoking("activityTimesCountDown"))
		{
			InvokeRepeating("activityTimesCountDown", 0, 1.0f);
		}
		if (!IsInvoking ("freeTimesCountDown"))
		{
			InvokeRepeating ("freeTimesCountDown", 0, 1.0f);
		}
		// The first reply builds the prize grid and both lists right away.
		if(nowType == RequestType.init)
		{
			initItemList(recevieData["rewarddata"] as JSONArray);
			setScoreRank (recevieData["ranklist"]["top"] as JSONArray);
			setRewardTips(recevieData["rewardlist"] as JSONArray);
		}else{
			// Draw replies only store the new lists and rewards; rewardwindow applies them after
			// the spin so the result is not shown early.
			scoreRankData = recevieData ["ranklist"] ["top"] as JSONArray;
			rewardTipsData = recevieData ["rewardlist"] as JSONArray;
			rewardsData = recevieData["rewards"];
			_root.RefreshPurse(recevieData ["purse"], false);
			rate = 3;
			maxRate = 10;
			// Winning cell index, read by Update as column resultNum % 3 and row resultNum / 3.
			resultNum = recevieData["index"].AsInt;
			// Starts the spin animation in Update.
			runState = 1;

		}
		//红点
		if(freeStatus)
		{
			_root.RedModeulesInfo["limitrotary"].AsInt = 1;
		}else{
			_root.RedModeulesInfo["limitrotary"].AsInt = 0;
		}

		//发红点事件
		EventCenter.instance ().asyn_send (this, "redTipsInfo", null);
	}

	IEnumerator rewardwindow()
	{
		// runState is cleared only after this half-second pause, so the buttons stay blocked until
		// the prize window opens.
		yield return new WaitForSeconds(0.5f);
		runState = 0;
		reward = new RewardData();
		reward.init(_root, rewardsData);
		//打开获得物品面板
		Transform tempMc = Instantiate(Viewer.RewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(tempMc.gameObject, this.transform);
		rewardControl.Modeler.setInfo(reward);

		setScoreRank (scoreRankData);
		setRewardTips (rewardTipsData);
	}
	
	//活动倒计时
	public void activityTimesCountDown ()
	{
		// Runs once a second; it shows the value and then decrements, so 3 shows 3, 2, 1 and at 0
		// clears the text and stops.
		if (activityTimes == 0)
		{
			Viewer.ActivityTimes.text = string.Empty;
			this.CancelInvoke ("activityTimesCountDown");
		} else {
			Viewer.ActivityTimes.text = StringUtil.getFormatTimeCN(activityTimes);
		}
		activityTimes--;
	}
	
	//免费抽取倒计时	
	public void freeTimesCountDown()
	{
		// Same countdown pattern: at 0 it shows the ready text and stops the timer.
		if (freeTimes == 0)
		{
			Viewer.FreeTimes.text = _root.getLanguageByCode(10577);
			this.CancelInvoke ("freeTimesCountDown");
		} else {
			Viewer.FreeTimes.text = _root.getLanguageByCode(10576) + StringUtil.getFormatTime(freeTimes);
		}
		freeTimes--;
	}
		
	//10次抽取 收费
	public void on_RunTenBtn_click(EventData e)
	{
		if(runState != 0)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10573));
			return;
		}
		// Ten draws are always sent as a paid request, with count 10.
		send_server(RequestType.gold, 10);
	
	}
		
	//1次抽取 有免费次数时免费
	public void on_RunOneBtn_click(EventData e)
	{
		if(runState != 0)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode(10573));
			return;
		}
		// A single draw is free when the last reply reported freeStatus true.
		if(freeStatus == true)
		{
			send_server(RequestType.free);
		}else{
			send_server(RequestType.gold);
		}

	}

	
	private void setScoreRank (JSONArray _rankList)
	{				//排行榜
		// Cleared first so a refresh replaces the list instead of appending to it.
		Viewer.ScoreRankInfo.Clear(); //先清空
		int len = _rankList.Count;
		string baseText = _root.getLanguageByCode (10575);
		for (int i = 0; i < len; i++)
		{
			string userName = HeroUtil.getUserNameColor(_rankList [i]["userinfo"]["gender"].AsInt) + _rankList [i]["userinfo"]["nickname"].Value;
			// The template's $X$ gets the 1-based rank, $Name$ the gender-coloured nickname and
			// $Num$ the score.
			string tempText = baseText.Replace ("$X$", (i + 1).ToString ()).Replace ("$Name$", userName).Replace ("$Num$", _rankList [i]["score"].Value);
			Viewer.ScoreRankInfo.Add(tempText);
		}
	}
	
	private void setRewardTips (JSONArray _rewardList)
	{			//获得奖励提示
		int len = _rewardList.Count;
		Viewer.RewardInfo.Clear();
		string baseText = _root.getLanguageByCode (10574);
		for (int i = 0; i < len; i++)
		{
			// $X$ becomes the nickname and the coloured reward name is appended.
			string tempText = baseText.Replace ("$X$", _rewardList [i]["nickname"].Value) + getRewardName (_rewardList [i]["rewardinfo"].Value);
			Viewer.RewardInfo.Add(tempText);
		}
	}
	private string getRewardName (string _reward)
	{
		JSONNode info = StringUtil.getRewardInfo (this._root, _reward);
		// The name is prefixed with the colour for the reward's star value.
		string re = this._root.getTextColorByStars (info ["color"].AsInt) + info ["name"].Value;
		return re;
	}

	//速度逻辑（加速 减速）
	void Update ()
	{
		// Example: rate starts at 3 and maxRate at 10; after 11 moves maxRate is 21, so rate
		// becomes 4 and maxRate drops by 10 - 4/2 = 8 to 13. Each step of rate adds frames between
		// moves, slowing the box.
		if (runState == 1)	//旋转界面中
		{	
			count++;
			if ((count % rate) == 0)	//次数到达限制 
			{
				// mod picks the column for the next random jump; the row is drawn separately
				// below.
				mod = Random.Range(0, 3);//随机中间一列的某行
				maxRate ++;	//到达速度上限时将次数+1
				//控制速度 次数到达阶段 
				if (maxRate > 20)
				{
					rate++;
					maxRate -= (10 - rate / 2);		//减突系
				}
				// Once rate exceeds 10 the spin ends and the box lands on the winning cell.
				if (rate >10 )	//次数到达 控制次数
				{
					runState = 2;
					// Example: resultNum 5 gives column 2 (x -8) and row 1 (y 47 - 7 = 40).
					Viewer.SelectObj.localPosition = new Vector3(itemPosX[resultNum % 3], itemPosY[resultNum/3] - 7, 0);
					StartCoroutine(rewardwindow());
				}else{
					//选择框随机移到某个格子上
					Viewer.SelectObj.localPosition = new Vector3(itemPosX[mod], itemPosY[ Random.Range(0, 3) % 3] - 7, 0);
				}
			}
		}
	}

	private void initItemList(JSONArray dataList){
		int length = dataList.Count;
		Transform parentTrans = Viewer.transform;
		int xx, yy;
		// Example: i = 4 gives column 1 and row 1, so the cell is placed at (-113, 47).
		for (int i = 0; i < length; i++){
			xx = i % 3;
			yy = i / 3;
			Transform mc = Instantiate(Viewer.RewardItem) as Transform;
			mc.name = i.ToString();
			mc.parent = parentTrans;
			mc.localPosition = new Vector3(itemPosX[xx],itemPosY[yy],0);
			mc.localScale = new Vector3(0.9f,0.9f,0.9f);
			C_CommonIcon iconControl = new C_CommonIcon ();
			iconControl.Build(mc.gameObject, this.transform);
			iconControl.Modeler.setRewardInfo(dataList[i]["rewards"].Value);
		}
	}
}
