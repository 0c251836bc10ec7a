/*
 * Runs a chapter screen of battle points and star-reward boxes, and relays player actions to the
 * server. setPointInfo merges server point JSON with local SQLite sg_point rows, spawns a C_Point
 * (and optionally a boss box) per entry, and scrolls the point layer. setCopyInfo draws the star
 * boxes and background. Clicks send coded requests through _root's proxies, and replies come back
 * through the EventCenter handlers that init registers and Destroy removes. pointIndex, set by
 * pointClick, is the shared cursor that battle, reset and reply handlers all index with, and
 * copyInfo must be set before any box click or battle.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_CopyPoint : ModelBase
{
	/// <summary>
	/// Supplies every widget and prefab used here; init reads Viewer.Bg.atlas, so it must be
	/// assigned before init runs.
	/// </summary>
	public V_CopyPoint  Viewer; 
	public C_CopyPoint  Controler; 

	/// <summary>
	/// Points of the current copy, kept index-aligned with pointList; refreshPointInfo and the
	/// setBossBoxInfo loops rely on entry k and pointList[k] describing the same point.
	/// </summary>
	private JSONArray   pointListData;
	private JSONNode    copyInfo;
	/// <summary>
	/// Point controllers at the same positions as pointListData; created in init, so init must run
	/// before any point is added.
	/// </summary>
	private List<C_Point>   pointList;

	/// <summary>
	/// Zero-based box index from the last box click; sent as-is in request 17-5 and turned into the
	/// key "box"+(index+1) for m_boxStarData.
	/// </summary>
	private int             currentBoxIndex = 0;  // 当前开第几个箱子
	/// <summary>
	/// Indexed [box, state]: one row per box 0..2, and state 0 when stars are short, 1 when stars
	/// suffice but it is unclaimed, 2 when claimed, as chosen in setCopyInfo.
	/// </summary>
	private string[,]       starSpriteNames = { { "box_copper_1_n", "box_copper_2_n", "box_copper_3_n" }, { "box_silver_1_n", "box_silver_2_n", "box_silver_3_n" }, { "box_gold_1_n", "box_gold_2_n", "box_gold_3_n" } };  // 根据领取情况显示的图标
	private C_PointDifficult    pointDiffControl;
	/// <summary>
	/// Set by battleOnce; becomes -1 for the first story battle on point 0, and refreshPointInfo
	/// re-centres the layout only while it is zero or less.
	/// </summary>
	private int                 difficultyLevel = 0;
	private int                 pointIndex      = 0;    // 剧情点的index
	/// <summary>
	/// True only between battleMultiple sending 17-2 and later battles; Php_17_2 ignores replies
	/// while it is false, and battleOnce clears it.
	/// </summary>
	private bool                multipleBattle  = false;    // 是否可以扫荡
	/// <summary>
	/// Sweep cooldown from the server; while it is above zero, battleMultiple shows a tip instead
	/// of sending a sweep.
	/// </summary>
	private int                 multifightremainseconds     = 0;
	/// <summary>
	/// Used only by showTips to build the minutes shown: (multifights+1)*10.
	/// </summary>
	private int                 multifights     = 0;
	/// <summary>
	/// Tells end_story what follows a story: "click_story" starts a battle, "win_story" continues
	/// the guide flow, and "copy_story" does neither.
	/// </summary>
	private string              story_type;
	private List<C_CommonIcon>     rewardlist;
	/// <summary>
	/// Atlas captured in init so setCopyInfo can switch back after a "p2" background moved Bg onto
	/// Viewer.BgAtlas.
	/// </summary>
	private UIAtlas         BgOrginAtlas;
	private List<PointBossBox>  bossBoxList;
	

	/// <summary>
	/// Holds pointListData, or its first entry when pointIndex is 0; recordCopyStroyData reads
	/// win_story_ids and passtime from it.
	/// </summary>
	private JSONNode            prePointDataList;
	/// <summary>
	/// Index into pointListData set by the caller before a boss-box open; Php_17_16 writes the
	/// entry's boxtime through it.
	/// </summary>
	private int                 bossBoxIndex;
	private int                 currentPointIndex;
	/// <summary>
	/// Set by recordCopyStroyData and consumed once by check_story, which clears it after starting
	/// the win story.
	/// </summary>
	private bool                isPlayStory   = false;
	private string              win_story_ids;
	/// <summary>
	/// Object with keys box1, box2, box3, each a comma-separated list of reward strings fed to
	/// C_CommonIcon; on_reward_click needs it set first.
	/// </summary>
	private JSONNode            m_boxStarData;

	private bool                isNeedShowPeopleInfo = true;

	/// <summary>
	/// Purse from the last sweep reply, kept so the settlement panel's confirm callback can pass it
	/// on.
	/// </summary>
	private JSONNode    multiplePurse;

	/// <summary>
	/// Call once after Viewer is assigned. It creates the lists, wires buttons by handler name
	/// through EventDelegate, and subscribes to server replies and red-tip updates.
	/// </summary>
	public void init ()
	{
		pointList   = new List<C_Point>();
		rewardlist  = new List<C_CommonIcon>();

		bossBoxList    = new List<PointBossBox>();

		BgOrginAtlas = Viewer.Bg.atlas;

		Viewer.BackBtn.onClick.Add( new EventDelegate( this, "on_back_click", new EventData( this, null ) ) );
		Viewer.RankBtn.onClick.Add( new EventDelegate( this, "on_RankBtn_click", new EventData( this, null ) ) );
		Viewer.LineupBtn.onClick.Add(new EventDelegate(this,"on_LineupBtn_click", new EventData( this, null )));
		Viewer.BoxRewardClose.onClick.Add( new EventDelegate( this, "on_closeReward_click", new EventData( this, null ) ) );
		Viewer.LevelTurntableBtn.onClick.Add(new EventDelegate(this,"on_LevelTurntableBtn_click", new EventData( this, null )));
		
		Viewer.BoxRewardBtn.onClick.Add( new EventDelegate( this, "on_rewardBtn_click", new EventData( this, null ) ) );
		for (int i=0; i<Viewer.BoxBtns.Length; i++) {
			// The loop index rides in EventData and is unboxed by on_reward_click as the box
			// number, so button order must match box order.
			Viewer.BoxBtns[i].onClick.Add( new EventDelegate( this, "on_reward_click", new EventData( this, null, i ) ) );
		}

		// Each event name matches a public method here, and Destroy removes these same seven
		// registrations.
		EventCenter.instance().asyn_add( this, "Php_17_5" );
		EventCenter.instance().asyn_add( this, "Php_17_2" );
		EventCenter.instance().asyn_add( this, "Php_17_13" );
		EventCenter.instance().asyn_add( this, "Php_17_12" );
		EventCenter.instance().asyn_add( this, "Php_17_16" );
		EventCenter.instance().asyn_add( this, "redTipsInfo" );
		EventCenter.instance().asyn_add( this, "setUserInfo" );

		// A null event makes redTipsInfo use the cached value in _root.RedModeulesInfo instead of
		// reply content.
		redTipsInfo(null);
	}

	public void Destroy ()
	{
		EventCenter.instance().remove( this, "Php_17_5" );
		EventCenter.instance().remove( this, "Php_17_2" );
		EventCenter.instance().remove( this, "Php_17_13" );
		EventCenter.instance().remove( this, "Php_17_12" );  
		EventCenter.instance().remove( this, "Php_17_16" );  
		EventCenter.instance().remove( this, "redTipsInfo" ); 
		EventCenter.instance().remove( this, "setUserInfo" ); 
	}
	
	public int getDifficultyLevel()
	{
		return difficultyLevel;
	}

	public JSONNode getPointData()
	{
		return pointListData[pointIndex];
	}

	public void end_story()
	{
		// Removes the story controller that start_story registered under this key.
		_root.MVCManagerInc.del_control("C_Battle_Story");
		if (story_type=="click_story") {
			// Difficulty 0 here lets battleOnce turn a first visit to a story point 0 into
			// difficulty -1.
			battleOnce(0);
		} else if (story_type=="win_story"){
			SceneConfig.instance().checkShowNewSystem();
			EventCenter.instance().asyn_send(this ,"checkNextNode");
		}
	}
	
	/// <summary>
	/// Expects recordCopyStroyData to have run first. On point 0 a pending win story plays once and
	/// the flags reset. Every other path checks new systems and sends "checkNextNode", and on point
	/// 0 also the box guide unless a new-user fight is running.
	/// </summary>
	public void check_story()
	{
		if (pointIndex == 0) {	// 进入副本的第一个剧情点，要检查是否有剧情
			if (isPlayStory) {
				story_type = "win_story";
				start_story( win_story_ids );
				win_story_ids = string.Empty;
				isPlayStory = false;
			} else {
				SceneConfig.instance().checkShowNewSystem();
				EventCenter.instance().asyn_send(this ,"checkNextNode");
				if (!_root.isNewUserFight) {
					checkBoxGuide();
				}
			}
		} else {
			SceneConfig.instance().checkShowNewSystem();
			EventCenter.instance().asyn_send(this ,"checkNextNode");
		}
	}

	public void recordCopyStroyData ()
	{
		prePointDataList = pointListData;
		// Only the first point can carry a pending win story; it is flagged when win_story_ids is
		// non-empty and passtime is the string "0".
		if (pointIndex == 0) {	// 进入副本的第一个剧情点，要检查是否有剧情
			prePointDataList = pointListData[0];
			win_story_ids = prePointDataList["win_story_ids"];
			string		lasttime = prePointDataList["passtime"];
			if(win_story_ids != string.Empty && lasttime=="0") {
				isPlayStory = true;
			}
		}
	}

	// 开宝箱的新手指引
	private void checkBoxGuide()
	{
		// Runs only when the current point's point_id is 1006 and no box has been claimed.
		// Example: boxstars "10,20,30" and stars 12 give needStars 10, so the CopyBox guide
		// starts.
		if (pointListData!=null && pointListData.Count>0 && pointListData[pointIndex]["point_id"].AsInt==1006) {
			JSONArray rewardtimes = copyInfo["rewardtimes"] as JSONArray;
			int	count = rewardtimes.Count;
			if (count == 0) {	// 说明还没有开过任何一个宝箱
				string boxstars = copyInfo["boxstars"];
				string[] starinfos = boxstars.Split(',');
				int needStars = int.Parse(starinfos[0]);
				int currentStars = copyInfo["stars"].AsInt;
				if (currentStars >= needStars) {
					SceneConfig.instance().checkGuide(SystemType.CopyBox);
				} 
			}
		} 
	}

	// 获得奖励
	public void get_rewardResult()
	{
		// Requests the box at currentBoxIndex for this copy; the answer arrives in Php_17_5.
		JSONNode  pData = new JSONClass();
		pData["code"] = "17-5";
		pData["data"] = new JSONClass();
		pData["data"]["copy_id"] = copyInfo["copy_id"];				// 副本id
		pData["data"]["box"] = currentBoxIndex.ToString();				// 领取第几个宝箱
		_root.NetProxyInc.send_to_socket_php(pData,true);
	}

	/// <summary>
	/// Reply to 17-5. It hides the box popup, shows the reward window, passes the new copy list to
	/// M_Duplicate, then redraws user info and the boxes from the stored copyInfo.
	/// </summary>
	public void  Php_17_5( EventData e )
	{
		Viewer.BoxRewardObj.SetActive(false);
		JSONNode data = ( e.Data as JSONNode )["content"];
		JSONNode rewards = data["rewards"];
		RewardData reward = new RewardData();
		reward.init(_root,rewards);
		// The reward prefab is parented under the viewer and reset to origin and unit scale before
		// its controller is built on it.
		Transform t = Instantiate( Viewer.RewardMC ) as Transform;
		t.parent = Viewer.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		C_RewardWindow controler = new C_RewardWindow();
		_root.MVCManagerInc.add_control( "C_RewardWindow", controler );
		controler.Build(t.gameObject,transform);
		controler.Modeler.setInfo(reward);
		// If no C_Duplicate model exists, a controller is added just long enough for its model to
		// take the data, then deleted.
		if (_root.MVCManagerInc.get_model("C_Duplicate") != null) {
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshCopyData(data["copylist"] as JSONArray);
		} else {
			C_Duplicate c = new C_Duplicate();
			_root.MVCManagerInc.add_control( "C_Duplicate", c );
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshCopyData(data["copylist"] as JSONArray);
			_root.MVCManagerInc.del_control("C_Duplicate");
		}
		setUserInfo();
		setCopyInfo(copyInfo);
		EventCenter.instance().asyn_send(this ,"checkNextNode");
	}

	// 打开宝箱成功
	public void Php_17_16( EventData e )
	{
		// Reply to a boss-box open: it refreshes the purse, marks the box matching the user's
		// Copy_Boss_Box_Id as open, and reports to M_Duplicate whether any box can still be
		// opened.
		JSONNode data = ( e.Data as JSONNode )["content"];
		JSONNode rewards = data["rewards"];
		_root.RefreshPurse(data["purse"],false);

		pointListData[bossBoxIndex]["boxtime"] = "12313";
		string userpointid = _root.UserInfo["Copy_Boss_Box_Id"].Value;
		bool isHasbox = false;
		foreach (PointBossBox bossbox in bossBoxList) {
			if (bossbox.user_point_id == userpointid) {
				bossbox.setBossBoxOpen();
			}
			// Accumulated after setBossBoxOpen, so the box just opened counts with its updated
			// state.
			isHasbox = isHasbox || bossbox.isCanOpenBox;
		}
		if (_root.MVCManagerInc.get_model("C_Duplicate") != null) {
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setNormalCopyData(isHasbox,currentPointIndex);
		} else {
			C_Duplicate c = new C_Duplicate();
			_root.MVCManagerInc.add_control( "C_Duplicate", c );
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setNormalCopyData(isHasbox,currentPointIndex);
			_root.MVCManagerInc.del_control("C_Duplicate");
		}
		

		setUserInfo();
		RewardData reward = new RewardData();
		reward.init(_root,rewards);
		Transform t = Instantiate( Viewer.RewardMC ) as Transform;
		t.parent = Viewer.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		C_RewardWindow controler = new C_RewardWindow();
		_root.MVCManagerInc.add_control( "C_RewardWindow", controler );
		controler.Build(t.gameObject,transform);
		controler.Modeler.setInfo(reward);
	}

	public void setCurrentIndex(int index)
	{
		currentPointIndex = index;
	}

	public void setMultiFight(int remainSeconds, int fights)
	{
		multifightremainseconds = remainSeconds;
		multifights = fights;
	}

	public void setBoxRewarData( JSONNode  boxStarData)
	{
		m_boxStarData = boxStarData;
	}

	public void setBossBoxIndex(int index)
	{
		bossBoxIndex = index;
	}

	/// <summary>
	/// Registers a story-mode C_Battle under "C_Battle_Story", the key end_story later deletes.
	/// </summary>
	private void start_story( string mainid )
	{
		C_Battle	mBattleController = new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle_Story",mBattleController);
		mBattleController.Modeler.IsStory = true;
		mBattleController.Modeler.story_in(mainid.ToString());
	}

	// 检查副本进入剧情
	public void checkCopyStory()
	{
		// Plays the copy's enterstory only if it is non-zero and differs from the user's story_id.
		// Example: enterstory 5 and story_id 3 play story 5, send 11-5, and set story_id to 5
		// locally, so re-entering does not replay it.
		int	currentStoryId = copyInfo["enterstory"].AsInt;
		if (currentStoryId != 0 && _root.UserInfo["story_id"].AsInt != currentStoryId) 
		{
			story_type = "copy_story";
			start_story(currentStoryId.ToString());
			JSONNode  pData = new SimpleJSON.JSONClass();
			pData["code"] = "11-5";
			pData["data"] = new SimpleJSON.JSONClass();
			pData["data"]["story_id"].AsInt = currentStoryId;
			_root.NetProxyInc.send_to_socket_php(pData,true);
			_root.UserInfo["story_id"].AsInt = currentStoryId;
		}
	}

	public void pointClick(int _pointIndex)
	{
		// Stored first because start_story, pointDiffShow and the later battleOnce all read
		// pointIndex.
		pointIndex = _pointIndex;
		hideMouseClick();
		if (pointIndex == 0) 	// 副本的第一个关卡，要判断前置对话
		{
			string click_story_ids = pointListData[pointIndex]["click_story_ids"];
			string		lasttime = pointListData[pointIndex]["lasttime"];
			// The pre-click story plays only while lasttime is the string "0"; otherwise the
			// difficulty panel opens directly.
			if(click_story_ids != string.Empty && lasttime=="0")
			{
				story_type = "click_story";
				start_story(click_story_ids);
			}else
			{
				pointDiffShow();
			}
		} else {	// 副本的其他关卡
			pointDiffShow(); 
		}
		EventCenter.instance().asyn_send(this ,"checkNextNode");
	}

	/// <summary>
	/// Each call builds a new difficulty panel and overwrites pointDiffControl; closePointDiff
	/// destroys whichever one the field holds.
	/// </summary>
	private void pointDiffShow()
	{
		Transform t = Instantiate( Viewer.PointDiffObj ) as Transform;
		t.parent = Viewer.transform;
		t.localPosition = new Vector3(0,0,0);
		t.localScale = new Vector3(1,1,1);
		pointDiffControl = new C_PointDifficult();
		pointDiffControl.Build(t.gameObject,transform);
		pointDiffControl.Modeler.setInfo(pointListData[pointIndex],multifightremainseconds);
	}

	public void closePointDiff()
	{
		if(pointDiffControl != null)
		{
			pointDiffControl.Destroy();
			pointDiffControl = null;
		}
	}

	/// <summary>
	/// Destroys each box and sets the list to null, so callers must assign a new list before
	/// setBossBoxInfo adds to it.
	/// </summary>
	private void cleanBossBoxList()
	{
		if (bossBoxList != null) {
			foreach(PointBossBox bossbox in bossBoxList)
			{
				bossbox.destroy();
			}
			bossBoxList.Clear();
			bossBoxList = null;
		}
	}

	// 开始战斗
	public void battleOnce( int diff )
	{
		// Cleared so that Php_17_2 here skips the reply; single battles go through C_BattleProxy
		// instead of the socket call used by sweeps.
		multipleBattle = false;
		string		lasttime = pointListData[pointIndex]["lasttime"];
		// Example: point 0, diff 0, lasttime "0", storypoints 2 gives difficulty -1, sent as the
		// string "-1"; any other case sends diff unchanged.
		if (pointIndex == 0 && difficultyLevel==0 && lasttime=="0" && pointListData[pointIndex]["storypoints"].AsInt>0)
		{
			difficultyLevel = -1;
		} else {
			difficultyLevel = diff;
		}
		JSONNode  pData = new SimpleJSON.JSONClass();
		pData["code"] = "17-2";
		pData["round"].AsInt = 1; 							// 连续战斗,单次跟扫荡为1
		pData["copy_id"] = copyInfo["copy_id"];
		pData["point_id"] = pointListData[pointIndex]["point_id"];
		pData["difficulty"] = difficultyLevel+string.Empty;
		pData["passtimes"] = pointListData[pointIndex]["passtimes"];
		_root.MVCManagerInc.send("C_BattleProxy","get_data",pData);
		closePointDiff();
		EventCenter.instance().asyn_send(this ,"checkNextNode");
	}

	// 扫荡剩余时间不为空时，弹出提示框
	private void showTips()
	{
		// The text's $X$ becomes (multifights+1)*10; multifights 2 gives "30". Confirming the
		// panel calls clearRemainTime.
		string title = _root.getLanguageByCode(10059);
		string content = _root.getLanguageByCode(10124);
		string minute = ((multifights+1)*10).ToString();
		content = content.Replace("$X$",minute);
		Transform t = Instantiate( Viewer.TipsPanel ) as Transform;
		t.parent = SceneConfig.instance().NGUIRoot;
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;
		TipPanel	panel = t.GetComponent<TipPanel>();
		panel.confirm=clearRemainTime;
		panel.init(title,content);
		panel.setType(-1);
	}

	// 清除扫荡剩余时间
	private void clearRemainTime()
	{
		// Its reply, Php_17_13, refreshes purse and user info and stores the new cooldown and
		// sweep count.
		JSONNode  pData = new SimpleJSON.JSONClass();
		pData["code"] = "17-13";
		pData["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(pData,true);
	}

	public void  Php_17_13( EventData e )
	{
		JSONNode  data = e.Data as JSONNode;
		JSONNode  content = data["content"];
		_root.RefreshPurse(content["purse"],false);
		setUserInfo();
		multifightremainseconds =  content["multifightremainseconds"].AsInt;
		multifights =  content["multifights"].AsInt;
	}

	// 重置战斗次数
	public void resetFightCount( string difficulty )
	{
		// Resets today's attempts on the current point for the given difficulty; Php_17_12 handles
		// the reply.
		JSONNode  pData = new SimpleJSON.JSONClass();
		pData["code"] = "17-12";
		pData["data"] = new SimpleJSON.JSONClass();
		pData["data"]["point_id"] = pointListData[pointIndex]["point_id"];
		pData["data"]["difficulty"] = difficulty;
		_root.NetProxyInc.send_to_socket_php(pData,true);
	}

	// 重置关卡挑战次数
	public void Php_17_12( EventData e )
	{
		JSONNode  data = e.Data as JSONNode;
		JSONNode  content = data["content"];
		_root.RefreshPurse(content["purse"],false);
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray, false);
		// Only the first pointlist entry is used; when it is not an object, the merge is skipped
		// but the open panel is still refreshed.
		JSONClass pointInfo = content["pointlist"][0] as JSONClass;
		if(pointInfo != null)
		{
			StringUtil.updateJsonNode(pointInfo,pointListData[pointIndex]);
		}
		if(pointDiffControl != null)
		{
			pointDiffControl.Modeler.refresh_reset(pointListData[pointIndex]);
		}
	}

	// 扫荡
	public void battleMultiple( int diff )
	{
		// Stops without sending when checkBagFull(true) returns zero or more.
		if (_root.BagDataInc.checkBagFull(true) >= 0) {
			return;
		}
		if ( multifightremainseconds >0) {
			showTips();
		} else {
			multipleBattle  = true;
			JSONNode   pointInfo = pointListData[pointIndex];
			int maxfight = pointInfo["maxfight"].AsInt;
			int todaynums = pointInfo["todaynums"].AsInt;
			// Sweep count is the remaining attempts capped at 10: maxfight 10 and todaynums 7 send
			// "3", while maxfight 30 and todaynums 5 send "10".
			int remainNums = maxfight - todaynums;
			JSONNode  pData = new SimpleJSON.JSONClass();
			pData["code"] = "17-2";
			pData["data"] = new SimpleJSON.JSONClass();
			pData["data"]["copy_id"] = copyInfo["copy_id"];
			pData["data"]["point_id"] = pointInfo["point_id"];
			pData["data"]["difficulty"] = diff.ToString();
			pData["data"]["count"] = Mathf.Min(remainNums,10).ToString();
			_root.NetProxyInc.send_to_socket_php(pData,true);
		}
	}

	/// <summary>
	/// Handles only sweep replies. It closes the difficulty panel, opens the settlement with
	/// per-round rewards, refreshes purse, points and user info, and opens C_RebelBoss_Found when
	/// invadedata is present.
	/// </summary>
	public void  Php_17_2( EventData e )
	{
		if( multipleBattle )
		{
			closePointDiff();
			JSONNode data = ( e.Data as JSONNode )["content"];
			// The stored sweep cooldown is updated from this reply.
			multifightremainseconds =  data["multifightremainseconds"].AsInt;
			JSONArray multirewarddata = data["multirewarddata"] as JSONArray;
			C_FightSettlement   mC_FightSettlement = new C_FightSettlement();
			_root.MVCManagerInc.add_control( "C_FightSettlement", mC_FightSettlement );
			mC_FightSettlement.Modeler.setInfo(multirewarddata,pointListData[pointIndex]["name"]);

			mC_FightSettlement.Modeler.onConfirmClick = multipleBattlePanelConfirm;

			JSONNode rewards = data["rewards"];
			RewardData rewardsData = new RewardData();
			rewardsData.init(_root,rewards);
			// Saved for multipleBattlePanelConfirm, which runs later from the settlement panel.
			multiplePurse = data["purse"];
			_root.RefreshPurse(multiplePurse,true);
			refreshPointInfo(data["pointlist"] as JSONArray);
			setUserInfo();

			// Compares against the literal text "null", so an absent invadedata must still yield
			// that string for the window to be skipped.
			if (data["invadedata"].Value != "null") {
				C_RebelBoss_Found	mC_RebelBoss_Found = new C_RebelBoss_Found();
				_root.MVCManagerInc.add_control( "C_RebelBoss_Found", mC_RebelBoss_Found );
				mC_RebelBoss_Found.Modeler.setInfo(data["invadedata"]);
			}
		}
	}

	private void multipleBattlePanelConfirm()
	{
		_root.ShowLevelUpPanel(multiplePurse, 0, false);
	}

	// 更新关卡信息,也用这个方法更新进度
	public void refreshPointInfo(JSONArray mPoints)
	{
		int mCount = mPoints.Count;
		int pointsCount = pointListData.Count;
		for (int i=0; i<mCount; i++) {
			string actionType = mPoints[i]["action"];
			if (actionType == "update") {
				for (int k=0; k<pointsCount; k++) {
					if (mPoints[i]["point_id"].AsInt == pointListData[k]["point_id"].AsInt)
					{
						JSONClass	keysClass = mPoints[i] as JSONClass;
						foreach (KeyValuePair<string,JSONNode> kvp in keysClass) {
							string   keyValue = kvp.Key;
							pointListData[k][keyValue] = mPoints[i][keyValue];
						}
						C_Point	tempControler = pointList[k];
						tempControler.Modeler.setInfo(pointListData[k],k);
						break;
					}
				}
			}
			else if (actionType == "insert") {
				// An insert for another copy shows a tip with that copy's name, binds the
				// next-chapter button to this point, and returns at once, skipping later entries
				// and the reindex and layout steps below.
				if(mPoints[i]["copy_id"].AsInt != copyInfo["copy_id"].AsInt)
				{
					string getCopySql = "SELECT name FROM sg_copy WHERE id = " + mPoints[i]["copy_id"].AsInt;
					SQLiteQuery	copyName = new SQLiteQuery( _root.ConnDBInc.DB, getCopySql );
					if(copyName.Step()){
						string tipsStr = _root.getLanguageByCode(10125) + copyName.GetString("name");
						SceneConfig.instance().show_systemTips(tipsStr);
					}
					copyName.Release();
					// Each such insert replaces the earlier delegate on the button.
					Viewer.NextChapterBtn.onClick.Clear ();
					Viewer.NextChapterBtn.onClick.Add (new EventDelegate (this, "on_NextChapterBtn_click", new EventData( this, null, mPoints[i] )));
					Viewer.NextChapterBtn.gameObject.SetActive(true);
					return;
				}
				// The inserted point becomes index 0, which check_story, pointClick and
				// setPointPos treat as the first point.
				pointListData.Insert(0,mPoints[i]);
				string sql = "SELECT * FROM sg_point WHERE id = " + mPoints[i]["point_id"].AsInt;
				SQLiteQuery	qr = new SQLiteQuery( _root.ConnDBInc.DB, sql );

				if(qr.Step()) // 找到记录
				{
					int mi = 0;
					setPointData(mi,qr);
					// addPoint(0) inserts the controller at pointList index 0, shifting it in step
					// with pointListData.
					addPoint(mi);
				}
				qr.Release();
			}
		}
		pointsCount = pointListData.Count;
		cleanBossBoxList();
		bossBoxList    = new List<PointBossBox>();
		// Insertions shifted positions, so indexes are rewritten and boss boxes rebuilt for every
		// point.
		for (int j = 0; j < pointsCount; j++) {
			C_Point tempPoint = pointList[j];
			tempPoint.Modeler.setIndex(j);
			setBossBoxInfo(j);
		}

	
		if (difficultyLevel <= 0) {
			setPointPos();
		}

		setUserInfo();
	}

	/// <summary>
	/// Copies the sg_point columns onto entry i, storing integer columns as strings, as the server
	/// JSON holds them.
	/// </summary>
	private void setPointData(int i,SQLiteQuery _Qr)
	{
		pointListData[i]["name"] 						= _Qr.GetString("name");
		pointListData[i]["headicon"]					= _Qr.GetString("headicon");
		pointListData[i]["maxfight"]					= _Qr.GetString("maxfight");  					// 每天可挑战次数
		pointListData[i]["dropinfo"]					= _Qr.GetString("dropinfo");    				// 掉落id
		pointListData[i]["physical0"]					= _Qr.GetInteger("physical0").ToString();    	// 易战斗力
		pointListData[i]["copper0"]						= _Qr.GetInteger("copper0").ToString();      	// 易经验
		pointListData[i]["soul0"]						= _Qr.GetInteger("soul0").ToString();        	// 易武魂
		pointListData[i]["copper1"]						= _Qr.GetInteger("copper1").ToString();      	// 普通经验
		pointListData[i]["soul1"]						= _Qr.GetInteger("soul1").ToString();        	// 普通武魂
		pointListData[i]["copper2"]						= _Qr.GetInteger("copper2").ToString();      	// 困难经验
		pointListData[i]["soul2"]						= _Qr.GetInteger("soul2").ToString();        	// 困难武魂

		pointListData[i]["offset"]						= _Qr.GetString("offset");    					// 位置偏移
		
		pointListData[i]["winstar0"]					= _Qr.GetInteger("winstar0").ToString();				// 简单的胜利条件
		pointListData[i]["winstar1"]					= _Qr.GetInteger("winstar1").ToString();				// 普通的胜利条件
		pointListData[i]["winstar2"]					= _Qr.GetInteger("winstar2").ToString();				// 困难的胜利条件

		pointListData[i]["click_story_ids"]             = _Qr.GetString("click_story_ids");        // 点击前置剧情
		pointListData[i]["win_story_ids"]               = _Qr.GetString("win_story_ids");			// 胜利后剧情
		
		pointListData[i]["storypoints"]					= _Qr.GetString("storypoints");			// 故事节点
		pointListData[i]["bossbox"]					= _Qr.GetString("bossbox");			// 翻牌奖励箱子
	}

	// 设置副本里的点
	public void setPointInfo(JSONArray _points)
	{
		// Replaces pointListData wholesale. It queries sg_point for all ids ordered by weigh
		// descending and writes row n onto entry n by position, so the incoming order must match
		// that order. Then it spawns points and boss boxes and sets the layout.
		Viewer.NextChapterBtn.gameObject.SetActive(false);
		pointListData = _points;

		int	count = pointListData.Count;
		string[] strs = new string[count];
		for (int k=0; k<count; k++) {
			strs[k] = pointListData[k]["point_id"].AsInt.ToString();
		}
		// Example: ids 1001 and 1002 give "1001,1002" for the IN clause; AsInt ensures only
		// integers reach the query text.
		string pointIdstring = string.Join(",", strs);

		string sql = "SELECT * FROM sg_point WHERE id IN(" + pointIdstring + ") ORDER BY weigh desc";
		SQLiteQuery	qr = new SQLiteQuery( _root.ConnDBInc.DB, sql );
		int i = 0;
		while(qr.Step()) // 找到记录
		{
			setPointData(i,qr);
			i++;
		}
		qr.Release();


		count = pointListData.Count;
		for (i = 0; i < count; i++) {
			addPoint(i);
			setBossBoxInfo(i);
		}

		setPointPos();
	}

	/// <summary>
	/// Scrolls the point layer to the first point's y offset, clamped to half the extra background
	/// height. Example: Bg height 1280 and activeHeight 640 give bgHalfH 320, so offset "0,500"
	/// clamps to 320 and PointParent moves to y -320.
	/// </summary>
	private void setPointPos()
	{
		// 设置关卡偏移量
		string[] temp;
		string offset = pointListData[0]["offset"];
		temp = offset.Split(',');
		int pointY = int.Parse(temp[1]);
		// 获取背景高度
		int bgHalfH = Mathf.CeilToInt((Viewer.Bg.height - _root.NGUIRoot.GetComponent<UIRoot>().activeHeight)*0.5f);
		// 处理偏移坐标过大的问题
		if (Mathf.Abs(pointY) > bgHalfH) {
			if (pointY > 0) {
				pointY = bgHalfH;
			} else {
				pointY = -bgHalfH;
			}
		}
		Viewer.PointParent.localPosition = new Vector3(0,-pointY,0);
	}

	/// <summary>
	/// Parses offset "x,y" as integers, names the object by index, and inserts its controller at
	/// the same index in pointList.
	/// </summary>
	private void addPoint( int i )
	{
		Transform t;
		C_Point mC_Point;
		string[] temp;

		string offset = pointListData[i]["offset"];
		temp = offset.Split(',');
		
		t = Instantiate( Viewer.PointObj ) as Transform;
		t.name = i.ToString ();
		t.parent = Viewer.PointParent;
		t.localPosition = new Vector3(int.Parse(temp[0]),int.Parse(temp[1]),0);
			t.localScale = new Vector3(1,1,1);
		mC_Point= new C_Point();
		mC_Point.Build(t.gameObject,transform);
		mC_Point.Modeler.setInfo(pointListData[i],i);
		pointList.Insert(i,mC_Point);
	}

	private void setBossBoxInfo(int index)
	{
		// Only points with a non-empty bossbox get a box, placed 110 units left of the point's
		// offset.
		if (pointListData[index]["bossbox"].Value != string.Empty) {
			string[] temp;
			string offset = pointListData[index]["offset"];
			temp = offset.Split(',');
			Transform t = Instantiate( Viewer.BossBox ) as Transform;
			t.parent = Viewer.PointParent;
			t.localScale = Vector3.one;
			t.localPosition = new Vector3(int.Parse(temp[0])-110, int.Parse(temp[1]),0);
			PointBossBox bossBox = t.GetComponent<PointBossBox>();
			bossBox.setBoxInfo(pointListData[index],index);
			bossBoxList.Add(bossBox);
		}
	}

	// 设置左上角角色信息
	public void setUserInfo()
	{
		// Max physical is element 2 of physicaldata. The exp bar uses float division, so exp 50 of
		// maxexp 200 gives 0.25, and a maxexp of 0 gives a non-finite value rather than an
		// exception.
		JSONNode userInfo = _root.UserInfo;
		int physical = userInfo["physical"].AsInt;
		float maxphysical = userInfo["physicaldata"][2].AsFloat;
		Viewer.Physical.text = physical + "/" + maxphysical;
		Viewer.Level.text = userInfo["level"];
		Viewer.Copper.text = StringUtil.copperTranslate(userInfo["copper"].Value);
		float MaxExp = userInfo["maxexp"].AsFloat;
		int Exp = userInfo["exp"].AsInt;
		Viewer.Exp.text = Exp+"/"+MaxExp;
		Viewer.ExpProgress.value = Exp/MaxExp;
	}

	public void refreshPhysicalValue()
	{
		JSONNode userInfo = _root.UserInfo;
		int physical = userInfo["physical"].AsInt;
		float maxphysical = userInfo["physicaldata"][2].AsFloat;
		Viewer.Physical.text = physical + "/" + maxphysical;
	}

	// 点击特效
	public void setMouseClick(int pointId)
	{
		// Moves the marker to the first point with this id; if none matches, it is shown where it
		// last was.
		foreach (JSONNode point in pointListData) {
			if (point["point_id"].AsInt == pointId) {
				string[] temp = point["offset"].Value.Split(',');
				Viewer.MouseTrsf.localPosition = new Vector3(float.Parse(temp[0]),float.Parse(temp[1]),0);
				break;
			}
		}
		Viewer.MouseTrsf.gameObject.SetActive(true);
	}

	public void hideMouseClick()
	{
		Viewer.MouseTrsf.gameObject.SetActive(false);
	}
	
	// 设置宝箱信息信息
	public void setCopyInfo(JSONNode _info)
	{
		copyInfo = _info;
		string boxstars = copyInfo["boxstars"];
		string[] starNums = boxstars.Split(',');
		JSONArray rewardtimes = copyInfo["rewardtimes"] as JSONArray;
		int count = 0;
		if (rewardtimes!=null) {
			count = rewardtimes.Count;
		}
		int myStar = copyInfo["stars"].AsInt;
		Viewer.CopyName.text = copyInfo["name"];
		Viewer.CurrentStars.text = copyInfo["stars"];
		Viewer.MaxStars.text = "/"+copyInfo["maxStars"];
		int needStars;
		int num;
		string	status;
		for (int i=0; i<starNums.Length; i++) {
			needStars = int.Parse( starNums[i] );
			Viewer.BoxStars[i].text = starNums[i];
			Viewer.BoxObjs[i].SetActive(true);

			if (count == 0) 
			{
				if (count > i) {
					num = 2;
					Viewer.BoxCompleteEffects[i].SetActive(false);
				} else {
					if (myStar >= needStars) {
						num = 1;
						Viewer.BoxCompleteEffects[i].SetActive(true);
					} else {
						num = 0;
						Viewer.BoxCompleteEffects[i].SetActive(false);
					}
				}
			} 
			else 
			{
				status = rewardtimes[i];
				if (status == "0") {
					if (myStar >= needStars) {
						num = 1;
						Viewer.BoxCompleteEffects[i].SetActive(true);
					} else {
						num = 0;
						Viewer.BoxCompleteEffects[i].SetActive(false);
					}
				} else {
					Viewer.BoxCompleteEffects[i].SetActive(false);
					num = 2;
				}
			}

			Viewer.BoxBgs[i].spriteName = starSpriteNames [i, num];
			Viewer.BoxBgButtons[i].normalSprite = starSpriteNames [i, num];
			Viewer.BoxBgs[i].MakePixelPerfect();
		}
		// Boxes beyond the thresholds listed are hidden; more than three thresholds would overrun
		// the three-row sprite table.
		for (int i=starNums.Length; i<3; i++) {
			Viewer.BoxObjs[i].SetActive(false);
		}
		setUserInfo();

		// copybg is "prefix_sprite": prefix "p2" selects Viewer.BgAtlas, any other prefix the
		// original atlas, and the part after the first underscore is the sprite name.
		string[] temp = copyInfo["copybg"].Value.Split('_');
		if (temp[0]=="p2") {
			Viewer.Bg.atlas = Viewer.BgAtlas;
		} else {
			Viewer.Bg.atlas = BgOrginAtlas;
		}
		Viewer.Bg.spriteName = temp[1];
	}



	public void on_rewardBtn_click( EventData e )
	{
		get_rewardResult();
	}

	/// <summary>
	/// Destroys the previous icons and detaches the grid's children so Reposition lays out only the
	/// new ones.
	/// </summary>
	private void clearRewardlist()
	{
		int count = rewardlist.Count;
		for (int i = 0; i < count; i++) {
			rewardlist[i].Destroy();
		}
		rewardlist.Clear();
		Viewer.RewardGrid.transform.DetachChildren();
	}

	/// <summary>
	/// Opens the reward popup for the clicked box: icons come from m_boxStarData, e.g. index 1
	/// reads "box2". The claim button follows setCopyInfo's rules, hidden when claimed, greyed with
	/// its collider off when stars are short, and active otherwise.
	/// </summary>
	public void on_reward_click( EventData e )
	{	
		clearRewardlist();
		currentBoxIndex = (int)e.Data;
		string boxstars = copyInfo["boxstars"];
		string[] starNums = boxstars.Split(',');
		int myStar = copyInfo["stars"].AsInt;
		JSONArray rewardtimes = copyInfo["rewardtimes"] as JSONArray;
		int count = 0;
		if(rewardtimes != null && rewardtimes!=string.Empty)
		{
			count = rewardtimes.Count;
		}
		int needStars = int.Parse( starNums[currentBoxIndex] );

		string	sBox = "box" + (currentBoxIndex+1);
		string rewardInfo	= m_boxStarData[sBox];
		string[] temp = rewardInfo.Split(',');
		Transform t;
		Transform parent = Viewer.RewardGrid.transform;
		for (int i = 0; i < temp.Length; i++) {
			t = Instantiate (Viewer.RewardItem) as Transform;
			t.parent = parent;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			C_CommonIcon mC_CommonIcon = new C_CommonIcon ();
			mC_CommonIcon.Build (t.gameObject, transform);
			mC_CommonIcon.Modeler.setRewardInfo (temp [i]);
			rewardlist.Add (mC_CommonIcon);
		}

		if (count == 0) {
			if (count > currentBoxIndex) {
				Viewer.BoxRewardBtn.gameObject.SetActive(false);
			} else {
				if (myStar < needStars) {
					Viewer.Gray.ChangeGrey();
					(Viewer.BoxRewardBtn.transform.GetComponent ("BoxCollider") as BoxCollider).enabled = false;
					Viewer.BoxRewardBtn.gameObject.SetActive(true);
				} else {
					Viewer.Gray.ResetColor();
					(Viewer.BoxRewardBtn.transform.GetComponent ("BoxCollider") as BoxCollider).enabled = true;
					Viewer.BoxRewardBtn.gameObject.SetActive(true);
				}
			}
		} else {
			string isRecived = rewardtimes[currentBoxIndex];
			if (isRecived == "0") {
				if (myStar < needStars) {
					Viewer.Gray.ChangeGrey();
					(Viewer.BoxRewardBtn.transform.GetComponent ("BoxCollider") as BoxCollider).enabled = false;
					Viewer.BoxRewardBtn.gameObject.SetActive(true);
				} else {
					Viewer.Gray.ResetColor();
					(Viewer.BoxRewardBtn.transform.GetComponent ("BoxCollider") as BoxCollider).enabled = true;
					Viewer.BoxRewardBtn.gameObject.SetActive(true);
				}
			} else {
				Viewer.BoxRewardBtn.gameObject.SetActive(false);
			}
		}
		Viewer.RewardGrid.Reposition ();
		Viewer.BoxNeedStars.text = starNums[currentBoxIndex];
		Viewer.BoxRewardObj.SetActive( true );
		EventCenter.instance().asyn_send(this ,"checkNextNode");
	}

	// 红提示
	public void redTipsInfo(EventData e)
	{
		int num;
		if(e!=null)
		{
			JSONNode content = (e.Data as JSONNode)["content"];
			int levelwheelreward = content["update"]["levelwheelreward"].AsInt;
			_root.RedModeulesInfo["levelwheelreward"].AsInt = levelwheelreward;
			num = levelwheelreward;
		}
		else 
		{
			num = _root.RedModeulesInfo["levelwheelreward"].AsInt;
		}
		
		if (num < 0) {
			Viewer.LevelTurntableBtn.gameObject.SetActive(false);
		} else if (num == 0) {
			Viewer.LevelTurntableObj.SetActive(false);
			Viewer.LevelTurntableEffect.enabled = false;
		} else {
			Viewer.LevelTurntableObj.SetActive(true);
			Viewer.LevelTurntableEffect.enabled = true;
		}
	}

	public void setIsShowPeopleInfo( bool isShow )
	{
		isNeedShowPeopleInfo = isShow;
	}
	
	/// <summary>
	/// Bound by refreshPointInfo with the new copy's first point as EventData. It destroys all
	/// point controllers, rebuilds the screen from that single point, and loads copy info from the
	/// C_Duplicate model, which must be registered.
	/// </summary>
	public void on_NextChapterBtn_click( EventData e )
	{
		int count = pointList.Count;
		for(int i = 0; i < count; i ++)
		{
			C_Point tempPoint = pointList[i];
			tempPoint.Destroy();
		}
		pointList.Clear();
		pointListData = new JSONArray();
		
		pointListData.Add(e.Data as JSONNode);
		cleanBossBoxList();
		bossBoxList    = new List<PointBossBox>();
		setPointInfo(pointListData);

		M_Duplicate mdup = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
		JSONNode nDupInfo = mdup.getNormalCopyData(1);
		setCopyInfo(nDupInfo);
		checkCopyStory();
	}

	public void on_LevelTurntableBtn_click(EventData e)
	{
		C_LevelTurntable tempctrl = new C_LevelTurntable();
		_root.MVCManagerInc.add_control("C_LevelTurntable",tempctrl);
	}

	public void on_LineupBtn_click(EventData e)
	{
		C_LineUp tempctrl = new C_LineUp();
		_root.MVCManagerInc.add_control("C_LineUp",tempctrl);
		tempctrl.Modeler.setCopyBg();
	}

	public void on_RankBtn_click (EventData e)
	{
		C_RankingWindow	tempCtrl = new C_RankingWindow ();
		_root.MVCManagerInc.add_control("C_RankingWindow",tempCtrl);
		tempCtrl.Modeler.setView(true);
		tempCtrl.Modeler.setRankingType(4);
	}

	/// <summary>
	/// Both branches reopen the Duplicate screen from MVCConfig; only the second also removes
	/// C_PeopleInfo.
	/// </summary>
	public void on_back_click (EventData e)
	{
		if(isNeedShowPeopleInfo)
		{
			_root.MVCManagerInc.add_control_json( _root.MVCConfig[ "Duplicate" ] );
		}
		else
		{
			_root.MVCManagerInc.add_control_json( _root.MVCConfig[ "Duplicate" ] );
			_root.MVCManagerInc.del_control("C_PeopleInfo");
		}

		EventCenter.instance().asyn_send(this ,"checkNextNode");
	}

	public void on_closeReward_click( EventData e )
	{
		Viewer.BoxRewardObj.SetActive(false);
	}
}
