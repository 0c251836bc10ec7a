/*
 * Runs the guild main screen: it asks the server for guild data, draws the guild's name, notice,
 * members, contribution and experience bar, and opens the sub-screens for members, chat, log,
 * shop, build, copy and gang fight. init subscribes to the server replies, wires every button and
 * sends the 36-2 request. Each successful reply replaces part of _root.GuildInfo and then calls
 * initData, which re-reads rank, re-applies the button rules and refreshes the panels. The fields
 * rank, oldWidth and oldScore carry state between these refreshes. Destroy removes the same five
 * subscriptions and the countdown handler that init added, so the two must be kept in step.
 */
using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// 显示出 联盟界面相关的所有信息
/// </summary>
public class M_GuildMain : ModelBase
{
	
	/** 整体操作界面*/
	public V_GuildMain Viewer;
	public C_GuildMain Controler;
	
	/** 进度条的宽度*/
	private int ExpTotalWidth = 252;

	/// <summary>
	/// Member rank taken from teammemberinfo; any value above 0 unlocks the notice editor, the
	/// manage button and the upgrade check, while 0 or below shows the members button instead.
	/// </summary>
	private int rank;
	/// <summary>
	/// oldWidth and oldScore are the starting point of the next bar and number animation; both
	/// begin at 0 and are updated after each animation starts.
	/// </summary>
	private int oldWidth;
	private int oldScore;
	
	/** 联盟ID*/
	private int guildId;
	
	/** 当前联盟状态*/
	private int guildStatus;
	
	/** 聊天ID*/
	private string updateTemp;
	
	/// <summary>
	/// Unread counts from the last 36-2 reply; its member, log and chat fields decide which red
	/// dots are lit.
	/// </summary>
	private SimpleJSON.JSONNode teamupdate;
	
	private static Dictionary<string, int> lc;
	
	private static Dictionary<string, int> ld;
	
	/** 有新成员申请时，用于判断是否消除红点 */
	public static int memberRedPoint = -1;
	
	/** 联盟升级 */
	public static string[] levelUpIds = new string[] { "2001", "2002", "2003", "2004", "2005"};
	
	
	//------------------------------初始化完~开始置常------------------------------
	
	public void init()
	{
		//初始化
		EventCenter.instance().asyn_add(this, "Php_36_2");
		EventCenter.instance().asyn_add(this, "Php_36_24");
		EventCenter.instance().asyn_add(this, "Php_36_4");
		EventCenter.instance().asyn_add(this, "Socket_36_1");
		EventCenter.instance().asyn_add(this, "Php_36_8");
		
		//添加侦听
		Viewer.AnnouncementBtn.onClick.Add(new EventDelegate(this, "on_notice_click", new EventData(this)));
		Viewer.MessageBtn.onClick.Add(new EventDelegate(this, "on_message_click", new EventData(this)));
		Viewer.OtherGuildsBtn.onClick.Add(new EventDelegate(this, "on_otherGuilds_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ManagerBtn.onClick.Add(new EventDelegate(this, "on_manager_click", new EventData(this)));
		Viewer.MembersBtn.onClick.Add(new EventDelegate(this, "on_members_click", new EventData(this)));
		Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_chat_click", new EventData(this)));
		Viewer.DynamicBtn.onClick.Add(new EventDelegate(this, "on_dynamic_click", new EventData(this)));
		// Each module button passes its index as a string, such as "0" to "4"; on_moduleBtn_click
		// switches on that string.
		for(int i = 0, length = Viewer.ModuleBtns.Length; i < length; i++)
		{
			Viewer.ModuleBtns[i].onClick.Add(new EventDelegate(this, "on_moduleBtn_click", new EventData(this, i.ToString())));
		}
		Viewer.UpgradeBtn.onClick.Add(new EventDelegate(this, "on_upgradeBtn_click", new EventData(this)));
        Viewer.GangFightBtn.onClick.Add(new EventDelegate(this, "on_GangFightBtn_click", new EventData(this)));//添加帮战按钮
		// The 36-2 request is sent last, after the listeners above are in place; its reply arrives
		// in Php_36_2.
		sendCode();
		setArmyFightInfo();
	}
	
	public void Show()
	{
		// Show resets guildStatus directly to 0, so no sub-screen is deleted here, and it redraws
		// from the cached GuildInfo without asking the server.
		guildStatus = 0;
		initData(_root.GuildInfo);
	}
	
	public void Hide()
	{
		
	}
	
	//------------------------------初始化完~开始侦听------------------------------
	
	#region 各种侦听事件
	
	//------------断线重连同时刷新数据------------
	
	#region  到战斗阵型倒计时
	
	//重连之后得到数据，根据情况决定是否显示倒计时
	private void setArmyFightInfo()
	{
		// Uses the cached team-fight data only for the first text; later updates come through the
		// ArmyFightTime handler added below.
		SimpleJSON.JSONNode armyFightInfo = _root.TeamFightInfo;
		
		M_PeopleInfo pit = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
		if(pit != null)
		{
			// Any later ArmyFightTime updates from the people-info model rewrite the tip text with
			// a countdown; Destroy removes this handler with -=.
			pit.ArmyFightTime += amryCountDown;
		}
		
		// The tip stays empty when there is no fight data or when the teamfight module switch is
		// off.
		if(armyFightInfo != null && !_root.json_is_null(armyFightInfo))
		{
			if(_root.Modules["teamfight"].AsBool)
			{
				if(armyFightInfo["status"].Value == "prepare")
				{
					Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549); // 航空港基地准备中
				}
				else
				{
					Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
				}
			}
			else
			{
				Viewer.ArmyFightTips.text = string.Empty;
			}
		}
		else
		{
			Viewer.ArmyFightTips.text = string.Empty;
		}
	}
	
	private void amryCountDown(string _state, int _time)
	{
		// "prepare" appends the time on the same line; any other state puts the time on a new
		// line.
		if(_state == "prepare")
		{
			Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549) + StringUtil.getFormatTime(_time); // 航空港基地准备中
		}
		else
		{
			Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550) + "\n" + StringUtil.getFormatTime(_time);
		}
	}
	
	#endregion

	//------------进入各功能界面------------
	#region  功能模块 各种侦听
	
	/**模块按钮响应*/
	private void on_moduleBtn_click(EventData e)
	{
		// Build, shop and copy hide this view and call initBtnMenu(false) to hide the close
		// button, while skills go through hide_control instead.
		switch(e.Name)
		{
			case "0":
				//联盟建设
				C_GuildBuild c0 = new C_GuildBuild();
				_root.MVCManagerInc.add_control("C_GuildBuild", c0);
				Viewer.gameObject.SetActive(false);
				initBtnMenu(false);
				break;
			case "1":
				//联盟技能
				if(_root.Modules["teamskill"].AsBool)
				{
					C_GuildSkill c1 = new C_GuildSkill();
					_root.MVCManagerInc.add_control("C_GuildSkill", c1);
					// The skill screen opens only when the teamskill module is on; otherwise tip
					// 10536 is shown.
					_root.MVCManagerInc.hide_control("C_GuildMain");
				}
				else
				{
					StringUtil.showSystemTip(10536);
				}
				break;
			case "2":
				//联盟商店
				C_GuildShop c2 = new C_GuildShop();
				_root.MVCManagerInc.add_control("C_GuildShop", c2);
				Viewer.gameObject.SetActive(false);
				initBtnMenu(false);
				break;
			case "3"://联盟战
				// Index 3 shows the maintenance tip in every case and opens nothing.
				SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
				break;
			case "4":
				//副本挑战
				if(!_root.Modules["teamcopy"].AsBool)
				{
					SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
					return;
				}
				C_GuildCopy c4 = new C_GuildCopy();
				_root.MVCManagerInc.add_control("C_GuildCopy", c4);
				Viewer.gameObject.SetActive(false);
				initBtnMenu(false);
				break;
		}
	}
	
	#endregion
	
	//-------------进入联盟升级界面-------------
	
	#region 升级 
	void on_upgradeBtn_click(EventData e)
	{
		// The popup is parented under this view with unit scale and zero offset so it sits centred
		// on the guild screen; its confirm callback sends the upgrade request.
		Transform g = Instantiate(Viewer.UpgradePop) as Transform;
		g.parent = Viewer.transform;
		g.localScale = Vector3.one;
		g.localPosition = Vector3.zero;
		TipPanel tp = g.GetComponent<TipPanel>();
		tp.confirm = onUpgradeConfirm;
		int teamLevel = 0;
		int upgradeVal = 0;
		string condition = string.Empty;
		SimpleJSON.JSONNode teamLevelUpData = _root.getData("sg_levelup", levelUpIds[0]);
		SimpleJSON.JSONNode data = _root.GuildInfo["teaminfo"];
		teamLevel = data["level"].AsInt;
		teamLevelUpData = _root.getData("sg_levelup", levelUpIds[0]);
		// The cost is read from the first sg_levelup row under key "lv" plus the next level: at
		// level 3 it reads "lv4".
		upgradeVal = teamLevelUpData["lv" + (teamLevel + 1).ToString()].AsInt;
		condition = _root.getLanguageByCode(10234);
		// The body is nine parts joined in order: text, cost, text, current level, text,
		// condition, text, next level, text.
		tp.init(_root.getLanguageByCode(10059),
		        string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", 
		                      _root.getLanguageByCode(10238), 
		                      upgradeVal.ToString(),
		                      _root.getLanguageByCode(10239),
		                      teamLevel.ToString(),
		                      _root.getLanguageByCode(10240),
		                      condition,
		                      _root.getLanguageByCode(10241),
		                      (teamLevel + 1).ToString(),
		                      _root.getLanguageByCode(10242)));
	}
	
	private void setGuildExpProgress(int newScore, int needScore)
	{
		// An unchanged score skips the animation, so a first score of 0 leaves the bar untouched
		// because oldScore also starts at 0.
		if(newScore == oldScore)
		{
			return;
		}
		
		// Example: score 150 of a needed 300 gives 0.5 × 252 = 126; a needed value of 0 or below,
		// or a score above it, gives the full 252.
		int newWidth = needScore > 0 ? Mathf.RoundToInt((float)newScore / needScore * ExpTotalWidth) : ExpTotalWidth;
		if(newWidth >= ExpTotalWidth)
		{
			newWidth = ExpTotalWidth;
		}
		
		// Both animations run from the previous values to the new ones, which is why the old
		// values are saved only afterwards.
		Viewer.ExpPipePic.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth, newWidth, true);
		Viewer.GuildExp.GetComponent<NumberChangeAnima>().setInfo(oldScore, newScore);
		oldWidth = newWidth;
		oldScore = newScore;
	}
	
	void onUpgradeConfirm()
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		// The 36-24 reply is handled by Php_36_24, which stores the new teaminfo and redraws.
		jn["code"] = "36-24";
		jn["data"]["type"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	#endregion

	//-------------关闭联盟界面-------------
	public void on_close_click()
	{
		// Closing hands control to the Home entry of MVCConfig.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}
	
	//------------联盟基本信息处理------------
	
	/** 联盟成员才可以编辑联盟公告和联盟留言*/
	void on_notice_click()
	{
		// rank is the value from the last initData or on_manager_click; at 0 or below the click
		// does nothing.
		if(0 < rank)
		{
			C_GuildInput c = new C_GuildInput();
			_root.MVCManagerInc.add_control("C_GuildInput", c);
			// Mode 1 prefills the editor with the current notice; its confirm sends 36-8 through
			// sendCodeNotice.
			c.Modeler.setInfo(Viewer.Announcement.text, 1);
			c.Modeler.confirm = sendCodeNotice;
		}
	}
	
	void on_message_click()
	{
		C_GuildMessage c = new C_GuildMessage();
		_root.MVCManagerInc.add_control("C_GuildMessage", c);
	}
	
	void on_otherGuilds_click()
	{
		C_GuildCreate c = new C_GuildCreate();
		_root.MVCManagerInc.add_control("C_GuildCreate", c);
		c.Modeler.setTag(0);
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	/** 管理联盟*/
	void on_manager_click()
	{
		// rank is re-read from GuildInfo on each click, so the check uses the latest stored member
		// data.
		rank = _root.GuildInfo["teammemberinfo"]["rank"].AsInt;
		if(rank < 1)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10243));
			return;
		}
		C_GuildManager c = new C_GuildManager();
		_root.MVCManagerInc.add_control("C_GuildManager", c);
		c.Modeler.guildName = Viewer.GuildName.text;
	}
	
	//------------联盟成员和动态处理------------
	
	/* 联盟成员*/
	public void on_members_click()
	{
		//消除导航条上的成员红点
		Viewer.MembersRedPoint.SetActive(false);
		
		// This method is also called from the manager panel, so it clears the red dot and hides
		// this view whichever screen calls it.
		C_GuildMember c = new C_GuildMember();
		_root.MVCManagerInc.add_control("C_GuildMember", c);
		_root.MVCManagerInc.hide_control("C_GuildBuild");
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	/** 联盟聊天 */
	private void on_chat_click()
	{
		//消除导航条上的聊天红点
		Viewer.ChatRedPoint.SetActive(false);
		
		// Tab 2 of the chat screen is opened with an empty target.
		C_Chat c = new C_Chat();
		_root.MVCManagerInc.add_control("C_Chat", c);
		//进入联盟聊天界面
		c.Modeler.setTabTemp(2,string.Empty,false);
	}
	
	private void on_dynamic_click()
	{
		//消除导航条上的动态红点
		Viewer.DynamicRedPoint.SetActive(false);
		
		C_GuildMove c = new C_GuildMove();
		_root.MVCManagerInc.add_control("C_GuildMove", c);
		_root.MVCManagerInc.hide_control("C_GuildBuild");
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	/** 退出联盟申请*/
	private void Php_36_4(EventData _v)
	{
		// Only code 0 counts as success; any other code is ignored with no message.
		int errorCode = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(errorCode == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			
			//退出联盟
			_root.GuildInfo = null;
			//设置UserInfo 的 联盟 ID 为 0
			_root.UserInfo["team_id"] = "0";
			// GuildInfo has already been set to null and team_id to "0" before the tip and the
			// return to Home.
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10244));
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		}
	}
	
	/** 成员操作侦听*/
	private void Socket_36_1(EventData _v)
	{
		// Pushed member changes; each case compares user_id in the payload with the local user's
		// id to see whether the change is about this player.
		SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
		string action = (string)content["teamaction"];
		switch(action)
		{
			case "remove":
				//被踢除
				int areUMember;
				SimpleJSON.JSONNode d = content["userinfo"];
				areUMember = d["user_id"].AsInt;
				// Only a removal of this user that also carries team_id 0 clears the local team id
				// and switches to the guild list screen, refreshed with tag 1.
				if(areUMember == _root.UserInfo["id"].AsInt && d["team_id"].AsInt == 0)
				{
					_root.UserInfo["team_id"] = "0";
					StringUtil.showSystemTip(3680);
					_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
					//刷新联盟列表界面
					(_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
				}
				break;
			case "appoint":
				//任命副盟主
				_root.GuildInfo["treaminfo"] = content["treaminfo"];
				d = content["teammemberinfo"];
				areUMember = d["user_id"].AsInt;
				// Appointments of other members are not stored locally; only the local user's
				// member info is replaced.
				if(areUMember == _root.UserInfo["id"].AsInt)
				{
					_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
					StringUtil.showSystemTip(3684);
				}
				break;
			case "unset":
				//免除职位
				d = content["teammemberinfo"];
				areUMember = d["user_id"].AsInt;
				if(areUMember == _root.UserInfo["id"].AsInt)
				{
					_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
					_root.GuildInfo["teaminfo"] = content["teaminfo"];
					StringUtil.showSystemTip(3685);
					// After a removal from office, initData reapplies the rank rules, so the
					// manage and upgrade buttons are hidden at once.
					initData(_root.GuildInfo);
				}
				break;
			case "transfer":
				//转让盟主
				d = content["teammemberinfo"];
				areUMember = d["user_id"].AsInt;
				if(areUMember == _root.UserInfo["id"].AsInt)
				{
					_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
					_root.GuildInfo["teaminfo"] = content["teaminfo"];
					initData(_root.GuildInfo);
					StringUtil.showSystemTip(3682);
				}
				else if(_root.GuildInfo["teammemberinfo"]["rank"].AsInt == 2)
				{
					// When the transfer is about someone else and the local rank is 2, the local
					// rank is set to "0" and the screen is redrawn; any other rank only gets tip
					// 3686.
					_root.GuildInfo["teammemberinfo"]["rank"] = "0";
					_root.GuildInfo["teaminfo"] = content["teaminfo"];
					
					initData(_root.GuildInfo);
					
					StringUtil.showSystemTip(3683);
				}
				else
				{
					StringUtil.showSystemTip(3686);
				}
				break;
		}
	}
	
	/** 联盟数据*/
	private void Php_36_2(EventData _v)
	{
		int errorCode = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(errorCode == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			// GuildInfo must be assigned before initData, because initBtnMenu and
			// refreshteammemberinfo read _root.GuildInfo rather than the passed node.
			_root.GuildInfo = content;
			teamupdate = content["teamupdate"];
			initData(content);
			refreshUserInfo();
			
			//判断是否显示红点
			if(0 < teamupdate["member"].AsInt)
			{
				// The member count is kept in the static memberRedPoint so other code can later
				// decide whether to clear the dot.
				memberRedPoint = teamupdate["member"].AsInt;
				Viewer.MembersRedPoint.SetActive(true);
			}
			
			if(0 < teamupdate["log"].AsInt)
			{
				Viewer.DynamicRedPoint.SetActive(true);
			}
			
			if(0 < teamupdate["chat"].AsInt)
			{
				Viewer.ChatRedPoint.SetActive(true);
			}
		}
	}
	
	/** 联盟升级*/
	private void Php_36_24(EventData _v)
	{
		int errorCode = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(errorCode == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			// Only teaminfo is replaced; member data stays as cached.
			_root.GuildInfo["teaminfo"] = content["teaminfo"];
			initData(_root.GuildInfo);
		}
	}
	
	/// <summary>
	/// No line names the notice's code; 36-8 is one that no other line uses.
	/// </summary>
	public void sendCodeNotice(string _notice)
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = "36-8";
		jn["data"]["notice"] = _notice;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	/** 联盟公告*/
	private void Php_36_8(EventData _v)
	{
		// On success the returned teaminfo, which includes the new notice, replaces the cached one
		// and the screen is redrawn.
		if((_v.Data as SimpleJSON.JSONNode)["code"].AsInt == 0)
		{
			_root.GuildInfo["teaminfo"] = (_v.Data as SimpleJSON.JSONNode)["content"]["teaminfo"];
			initData(_root.GuildInfo);
		}
	}
	
	//------------数据初始化------------
	
	void sendCode()
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = "36-2";
		// An empty object is sent as data.
		jn["data"] = new SimpleJSON.JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	/** 刷新个人数据*/
	public void refreshUserInfo()
	{
		//获取个人数据
		SimpleJSON.JSONNode data = _root.UserInfo;
		// Strength and gold are shown as they are, while copper goes through
		// StringUtil.copperTranslate.
		Viewer.FightValue.text = data["strength"].Value; // 战力
		Viewer.CopperValue.text = StringUtil.copperTranslate((string)data["copper"]); // 铜币 
		Viewer.GoldValue.text = (string)data["gold"]; // 钻石
	}
	
	/** 初始化个人界面内容*/
	void initData(SimpleJSON.JSONNode _data)
	{
		// Null data, as after leaving the guild, closes the screen to Home instead of drawing.
		if(null == _data)
		{
			on_close_click();
			return;
		}
		// rank is set before initBtnMenu because that method reads it to choose which buttons to
		// show.
		rank = _data["teammemberinfo"]["rank"].AsInt;
		//初始化按钮样式
		initBtnMenu(true);
		
		// 联盟数据
		SimpleJSON.JSONNode d = _data["teaminfo"];
		// 成员数据
		SimpleJSON.JSONNode memberData = _data["teammemberinfo"];
		//刷新联盟信息
		refreshteaminfo(d);
		//刷新成员信息
		refreshteammemberinfo(memberData, d["exp"].AsInt);
		//设置联盟ID
		guildId = _data["teaminfo"]["id"].AsInt;
	}
	
	/** 刷新联盟数据*/
	public void refreshteaminfo(SimpleJSON.JSONNode teaminfo)
	{
		//联盟公告
		Viewer.Announcement.text = (string)teaminfo["notice"];
		//联盟名
		Viewer.GuildName.text = (string)teaminfo["name"];
		//联盟等级
		Viewer.GuildLevel.text = (string)teaminfo["level"];
		//成员数量
		Viewer.GuildNum.text = (string)teaminfo["members"] + "/"  + (string)teaminfo["maxmembers"];
		//联盟贡献度
		Viewer.GuildExp.text = (string)teaminfo["exp"];
	}
	
	/** 刷新成员数据*/
	public void refreshteammemberinfo(SimpleJSON.JSONNode teammemberinfo, int devote)
	{
		//个人贡献
		Viewer.PersonalContribution.text = (string)teammemberinfo["worth"];
		
		// The next-level target is looked up under "lv" plus (level + 1) from the first sg_levelup
		// row and becomes the denominator of the experience bar.
		SimpleJSON.JSONNode data = _root.getData("sg_levelup", levelUpIds[0]);
		int level = 0;
		if(null != data)
		{
			level = _root.GuildInfo["teaminfo"]["level"].AsInt;
			Viewer.NextContribution.text = (string)data["lv" + (level + 1).ToString()];
		}
        
		//显示进度条
		setGuildExpProgress(devote, data["lv" + (level + 1).ToString()].AsInt);
	}
	
	/** 跳转会长审批界面*/
	public void OnAuditClick()
	{
		// Status 3 means the member screen is already open, so it only switches to tab 2 instead
		// of opening another one.
		if(guildStatus == 3)
		{
			(_root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).setTab(2);
			return;
		}
		C_GuildMember c = new C_GuildMember();
		_root.MVCManagerInc.add_control("C_GuildMember", c);
		c.Modeler.setTab(2);
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	/** 初始化菜单按钮*/
	private void initBtnMenu(bool _isMain)
	{
		int length = Viewer.ModuleBtns.Length;
		//默认是升级开关~不打开
		Viewer.UpgradeBtn.gameObject.SetActive(false);
		// Upgrade, notice and manage buttons start hidden and are turned back on only by the rank
		// checks below.
		Viewer.AnnouncementBtn.gameObject.SetActive(false);
		Viewer.ManagerBtn.gameObject.SetActive(false);
		SimpleJSON.JSONNode data = _root.GuildInfo["teaminfo"];
		int devote = data["exp"].AsInt;
		int level = data["level"].AsInt;
		
		Viewer.Levels.text =  "Lv." + level.ToString();
		if(0 < rank)
		{
			Viewer.AnnouncementBtn.gameObject.SetActive(true);
			Viewer.ManagerBtn.gameObject.SetActive(true);
			Viewer.MembersBtn.gameObject.SetActive(false);
			//等级上限是20级
			SimpleJSON.JSONNode teamLevelData = _root.getData("sg_levelup", levelUpIds[0]);
			// Example: at level 5 with 1200 exp and lv6 = 1000 the upgrade button appears; at
			// level 20 it never does.
			if(devote >= teamLevelData["lv" + (level + 1).ToString()].AsInt && level < 20)
			{
				Viewer.UpgradeBtn.gameObject.SetActive(true);
			}
		}
		else
		{
			//设置为盟主才能管理
			Viewer.ManagerBtn.gameObject.SetActive(false);
			Viewer.MembersBtn.gameObject.SetActive(true);
		}
		
		if(_isMain)
		{
			// The close button shows only on the main screen; calls that open a sub-screen pass
			// false.
			Viewer.CloseBtn.gameObject.SetActive(true);
		}
		else
		{
			Viewer.CloseBtn.gameObject.SetActive(false);
		}
	}
	
	/** 是否替换当前界面的判断*/
	public void refrashGuildStatus(int _status)
	{
		// Setting the same status again does nothing, so the current sub-screen is not deleted.
		if(guildStatus == _status)
		{
			return;
		}
		
		switch(guildStatus)
		{
			// Deletes the control that belongs to the old status before the new one is stored;
			// status 0 has none to delete.
			case 0:
				break;
			case 1:
				_root.MVCManagerInc.del_control("C_GuildBuild");
				break;
			case 2:
				_root.MVCManagerInc.del_control("C_GuildVisitsGuangong");
				break;
			case 3:
				_root.MVCManagerInc.del_control("C_GuildMember");
				break;
			case 4:
				_root.MVCManagerInc.del_control("C_GuildMove");
				break;
			case 5:
				_root.MVCManagerInc.del_control("C_GuildCreate");
				break;
			case 6:
				_root.MVCManagerInc.del_control("C_GuildShop");
				break;
			case 7:
				_root.MVCManagerInc.del_control("C_GuildCopy");
				break;
		}
		guildStatus = _status;
	}

    #region 进入帮战界面
    /// <summary>
    /// 进入帮战界面
    /// </summary>
    private void on_GangFightBtn_click(EventData e)
    {
        //联盟战开关
        if (!_root.Modules["teamfight"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        //先向服务器请求发一个本周敌对联盟的数据
        EventCenter.instance().asyn_add(this, "Php_46_1");
        SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
        jn["code"] = "46-1";
        jn["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jn, true);
    }
    public void Php_46_1(EventData e)
    {
        // The listener is removed first so the re-broadcast below does not come back into this
        // method.
        EventCenter.instance().remove(this, "Php_46_1");
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["GangFight"]);
        // After the GangFight screen is opened, the same reply is sent again under the same event
        // name.
        EventCenter.instance().asyn_send(this, "Php_46_1", e.Data);
    }
    #endregion

	#endregion
	
	/* 销毁方法*/
	#region 销毁代码  
	public void Destroy()
	{
		// Php_46_1 is not removed here; it is added on demand and removes itself.
		EventCenter.instance().remove(this, "Php_36_2");
		EventCenter.instance().remove(this, "Php_36_24");
		EventCenter.instance().remove(this, "Php_36_4");
		EventCenter.instance().remove(this, "Socket_36_1");
		EventCenter.instance().remove(this, "Php_36_8");
		
		M_PeopleInfo pit = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
		if(pit != null)
		{
			// Removes the handler added in setArmyFightInfo so the model stops calling into this
			// object.
			pit.ArmyFightTime -= amryCountDown;
		}
	}
	#endregion
}
