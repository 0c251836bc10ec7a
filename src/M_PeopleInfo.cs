/*
 * Keeps the player info bar current. init binds the buttons, subscribes to server replies and
 * seeds the display and the per-second timers from shared root state. Later replies (Php_11_1,
 * Php_11_4, Php_37_2, Socket_11_1) refresh that root state and run the same setup methods again,
 * so every InvokeRepeating is guarded by IsInvoking to avoid stacked timers. timeCount and the
 * army-fight countdown decrement stored counters. The online-reward and login-days countdowns
 * instead recompute the time left from RealTime against a captured start. ArmyFightTime and
 * LoginDaysTime receive each tick's values.
 */
using SimpleJSON;
using UnityEngine;
    
public class M_PeopleInfo : ModelBase
{
    public delegate void OnArmyFightCountDown(string _state,int _time);
    public delegate void OnLoginDaysCountDown(int _time);

	public V_PeopleInfo Viewer;
	public C_PeopleInfo Controler;
               
    /// <summary>
    /// Seconds taken from physicaldata[0] (next point) and [1] (full), plus the same pair from
    /// endurancedata; timeCount decrements them and requests fresh data when one reaches zero.
    /// </summary>
    public int physicalNextTime =0;  
    public int physicalFullTime=0;
    public int enduranceNextTime=0;
    public int enduranceFullTime=0;
    
    /// <summary>
    /// Online-reward seconds left as of onlineRealtime; the time left is this minus the whole
    /// seconds elapsed, e.g. 300 with 12.7 s elapsed gives 288.
    /// </summary>
    private int onlineTimeCount;
	private float onlineRealtime;
    
    /// <summary>
    /// Seconds left in the army-fight phase named by armyFightState.
    /// </summary>
    private int armyFightCountTime;
    private string armyFightState;
    public OnArmyFightCountDown ArmyFightTime;

    private int loginDaysCountTime;
    private float loginDaysRealTime;
    public OnLoginDaysCountDown LoginDaysTime;

    private string team_copy_team_id;
    private bool guildCopyAcceptHere;

    public M_PeopleInfo()
    {
    }
    
    public void init()
    {
        Viewer.BgClick.onClick.Add(new EventDelegate(this, "on_BgClick", new EventData(this,null))); 
        Viewer.OnlineRewardBtn.onClick.Add (new EventDelegate (this,"on_OnlineRewardBtn_click",new EventData (this,null)));
		Viewer.GuildCopyInvacationBtn.onClick.Add (new EventDelegate (this, "on_GuildCopyInvacation_click", new EventData (this,null)));
		Viewer.RechargeBtn.onClick.Add (new EventDelegate (this, "on_RechargeBtn_click", new EventData (this, null)));
		Viewer.VIPBtn.onClick.Add (new EventDelegate (this, "On_VIPBtn_Click", new EventData (this, null)));
			
		EventCenter.instance().asyn_add(this,"Php_11_1");
		EventCenter.instance().asyn_add(this,"Php_37_2");
		EventCenter.instance().asyn_add(this,"Php_11_4");

		EventCenter.instance().asyn_add(this,"RefreshUserInfo");

		EventCenter.instance().asyn_add (this, "Socket_10_2");
		EventCenter.instance().asyn_add (this, "Socket_11_1");

        // These calls read root UserInfo, OnlineGiftInfo, TeamFightInfo and LoginDaysInfo, so that
        // state has to be filled before init; setInfo also starts the 60-second user-info poll.
        setInfo(_root.UserInfo);
        setOnlineInfo();
        initArmyFightInfo();
        initLoginDaysInfo();
    }
    
    public void on_BgClick(EventData e)
    {
        C_UserInfo _c_UserInfo=new C_UserInfo();
        _root.MVCManagerInc.add_control("C_UserInfo",_c_UserInfo);      
    }

    /// <summary>
    /// Needs team-fight info and the "teamfight" module flag; status "prepare" counts down to the
    /// start (startremainseconds), any other status to the end.
    /// </summary>
    private void initArmyFightInfo()
    {
        JSONNode _node=_root.TeamFightInfo;
        if(_node!=null && !_root.json_is_null(_node) && _root.Modules["teamfight"].AsBool)
        {
			armyFightState = _node ["status"].Value;
			if (armyFightState == "prepare") {
				armyFightCountTime = _node ["startremainseconds"].AsInt;
			} else {
				armyFightCountTime = _node ["endremainseconds"].AsInt;
			}

		    // The counter is overwritten either way, but the IsInvoking check keeps a repeat call,
		    // e.g. from Php_11_4, from starting a second timer; 0 or less starts nothing.
		    if(armyFightCountTime>0 && !IsInvoking("count_down_army_time"))
			    InvokeRepeating ("count_down_army_time", 0, 1f);
        }
    }

	/// <summary>
	/// Reports before decrementing, so a start of 3 gives listeners 3, 2, 1, 0 over four ticks; at
	/// 0 it requests 11-4 and stops, and the Php_11_4 reply runs initArmyFightInfo again for the
	/// next phase.
	/// </summary>
	public void count_down_army_time()
	{
        if(ArmyFightTime!=null)
		    ArmyFightTime (armyFightState,armyFightCountTime);
		if (armyFightCountTime == 0) {
			send_php_11_4 ();
			CancelInvoke ("count_down_army_time");
		} else {
			armyFightCountTime--;
		}
	}

    /// <summary>
    /// Needs login-days info and the "opengift" module flag; positive purplecard remainseconds
    /// starts the countdown, otherwise status "finished" broadcasts setLoginDaysInfo with no data.
    /// </summary>
    private void initLoginDaysInfo()
    {
        JSONNode _node=_root.LoginDaysInfo;
        if(_node!=null && !_root.json_is_null(_node) && _root.Modules["opengift"].AsBool)
        {                
            loginDaysCountTime = _node["purplecard"]["remainseconds"].AsInt;
            if(loginDaysCountTime>0)
            {
                loginDaysRealTime = RealTime.time;
                if(!IsInvoking("count_down_loginday_time"))
                    InvokeRepeating ("count_down_loginday_time", 0, 1f);
            }
            else if(_node["purplecard"]["status"].Value=="finished")
            {
                EventCenter.instance().asyn_send(this,"setLoginDaysInfo",null);
            }									
        }
    }

    private void count_down_loginday_time()
    {
        // E.g. 100 captured with 35.6 s elapsed gives 65; listeners get each value down to 0, and
        // the timer stops at the first negative result.
        int count = loginDaysCountTime - (int)(RealTime.time - loginDaysRealTime);
        if(count>=0)
        {
            if(LoginDaysTime!=null)
                LoginDaysTime(count);
        }
		else
		{
			CancelInvoke ("count_down_loginday_time");
		}
    }
    
    /// <summary>
    /// Passes the time left plus one, clamped so an expired timer still passes 1; e.g. 300 captured
    /// and 120.4 s elapsed passes 181.
    /// </summary>
    public void on_OnlineRewardBtn_click(EventData e)
    {
        C_OnlineReward _c_OnlineReward = new C_OnlineReward();
        _root.MVCManagerInc.add_control("C_OnlineReward", _c_OnlineReward);
        int leftCount =onlineTimeCount - (int)(RealTime.time - onlineRealtime);
        leftCount=leftCount>0?leftCount:0;
        _c_OnlineReward.Modeler.passRewardInfo(_root.OnlineGiftInfo,leftCount+1);
		Viewer.OnlinerewardRed.SetActive (false);
    }

	/// <summary>
	/// The tip panel is created under the NGUI root at unit scale and the origin; confirming it
	/// sends the join request through on_Confirm_Click.
	/// </summary>
	public void on_GuildCopyInvacation_click(EventData e)
	{
        Viewer.GuildCopyInvacationBtn.gameObject.SetActive (false);
		Transform tipsobj = (Transform)Instantiate (Viewer.TipsPanel);
		tipsobj.parent = SceneConfig.instance().NGUIRoot;
		tipsobj.localScale = new Vector3 (1, 1, 1);
		tipsobj.localPosition = new Vector3 (0, 0, 0);
		TipPanel tip = tipsobj.GetComponent<TipPanel> ();
		tip.setType (1);
		tip.confirm = on_Confirm_Click;
		tip.init ("提示","有人邀请你参加联盟-镜像副本啦？点击加入吧");
	}
		
	private void on_Confirm_Click()
	{
		on_join_guildCopy ();
	}


    public void get_user_info()
    {
        JSONNode _node = new JSONClass();
        _node["code"]="11-1";
        _node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_node,false);
    }

    public void Php_11_1(EventData e)
    {
        JSONNode _node=(e.Data as JSONNode)["content"];
        _root.FreeVIP=_node["freevip"];
        _root.Modules = _node["modules"];
        setInfo(_node["userinfo"]);
    }

    /// <summary>
    /// Each tick lowers the full counter first; while it stays positive, the next counter also
    /// drops and a request goes out when it hits 0. Example: full 2, next 1 sends on both ticks.
    /// Below 0 the counters keep falling without requests until setInfo overwrites them.
    /// </summary>
    void timeCount()
    {
        physicalFullTime--;
        if (physicalFullTime > 0)
        {
            physicalNextTime--;
            if (physicalNextTime == 0)
            {
                get_user_info();
            }
            
        }
        else if (physicalFullTime == 0)
        {
            get_user_info();
        }

        enduranceFullTime--;
        if (enduranceFullTime > 0)
        {
            enduranceNextTime--;
            if (enduranceNextTime == 0)
            {
                get_user_info();
            }

        }
        else if (enduranceFullTime == 0)
        {
            get_user_info();
        }
    }

    /// <summary>
    /// timeCount runs while any of the four counters is positive and stops when all are zero or
    /// less; the 60-second get_user_info poll starts on the first call and is not cancelled here.
    /// </summary>
    public void setInfo(JSONNode userinfo)
    {
        physicalNextTime = userinfo["physicaldata"][0].AsInt;
        physicalFullTime = userinfo["physicaldata"][1].AsInt;
        enduranceNextTime = userinfo["endurancedata"][0].AsInt;
        enduranceFullTime = userinfo["endurancedata"][1].AsInt;
        if (physicalNextTime > 0 || physicalFullTime > 0 || enduranceNextTime > 0 || enduranceFullTime > 0)
        {
            if (!IsInvoking("timeCount"))
            {
                InvokeRepeating("timeCount", 0, 1f);
            }
        }
        else
        {
            if (IsInvoking("timeCount"))
            {
                CancelInvoke("timeCount");
            }
        }
        if (!IsInvoking ("get_user_info")) {
			InvokeRepeating ("get_user_info", 60f, 60f);
		}
        setUIInfo(userinfo);
    }
    
    public void setOnlineBtnShowHide(bool _active)
    {
        if(_root.OnlineGiftInfo!=null)
        {
            Viewer.OnlineRewardBtn.gameObject.SetActive(_active);
        }
    }

    /// <summary>
    /// The red dot follows the onlinereward count; without gift info the button is hidden and
    /// nothing else runs, otherwise the label is drawn at once and RemainTimeCount ticks while a
    /// second or more is left.
    /// </summary>
    private void setOnlineInfo()
    {
        JSONNode _node = _root.RedModeulesInfo;
		if (_node ["onlinereward"] != null) {
			bool issame = _node ["onlinereward"].AsInt > 0;
		
			Viewer.OnlinerewardRed.SetActive (issame);
		}

		if (_root.OnlineGiftInfo == null)
		{
			Viewer.OnlineRewardBtn.gameObject.SetActive(false);
			return;
		}

		int timeCount = _root.OnlineGiftInfo ["remainseconds"].AsInt;
		onlineTimeCount = timeCount;
		onlineRealtime = RealTime.time;
		dealWithTime ();
        if (onlineTimeCount >=1 && !IsInvoking("RemainTimeCount"))
            InvokeRepeating ("RemainTimeCount", 0, 1f);
	}

    /// <summary>
    /// Max values come from index [2]; the experience needed is read for the next level, except at
    /// 200 and above, e.g. level 37 reads lv38 and level 200 reads lv200.
    /// </summary>
    public void setUIInfo(JSONNode userinfo)
    {
        int gender = userinfo["gender"].AsInt;
        int herosmallicon = gender == 1 ? 4 : 5;
		Hero _hero = _root.heroService.RoleHeroInfo;
		int stars = _hero.getColor ();

        Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName(gender);
		Viewer.Name.text = _root.getTextColorByStars (stars) + (string)userinfo ["nickname"];
        Viewer.Level.text = (string)userinfo["level"];
        Viewer.VipLevel.text = (string)userinfo["vip"];
        Viewer.Coin.text = StringUtil.copperTranslate(userinfo["copper"].Value);
        Viewer.Gold.text = (string)userinfo["gold"];
        Viewer.Power.text = (string)userinfo["strength"];

        int physical = userinfo["physical"].AsInt;
        float maxphysical = userinfo["physicaldata"][2].AsFloat;
        Viewer.Physical.text=physical + "/" + maxphysical;

        int endurance = userinfo["endurance"].AsInt;
        float maxendurance = userinfo["endurancedata"][2].AsFloat;
        Viewer.Endurance.text=endurance + "/" + maxendurance;

        int _nextlv=userinfo["level"].AsInt;
        if(_nextlv<200)
		    _nextlv+=1;
        float maxExp = getLevelData(2, _nextlv);

		int exp = userinfo["exp"].AsInt;

        Viewer.Exp.text=exp + "/" + maxExp;
        Viewer.ExpProgress.value = (float)exp / maxExp;

        // The computed max is saved as "maxexp" before this node becomes root UserInfo, so later
        // readers of root UserInfo get it.
        userinfo["maxexp"]=maxExp.ToString();
        _root.UserInfo=userinfo;
    }
    
    //刷新人物详细信息
    public void RefreshUserInfo(EventData e)
    {
        JSONNode _node=e.Data as JSONNode;
        setUIInfo(_node);
    }
    
    /// <summary>
    /// Returns column "lv" plus level from the sg_levelup row with the given id, e.g. id 2 and
    /// level 38 reads lv38; with several rows the last wins, with none it returns 0.
    /// </summary>
    public static int getLevelData(int id, int level)
    {
        string sql = "SELECT * FROM sg_levelup WHERE id = " + id;
        int result = 0;
        SQLiteQuery q = new SQLiteQuery(ConnDB.ins.DB, sql);
        while (q.Step())
        {
            result = q.GetInteger("lv" + level);
        }
        q.Release();
        
        return result;
    }

	/// <summary>
	/// Merges the update block into root RedModeulesInfo, forwards the reply as redTipsInfo,
	/// replaces the team-fight, config and login-days info, then runs both countdown setups again.
	/// </summary>
	public void Php_11_4(EventData e)
	{
		if (e != null) {
			JSONNode _node = (e.Data as JSONNode)["content"];
			JSONClass updateNode = _node ["update"] as JSONClass;
			StringUtil.updateJsonNode (updateNode, _root.RedModeulesInfo);	
			EventCenter.instance ().asyn_send (this, "redTipsInfo",e.Data);
			//集结信息更新
			_root.TeamFightInfo = _node["teamfightinfo"];
			//服务器配置信息
			_root.ConfigValue = _node ["configvalue"];
            _root.LoginDaysInfo = _node["logindaysinfo"];

			_root.VersionControl = _root.ConfigValue ["versioncontrol"].AsInt;

            initArmyFightInfo();
            initLoginDaysInfo();
		}
	}

    public void Socket_10_2(EventData e)
    {
		_root.showReLoginDisconnect ();
    }

    /// <summary>
    /// Merges the changed user fields and module flags into the root copies instead of replacing
    /// them, then runs setInfo on the merged data and asks the recharge controllers to refresh.
    /// </summary>
    public void Socket_11_1(EventData e)
    {
        JSONNode _node = (e.Data as JSONNode)["content"];
        JSONClass _userInfo = _node["userinfo"] as JSONClass;
        //开启VIP商店判断
        JSONClass modules = _node["modules"] as JSONClass;
        StringUtil.updateJsonNode(_userInfo, _root.UserInfo);
        StringUtil.updateJsonNode(modules, _root.Modules);
        _root.RefreshPurse(_node["purse"],false);
        setInfo (_root.UserInfo);
        _root.MVCManagerInc.send("C_Recharge","get_recharge_info");
        _root.MVCManagerInc.send("C_FirstRecharge","refreshRequest");
    }

    void send_php_11_4()
    {
        JSONNode _node = new JSONClass ();
        _node ["code"] = "11-4";
        _node ["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php (_node, false);
    }

    void on_join_guildCopy()
    {
		guildCopyAcceptHere = true;
        JSONNode _node = new JSONClass();
        _node["code"] = "43-5";
        _node["data"] = new JSONClass();
        _node["data"]["team_copy_team_id"] = team_copy_team_id;
        _root.NetProxyInc.send_to_socket_php(_node, true);
    }

    public void Php_37_2(EventData e)
    {

        _root.OnlineGiftInfo = (e.Data as JSONNode)["content"]["onlinegiftlist"][0];
        if (_root.OnlineGiftInfo == null)
        {
            Viewer.OnlineRewardBtn.gameObject.SetActive(false);
            return;
        }

        int timeCount = _root.OnlineGiftInfo["remainseconds"].AsInt;
        onlineTimeCount = timeCount;
		onlineRealtime = RealTime.time;
        dealWithTime();

        if (onlineTimeCount >=1 && !IsInvoking("RemainTimeCount"))
            InvokeRepeating("RemainTimeCount", 0, 1f);


    }

    void RemainTimeCount()
	{
        dealWithTime ();
	}

    /// <summary>
    /// With time left it hides the red dot and shows the countdown in red; at zero or below it
    /// shows the language-code 10516 text in green, shows the dot, zeroes the shared remainseconds
    /// and stops the ticker.
    /// </summary>
    void dealWithTime()
    {
		int leftCount = onlineTimeCount - (int)(RealTime.time - onlineRealtime);
		if (leftCount > 0) 
		{
			Viewer.OnlinerewardRed.active = false;
			Viewer.LeftTime.color = Color.red;
			Viewer.LeftTime.text = StringUtil.getFormatTime(leftCount);
		}
		else if (leftCount <= 0)
		{
			Viewer.LeftTime.text = _root.getLanguageByCode(10516);
			Viewer.LeftTime.color = Color.green;
			Viewer.OnlinerewardRed.active = true;
			_root.OnlineGiftInfo ["remainseconds"].AsInt = 0;
			CancelInvoke ("RemainTimeCount");            
		}
    }

	void on_RechargeBtn_click()
	{
		if (!_root.Modules["recharge"].AsBool) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
			return;
		}
		C_Recharge _recharge = new C_Recharge ();
		_root.MVCManagerInc.add_control ("C_Recharge",_recharge);
	}


	void On_VIPBtn_Click()
	{
		C_VIP _vip = new C_VIP ();
		_root.MVCManagerInc.add_control ("C_VIP",_vip);
	}

}
