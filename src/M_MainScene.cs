/*
 * Drives the main-scene hub: it binds every button in the view to a handler, chooses which icons
 * and red dots are visible from server module switches, player level and red-tip counters in
 * `_root`, and opens other MVC controls when buttons are clicked. `init` must run after `Viewer`
 * is set. It subscribes to two async events, sets the first visibility state and starts a
 * coroutine that hooks countdown callbacks onto the `M_PeopleInfo` model. `Destroy` undoes the
 * subscriptions and hooks. Most click handlers first close the "more" panel, whose open state
 * lives in `isShowingMoreBtn`. They then check a module switch and a system-open check before
 * opening their window through `_root.MVCManagerInc`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Inherits `_root` and `StartCoroutine` from `ModelBase`; every method here reads its global game
/// data and managers through `_root`.
/// </summary>
public class M_MainScene : ModelBase
{
	/// <summary>
	/// View holding the buttons, labels, tweens and red-dot objects this model toggles; nearly
	/// every method dereferences it, so it must be assigned before `init`.
	/// </summary>
	public V_MainScene Viewer;
	public C_MainScene Controler;
    /// <summary>
    /// True while the "more" button panel is open; `on_MoreBtn_click` toggles it, and
    /// `hideMoreBtnPanel` and `on_RankingBtn_click` reset it to false. Starts false, matching a
    /// closed panel.
    /// </summary>
    private bool isShowingMoreBtn;

	public M_MainScene ()
	{
		
	}
	
	/// <summary>
	/// Sets up the scene once: binds the click handlers, registers for events, applies first
	/// visibility and red-dot state, then re-lays out the top icon grid.
	/// </summary>
	public void init ()
    {

		// Handlers are bound by method-name string, so each string must match a method of this
		// class exactly, including case and spelling (for example `On_GashaponBtn_Click`,
		// `on_WonderfuActivityBtn_click`, `on_SeventDay_click`); renaming a handler without
		// updating its string unbinds the button.
		Viewer.GeneralsBtn.onClick.Add(new EventDelegate(this, "on_GeneralsBtn_click", new EventData(this, null)));
        Viewer.EquipBagBtn.onClick.Add(new EventDelegate(this, "on_EquipBagBtn_click", new EventData(this, null)));
        Viewer.SignInBtn.onClick.Add(new EventDelegate(this, "on_SignInBtn_click", new EventData(this, null)));
        Viewer.LoginRewardBtn.onClick.Add(new EventDelegate(this, "on_LoginRewardBtn_click", new EventData(this, null)));
        Viewer.LoginDayBtn.onClick.Add(new EventDelegate(this, "on_LoginDayBtn_click", new EventData(this, null)));
        Viewer.LevelGiftBtn.onClick.Add(new EventDelegate(this, "on_LevelGiftBtn_click", new EventData(this, null)));
        Viewer.RefineBtn.onClick.Add(new EventDelegate(this, "on_RefineBtn_click", new EventData(this, null)));
        Viewer.MailBtn.onClick.Add(new EventDelegate(this, "on_MailBtn_click", new EventData(this, null)));
        Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_ChatBtn_click", new EventData(this, null)));
        Viewer.MenuBtn.onClick.Add(new EventDelegate(this, "on_MenuBtn_click", new EventData(this, null)));
        Viewer.FriendBtn.onClick.Add(new EventDelegate(this, "on_FriendBtn_click", new EventData(this, null)));
        Viewer.DestinyBtn.onClick.Add(new EventDelegate(this, "on_DestinyBtn_click", new EventData(this, null)));
        Viewer.GuildBtn.onClick.Add(new EventDelegate(this, "on_GuildBtn_click", new EventData(this, null)));
        Viewer.TaskBtn.onClick.Add(new EventDelegate(this, "on_TaskBtn_click", new EventData(this, null)));
		Viewer.FamousGeneralBtn.onClick.Add(new EventDelegate(this, "on_FamousGeneralBtn_click", new EventData(this, null)));
		Viewer.AstrologyBtn.onClick.Add(new EventDelegate(this, "on_AstrologyBtn_click", new EventData(this, null)));
		Viewer.WonderfulActivityBtn.onClick.Add(new EventDelegate(this, "on_WonderfuActivityBtn_click", new EventData(this, null)));
		Viewer.FightSoulBtn.onClick.Add(new EventDelegate(this, "on_FightSoulBtn_click", new EventData(this, null)));
		Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_RankingBtn_click", new EventData(this, null)));
		Viewer.PetBtn.onClick.Add(new EventDelegate(this, "on_PetBtn_click", new EventData(this, null)));
		Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
		Viewer.RewardCenter.onClick.Add(new EventDelegate(this, "on_RewardCenter_click", new EventData(this, null)));
		Viewer.LimitLottery.onClick.Add(new EventDelegate(this, "on_LimitLottery_click", new EventData(this, null)));
		Viewer.AdviceBtn.onClick.Add(new EventDelegate(this, "on_AdviceBtn_click", new EventData(this, null)));
		Viewer.UserCenter.onClick.Add(new EventDelegate(this, "on_UserCenter_click", new EventData(this, null)));
		// `LoginDayCardBtn` shares the handler of `LoginDayBtn`, so both open the same login-days
		// window under the same `opengift` check.
		Viewer.LoginDayCardBtn.onClick.Add(new EventDelegate(this, "on_LoginDayBtn_click", new EventData(this, null)));
		Viewer.FirstRechargeBtn.onClick.Add(new EventDelegate(this, "on_FirstRechargeBtn_click", new EventData(this, null)));
		Viewer.MonthGiftBtn.onClick.Add(new EventDelegate(this, "on_MonthGiftBtn_click", new EventData(this, null)));
		Viewer.GrowthBtn.onClick.Add(new EventDelegate(this, "on_GrowthBtn_click", new EventData(this, null)));
		Viewer.MonthSigninBtn.onClick.Add(new EventDelegate(this, "on_MonthSigninBtn_click", new EventData(this, null)));
		Viewer.CrossWarBtn.onClick.Add(new EventDelegate(this, "on_CrossWarBtn_click", new EventData(this, null)));
		Viewer.ClassWarBtn.onClick.Add(new EventDelegate(this, "on_ClassWarBtn_click", new EventData(this, null)));
		Viewer.SeventDaysBtn.onClick.Add(new EventDelegate(this, "on_SeventDay_click", new EventData(this, null)));
		Viewer.MoreBtn.onClick.Add(new EventDelegate(this, "on_MoreBtn_click", new EventData(this, null)));
		Viewer.AtlasBtn.onClick.Add(new EventDelegate(this, "on_AtlasBtn_click", new EventData(this, null)));
		Viewer.VIPPrivilege.onClick.Add(new EventDelegate(this, "on_VIPPrivilege_click", new EventData(this, null)));
		Viewer.PlunderBtn.onClick.Add(new EventDelegate(this, "on_PlunderBtn_click", new EventData(this, null)));
		Viewer.MestryShopBtn.onClick.Add(new EventDelegate(this, "on_MestryShopBtn_click", new EventData(this, null)));
		Viewer.RedCardBtn.onClick.Add(new EventDelegate(this, "on_RedCardBtn_click", new EventData(this, null)));
		Viewer.MoreBtnBgClick.onClick.Add(new EventDelegate(this, "on_MoreBtnBgClick_click", new EventData(this, null)));
        Viewer.LimitTuanGouBtn.onClick.Add(new EventDelegate(this, "on_LimitTuanGouBtn_click", new EventData(this, null)));
        Viewer.LimitYouHuiBtn.onClick.Add(new EventDelegate(this, "on_LimitYouHuiBtn_click", new EventData(this, null)));
        Viewer.GetVipBtn.onClick.Add(new EventDelegate(this, "on_GetVipBtn_click", new EventData(this, null)));
		Viewer.GashaponBtn.onClick.Add(new EventDelegate(this, "On_GashaponBtn_Click", new EventData(this, null)));
        Viewer.GiftBtn.onClick.Add(new EventDelegate(this, "on_GiftBtn_click", new EventData(this, null)));

		// Lets other code re-run `redTipsInfo` and `setLoginDaysInfo` by sending these event
		// names; both registrations are removed in `Destroy`.
		EventCenter.instance().asyn_add(this, "redTipsInfo");
		EventCenter.instance().asyn_add (this, "setLoginDaysInfo");
        setOnlineBtnActive(true);
        // Called directly with null so red dots are correct on first display, without waiting for
        // an event.
        redTipsInfo(null);
        // Deferred through a coroutine, so the army-fight labels and the countdown hooks are set
        // only after the coroutine resumes, not during `init`.
        StartCoroutine(setArmyFightInfo());
        setLoginDaysInfo(null);
        // Runs after `redTipsInfo`, so where both set the same object (`FirstRechargeBtn`,
        // `RechargeBtn`) the visibility chosen here is the one shown after `init`.
        checkModelOpen();
		// Comes last so the grid lays out the final set of active icons after all the `SetActive`
		// calls above.
		Viewer.TopIconGrid.Reposition ();
	}
    
    /// <summary>
    /// Reverses `init`: drops both event subscriptions, hides the online button and detaches the
    /// two countdown callbacks. Removing a delegate that was never added is a no-op in C#, so this
    /// is harmless if the coroutine had not yet attached them.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "redTipsInfo");
        EventCenter.instance().remove(this, "setLoginDaysInfo");
        setOnlineBtnActive(false);
        // The people-info model is looked up by its controller name and may be absent, hence the
        // null check.
        M_PeopleInfo peopleInfo = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        if (null != peopleInfo)
        {
            peopleInfo.ArmyFightTime -= amryCountDown;
            peopleInfo.LoginDaysTime -= loginDaysCountDown;
        }
    }
    
    /// <summary>
    /// Forwards show/hide of the online button to the `M_PeopleInfo` model; does nothing when that
    /// model is not registered.
    /// </summary>
    private void setOnlineBtnActive(bool _active)
    {
        M_PeopleInfo peopleInfo = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        if (null != peopleInfo)
        {
            peopleInfo.setOnlineBtnShowHide(_active);
        }
    }
    
    /// <summary>
    /// Chooses startup visibility of switch- and level-gated icons from `_root.Config`,
    /// `_root.Modules`, `_root.RedModeulesInfo`, `_root.FreeVIP` and `SceneConfig`.
    /// </summary>
    private void checkModelOpen()
    {
        Viewer.UserCenter.gameObject.SetActive(_root.Config ["ShowUserCenter"].AsBool);

        // Passes false as the second argument here, while the click handlers pass true to the same
        // check.
        bool _buttonOpen = SceneConfig.instance().checkSystemOpen(SystemType.Pet, false);
        // `hidePetBtn` below sets `PetBtn` again, so its result is the one that stands.
        Viewer.PetBtn.gameObject.SetActive(_buttonOpen);
        // The seven-days button is hidden only when `opentask` equals -1; any other value,
        // including 0, shows it.
        Viewer.SeventDaysBtn.gameObject.SetActive(!(_root.RedModeulesInfo["opentask"].AsInt == -1));
        
        hideRedCardBtn();
        hidePetBtn();
        hideLimitTuanGouBtn();
        hideLimitYouHuiBtn();
        hideVIPGiftBtn();
        hideLoginRewardBtn();
        // -- 判断成长计划开关
        
        bool ChengZhangJiHua = _root.Modules["growthplan"].AsBool;
		// The growth-plan button follows the `growthplan` module switch directly.
		Viewer.GrowthBtn.gameObject.SetActive(ChengZhangJiHua);

		// Any status other than "finished" shows the free-VIP button; note that
		// `hideGetVIPBtn(true)` shows it and `hideGetVIPBtn(false)` hides it.
		if (_root.FreeVIP["status"].Value != "finished")
		{
			hideGetVIPBtn(true);
		}
		else
		{
			hideGetVIPBtn(false);
		}

        // The two recharge buttons are mutually exclusive: `firstrecharge` of 0 or more shows the
        // first-recharge button and hides the normal one; a negative value, e.g. -1, does the
        // reverse. Nothing changes when the key's node is null.
        if (_root.RedModeulesInfo["firstrecharge"] != null)
        {
            bool firstRecharge = _root.RedModeulesInfo["firstrecharge"].AsInt >= 0;
            Viewer.FirstRechargeBtn.gameObject.SetActive(firstRecharge);
            Viewer.RechargeBtn.gameObject.SetActive(!firstRecharge);
        }
    }

	// 隐藏聊天按钮（ 若等级不足 ）
	public void hideChatBtnLvNotEnough()
	{
		// Equal to the required level counts as enough: with `needLv` 20, level 19 hides the chat
		// button and level 20 shows it.
		int needLv = StringUtil.getModelNeedLevelById(ModelLevel.Chat);
		if ( _root.UserInfo["level"].AsInt < needLv )
		{
			Viewer.ChatBtn.gameObject.SetActive(false);
		}
		else
		{
			Viewer.ChatBtn.gameObject.SetActive(true);
		}
	}
    
    /// <summary>
    /// Shows the red-card button when the `luckystar` switch is on and the player is at most 10
    /// levels below the configured need level. For example, with `needlevel` 40, level 30 gives 10
    /// and the button is shown, while level 29 gives 11 and it is hidden. Levels above the need
    /// level give a negative gap and always show it.
    /// </summary>
    private void hideRedCardBtn()
    {
        bool pet = _root.Modules["luckystar"].AsBool;
        int needLv = _root.getData("sg_switch",ModelLevel.RedCard)["needlevel"].AsInt;
        int lv = _root.UserInfo["level"].AsInt;
        if(!pet || (needLv - lv > 10))
        {
            Viewer.RedCardBtn.gameObject.SetActive(false);
        }
        else {
            Viewer.RedCardBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same rule as `hideRedCardBtn` but with a 5-level window and the `pet` switch: with
    /// `needlevel` 30, level 25 shows the pet button and level 24 hides it.
    /// </summary>
    private void hidePetBtn()
    {
        bool pet = _root.Modules["pet"].AsBool;
        int needLv = _root.getData("sg_switch", ModelLevel.Pet)["needlevel"].AsInt;
        int lv = _root.UserInfo["level"].AsInt;
        if (!pet || (needLv - lv > 5))
        {
            Viewer.PetBtn.gameObject.SetActive(false);
        }
        else {
            Viewer.PetBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Zero window: shown only when `limitdiscount` is on and the player's level has reached
    /// `needlevel` (a gap of 0 or less).
    /// </summary>
    private void hideLimitTuanGouBtn()
    {
        bool limit = _root.Modules["limitdiscount"].AsBool;
        int needLv = _root.getData("sg_switch", ModelLevel.LimitTuanGou)["needlevel"].AsInt;
        int lv = _root.UserInfo["level"].AsInt;
        if (!limit || (needLv - lv > 0))
        {
            Viewer.LimitTuanGouBtn.gameObject.SetActive(false);
        }
        else
        {
            Viewer.LimitTuanGouBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same rule as `hideLimitTuanGouBtn`, but gated by `limitsale`; the need level is read from
    /// the `ModelLevel.LimitTuanGou` row of `sg_switch`.
    /// </summary>
    private void hideLimitYouHuiBtn()
    {
        bool limit = _root.Modules["limitsale"].AsBool;
        int needLv = _root.getData("sg_switch", ModelLevel.LimitTuanGou)["needlevel"].AsInt;
        int lv = _root.UserInfo["level"].AsInt;
        if (!limit || (needLv - lv > 0))
        {
            Viewer.LimitYouHuiBtn.gameObject.SetActive(false);
        }
        else
        {
            Viewer.LimitYouHuiBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Exactly one of the two entry buttons is visible: `LoginRewardBtn` when the `loginreward`
    /// switch is on, otherwise `SignInBtn`.
    /// </summary>
    private void hideLoginRewardBtn()
    {
        bool limit = _root.Modules["loginreward"].AsBool;
        if (!limit )
        {
            Viewer.LoginRewardBtn.gameObject.SetActive(false);
            Viewer.SignInBtn.gameObject.SetActive(true);
        }
        else
        {
            Viewer.LoginRewardBtn.gameObject.SetActive(true);
            Viewer.SignInBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The gift button is visible only when `isHasVIPGift` is positive; zero or negative hides it.
    /// </summary>
    private void hideVIPGiftBtn()
    {
        if (SceneConfig.instance().isHasVIPGift <= 0)
        {
            Viewer.GiftBtn.gameObject.SetActive(false);
        }
        else
        {
            Viewer.GiftBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// team_fight_info , 军团战数据
    /// </summary>
    IEnumerator setArmyFightInfo()
    {
        // Yielding a plain value makes Unity resume this coroutine on the next frame, so
        // everything below runs one frame after `init`.
        yield return 1;
        JSONNode _info = _root.TeamFightInfo;
        M_PeopleInfo people = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        if (null != people)
        {
            // Subscribes the countdown callbacks; `Destroy` removes these same two delegates.
            people.ArmyFightTime += amryCountDown;
            people.LoginDaysTime += loginDaysCountDown;
        }
        
        if (_info != null  && !_root.json_is_null(_info))
        {
            if (_root.Modules["teamfight"].AsBool)
            {
                // In "prepare" the time label is left as-is for `amryCountDown` to fill; any other
                // status clears it. With no data, or with the `teamfight` switch off, both labels
                // are blanked.
                if (_info["status"].Value == "prepare")
                {
                    Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549);
                }
                else
                {
                    Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
                    Viewer.ArmyFightTimeTips.text = string.Empty;
                }
            }
            else
            {
                Viewer.ArmyFightTips.text = string.Empty;
                Viewer.ArmyFightTimeTips.text = string.Empty;
            }
        }
        else
        {
            Viewer.ArmyFightTips.text = string.Empty;
            Viewer.ArmyFightTimeTips.text = string.Empty;
        }
    }

    /// <summary>
    /// 军团战倒计时
    /// </summary>
    /// <param name="_state">状态</param>
    /// <param name="_time">数值</param>
    private void amryCountDown(string _state, int _time)
    {
        Viewer.ArmyFightTimeTips.text = StringUtil.getFormatTime(_time);
        if (_state == "prepare")
        {
            Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549);
        }
        else
        {
            Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
        }
    }

    /// <summary>
    /// 设置登录天数数据
    /// </summary>
    private void setLoginDaysInfo(EventData e)
    {
        JSONNode _info = _root.LoginDaysInfo;
        if (_info != null  && !_root.json_is_null(_info))
        {
            if (_root.Modules["opengift"].AsBool)
            {
                string status = _info["purplecard"]["status"].Value;
                if (status == "finished")
                {
                    Viewer.LoginDayCardBtn.gameObject.SetActive(false);
                }
                else if (status == "completed")
                {
                    Viewer.LoginDayCardTips.text = _root.getLanguageByCode(10327);
                }
            }
        }
    }

    /// <summary>
    /// 登录天数倒计时
    /// </summary>
    private void loginDaysCountDown(int _time)
    {
        Viewer.LoginDayCardTips.text = StringUtil.getFormatTime(_time);
    }

    /// <summary>
    /// Refreshes red dots and a few counter-driven buttons from `_root.RedModeulesInfo`. Each block
    /// runs only when its key's node is not null, and most dots turn on when the count is positive.
    /// </summary>
    public void redTipsInfo(EventData e)
    {
        //红点数据
        JSONNode _redInfo = _root.RedModeulesInfo;

        if (_redInfo["hero"] != null)
        {
            bool _islock = (_redInfo["hero"].AsInt > 0 ? true : false);
            Viewer.GeneralsRed.SetActive(_islock);
        }
        if (_redInfo["equip"] != null)
        {
            bool _islock = (_redInfo["equip"].AsInt > 0 ? true : false);
            Viewer.EquipRed.SetActive(_islock);
        }
        // Runs after the `equip` block and can override it: when equipment pieces exist,
        // `EquipRed` is set purely from whether any piece can be combined, replacing the server
        // value.
        show_EquipRedTip();	//升星符红点不从后端，有装备时 计算来显示红点
        if (_redInfo["pet"] != null)
        {
            bool _islock = (_redInfo["pet"].AsInt > 0 ? true : false);
            Viewer.PetRed.SetActive(_islock);
        }
        if (_redInfo["team"] != null)
        {
            bool _islock = (_redInfo["team"].AsInt > 0 ? true : false);
            Viewer.TeamRed.SetActive(_islock);
        }
        if (_redInfo["friend"] != null)
        {
            bool _islock = (_redInfo["friend"].AsInt > 0 ? true : false);
            Viewer.FriendRed.SetActive(_islock);
        }
        if (_redInfo["WonderfulActivityRed"] != null)
        {
            bool _islock = (_redInfo["WonderfulActivityRed"].AsInt > 0 ? true : false);
            Viewer.WonderfulActivityRed.SetActive(_islock);
        }
        if (_redInfo["mail"] != null)
        {
            bool _islock = (_redInfo["mail"].AsInt > 0 ? true : false);
            Viewer.MailRed.SetActive(_islock);
        }
        if (_redInfo["chat"] != null)
        {
            bool _islock = (_redInfo["chat"].AsInt > 0 ? true : false);
            Viewer.ChatRed.SetActive(_islock);
        }
        if (_redInfo["dailytask"] != null)
        {
            bool _islock = (_redInfo["dailytask"].AsInt > 0 ? true : false);
            Viewer.DailytaskRed.SetActive(_islock);
        }
        // One counter drives three objects: a positive value lights the dot, a negative value
        // (e.g. -1) hides `LoginDayBtn` and shows `MonthSigninBtn`, and 0 shows `LoginDayBtn` with
        // no dot.
        if (_redInfo["logindaysreward"] != null)
        {
            bool _islock =_redInfo["logindaysreward"].AsInt  > 0 ;
            Viewer.LogindaysRed.SetActive(_islock);
            //登录7天领取了 白金卡之后。。。领取之后  同7天登录图标
            _islock = _redInfo["logindaysreward"].AsInt < 0;
            Viewer.LoginDayBtn.gameObject.SetActive(!_islock);
            Viewer.MonthSigninBtn.gameObject.SetActive(_islock);
        }
        if (_redInfo["levelgiftreward"] != null)
        {
            bool _islock = (_redInfo["levelgiftreward"].AsInt > 0 ? true : false);
            Viewer.LevelgiftRed.SetActive(_islock);
        }
        if (_redInfo["successionsreward"] != null)
        {
            bool _islock = (_redInfo["successionsreward"].AsInt > 0 ? true : false);
            Viewer.SuccessionsRed.SetActive(_islock);
        }
        // Writes the same `WonderfulActivityRed` as the `WonderfulActivityRed` key above; when
        // both keys are present, this later `limitactivity` value wins.
        if (_redInfo["limitactivity"] != null)
        {
            bool _islock = (_redInfo["limitactivity"].AsInt > 0 ? true : false);
            Viewer.WonderfulActivityRed.SetActive(_islock);
        }
        if (_redInfo["reward"] != null) 
        {
            bool _islock = (_redInfo["reward"].AsInt > 0 ? true : false);
			Viewer.RewardCenterRed.SetActive(_islock);
			// The reward center button itself is visible only while its count is positive, so it
			// disappears together with its dot.
			Viewer.RewardCenter.gameObject.SetActive(_islock);
        }
        // A positive count lights the dot; the button is hidden only for a negative count, so 0
        // shows the button without a dot.
        if (_redInfo["limitrotary"] != null)
        {
            bool _islock = _redInfo["limitrotary"].AsInt > 0;
            Viewer.LimitLotteryRed.SetActive(_islock);
            _islock = _redInfo["limitrotary"].AsInt < 0;
            Viewer.LimitLottery.gameObject.SetActive(!_islock);
        }
        if (_redInfo["firstrecharge"] != null)
        {
            bool _islock = (_redInfo["firstrecharge"].AsInt > 0 ? true : false);
            Viewer.FirstRechargeRed.SetActive(_islock);
        }
        if (_redInfo["monthsignin"] != null)
        {
            bool _islock = (_redInfo["monthsignin"].AsInt > 0 ? true : false);
            Viewer.MonthSigninRed.SetActive(_islock);
        }
        if (_redInfo["growthplan"] != null)
        {
            bool _islock = (_redInfo["growthplan"].AsInt > 0 ? true : false);
			Viewer.GrowthRed.gameObject.SetActive(_islock);
        }
		if (_redInfo["secretshop"] != null)
		{
			bool _islock = (_redInfo["secretshop"].AsInt > 0 ? true : false);
			Viewer.MestryRed.SetActive(_islock);
		}

		// These dots are derived from local state rather than from a single key.
		ResolveCenterRedTip ();
		PlunderRedTip ();
		seventDayRedTip ();
		refreshMoreBtnRedDot ();
        //红点
        if (_redInfo["limitdiscount"] != null)
        {
            bool _islock = (_redInfo["limitdiscount"].AsInt > 0 ? true : false);
            Viewer.LimitTuanGouRed.SetActive(_islock);
        }
        if (_redInfo["limitsale"] != null)
        {
            bool _islock = (_redInfo["limitsale"].AsInt > 0 ? true : false);
            Viewer.LimitYouHuiRed.SetActive(_islock);
        }

        if( _redInfo["loginreward"] != null )
        {
            bool _islock = (_redInfo["loginreward"].AsInt > 0);
            Viewer.LoginRewardRed.SetActive(_islock);
        }
    }

	/// <summary>
	/// 更新 更多 按钮上的红点
	/// </summary>
    public void refreshMoreBtnRedDot()
	{
		//红点数据
		JSONNode _redInfo = _root.RedModeulesInfo;
		
		if (_redInfo["friend"].AsInt > 0 || _redInfo["mail"].AsInt > 0 )
		{
			Viewer.MoreRed.SetActive(true);
		}
		else 
		{
			Viewer.MoreRed.SetActive(false);
		}
	}

	/// <summary>
	/// 七日活动 红点
	/// </summary>
	public void seventDayRedTip()
	{
		// Uses the same `opentask` counter that `checkModelOpen` reads for button visibility; only
		// a positive value lights the dot.
		Viewer.SeventDayRed.SetActive(_root.RedModeulesInfo["opentask"].AsInt > 0);
	}

	/// <summary>
	/// 掠夺 红点
	/// </summary>
	public void PlunderRedTip()
	{
		// Lit when the combine data reports any treasure that can currently be combined.
		Viewer.PlunderRed.SetActive(_root.combineInfo.isHasCanCombineTreasure());
	}

	
	/// <summary>
	/// 分解中心 红点
	/// </summary>
	public void ResolveCenterRedTip()
	{
		List<Hero> heroes = _root.heroService.getAllUnlockedHeros();
		int star;
		int countHero = 0;
		foreach (Hero hero in heroes)
		{
			star = hero.getStars();
			if(hero.getType()<20 ){
				if( star == 3 || star == 4){
					if(hero.getForwardlevel() == 0 ){
						countHero++;
					}
				}
			}
		}

		List<Goods> goods = _root.BagDataInc.getUnusedGoodsByType(1);
		int countEquip = 0;
		foreach (Goods good in goods )
		{
			star = good.getStars();
			if( 3 <= star && star <= 5 )
			{
				countEquip ++ ;
			}
		}
		
		Viewer.ResolveCenterRed.SetActive(countHero>4||countEquip>4);
	}
    public void on_UserCenter_click(EventData e)
    {
        hideMoreBtnPanel();
        // Delegates to the platform SDK's user center instead of opening an MVC control.
        TGameSDK.showCenterTGameSDK();
    }

    public void on_FirstRechargeBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        // Opens the activity window, then selects activity "1" on its model. The cast result is
        // used without a null check, so this relies on `add_control_json` having registered
        // `C_WonderfulActivity`'s model by the time it returns. The same holds for the other
        // `returnActivity` handlers.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("1");
    }

    public void on_MonthGiftBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("16");
    }

    public void on_MonthSigninBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("7");
    }

    public void on_GrowthBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("2");
    }

    public void on_RankingBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        // The control is created here and registered under a fixed name; its model is then
        // configured with view flag false and ranking type 1 after registration.
        C_RankingWindow _ranking = new C_RankingWindow();
        _root.MVCManagerInc.add_control("C_RankingWindow", _ranking);
        Viewer.MoreBtnPanel.gameObject.SetActive(false);
        isShowingMoreBtn = false;
        _ranking.Modeler.setView(false);
        _ranking.Modeler.setRankingType(1);
    }

    /// <summary>
    /// Opens the generals window and clears its dot. Setting the `hero` counter to 0 keeps later
    /// `redTipsInfo` runs from relighting the dot until new data arrives. The equip, mail, chat and
    /// pet handlers follow the same pattern.
    /// </summary>
    public void on_GeneralsBtn_click(EventData _ED)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
        Viewer.GeneralsRed.SetActive(false);

        _root.RedModeulesInfo["hero"].AsInt = 0;
    }
    /// <summary>
    /// Takes no `EventData`, unlike most handlers. When the `equip` switch is off, it shows tip
    /// 10071 and opens nothing.
    /// </summary>
    public void on_EquipBagBtn_click()
    {
        hideMoreBtnPanel();
        if (!_root.Modules["equip"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        // Set before the bag control is created, so the bag opens with type 1.
        BagParam.bagType = 1;
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
        Viewer.EquipRed.SetActive(false);
        _root.RedModeulesInfo["equip"].AsInt = 0;
    }


    /// <summary>
    /// 装备 红点显示
    /// </summary>
    public void show_EquipRedTip()
    {
        List<Goods> GoodsList = new List<Goods>();
        GoodsList = _root.BagDataInc.getEquipPiece();
        if (null != GoodsList && GoodsList.Count > 0)
        {
            int _size = 0;
            foreach (Goods _goodsInfo in GoodsList)
            {
                if (_goodsInfo.getCount() >= _goodsInfo.getCombineneeds())
                {
                    _size++;
                }
            }
            Viewer.EquipRed.SetActive(_size > 0);
        }
    }

    /// <summary>
    /// Two gates run in order: the `signgift` switch (tip 10071 when off), then the system-open
    /// check; only when both pass does it open activity "33" and clear the succession dot.
    /// </summary>
    public void on_SignInBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["signgift"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        //签到
        if (SceneConfig.instance().checkSystemOpen(SystemType.Sign, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("33");
            Viewer.SuccessionsRed.SetActive(false);
        }
    }

    /// <summary>
    /// Gated by the `limitactivity` switch and opens activity "13"; it hides only the local dot and
    /// does not reset the `loginreward` counter.
    /// </summary>
    public void on_LoginRewardBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["limitactivity"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("13");
        Viewer.LoginRewardRed.SetActive(false);
    }

    public void on_RechargeBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        C_Recharge _recharge = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", _recharge);
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }

    /// <summary>
    /// Clears the local dot only; the `logindaysreward` counter is left unchanged, so a later
    /// `redTipsInfo` can relight it.
    /// </summary>
    public void on_LoginDayBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["opengift"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LoginDays"]);
        Viewer.LogindaysRed.SetActive(false);
    }

    public void on_LevelGiftBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["levelgift"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.LevelGift, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["LevelGift"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            Viewer.LevelgiftRed.SetActive(false);
        }
    }

    public void on_RefineBtn_click(EventData e)
    { 
        hideMoreBtnPanel();
        if (!_root.Modules["refund"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Refine, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Refine"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    public void on_MailBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["mail"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
        Viewer.MailRed.SetActive(false);
        _root.RedModeulesInfo["mail"].AsInt = 0;
    }
    public void on_ChatBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["chat"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.Chat, true))
        {
            C_Chat _chat = new C_Chat();
            _root.MVCManagerInc.add_control("C_Chat", _chat);
            Viewer.ChatRed.SetActive(false);
            _root.RedModeulesInfo["chat"].AsInt = 0;
        }
    }
    public void on_MenuBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Menu"]);
    }
    public void on_FriendBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["friend"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Friend"]);
        Viewer.FriendRed.SetActive(false);
    }

    public void on_FamousGeneralBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["star"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"], false);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            Viewer.StarGeneralRed.SetActive(false);
        }
    }
    /// <summary>
    /// Three gates, each ending the click with a tip: the `destiny` switch (10071), the required
    /// level from `StringUtil` (1017), then the system-open check.
    /// </summary>
    public void on_DestinyBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["destiny"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        int needLv = StringUtil.getModelNeedLevelById(ModelLevel.Destiny);
        if (needLv > _root.UserInfo["level"].AsInt)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Destiny, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Destiny"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            Viewer.DestinyRed.SetActive(false);
        }
    }

    public void on_PetBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["pet"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
            Viewer.PetRed.SetActive(false);
            _root.RedModeulesInfo["pet"].AsInt = 0;
        }
    }
    /// <summary>
    /// Players with a positive `team_id` go to their guild window. Everyone else goes to guild
    /// creation, whose model is given tag 1 right after it is added.
    /// </summary>
    public void on_GuildBtn_click()
    {
        hideMoreBtnPanel();
        if (!_root.Modules["team"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Army, true))
        {
            int teamID = _root.UserInfo["team_id"].AsInt;
            if (0 < teamID)
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
            }
            else
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
                (_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
            }

            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            Viewer.TeamRed.SetActive(false);
        }
    }
    public void on_TaskBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["dailytask"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.DailyQuest, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["NewTask"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    public void on_AstrologyBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["aster"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Astral, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Astrology"]);
            Viewer.AsterRed.SetActive(false);
        }
    }

	public void on_FightSoulBtn_click(EventData e)
	{
        hideMoreBtnPanel();
        if (!_root.Modules["fightsoul"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.WarSoul, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["HunterSoul"]);
        }
	}


    public void on_LimitLottery_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["limitrotary"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitLottery"]);
    }

    public void on_AdviceBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["AdviceGroup"]);
    }

    public void on_WonderfuActivityBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["limitactivity"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
    }


    public void on_RewardCenter_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["RewardCenter"]);
    }

    public void on_LimitTurnTableBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitWheel"]);
    }

    public void on_CrossWarBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["matchfight"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFight"]);
    }

    public void on_ClassWarBtn_click(EventData e)
    {
        hideMoreBtnPanel();
        if (!_root.Modules["campfight"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CampBattle"]);
    }

    public void on_SeventDay_click(EventData e)
    {
        hideMoreBtnPanel();
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.SeventDays, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["SeventDays"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    /// <summary>
    /// Toggles the more panel. Opening rewinds both tweens and plays them forward so every opening
    /// animates from the start; closing just deactivates the panel without animating.
    /// </summary>
    public void on_MoreBtn_click()
    {
        if (!isShowingMoreBtn )
        {
            Viewer.MoreBtnAlpha.ResetToBeginning();
            Viewer.MoreBtnScale.ResetToBeginning();
            Viewer.MoreBtnScale.PlayForward();
            Viewer.MoreBtnAlpha.PlayForward();

            Viewer.MoreBtnPanel.gameObject.SetActive(true);
            isShowingMoreBtn = true;
        }
        else 
        {
            Viewer.MoreBtnPanel.gameObject.SetActive(false);
            isShowingMoreBtn = false;
        }
    }

    /// <summary>
    /// Rewinds the tweens without playing them, so the next open starts from their beginning state.
    /// Most handlers call this first, so the panel closes whatever window they go on to open.
    /// </summary>
    private void hideMoreBtnPanel() 
    {
        Viewer.MoreBtnAlpha.ResetToBeginning();
        Viewer.MoreBtnScale.ResetToBeginning();

        Viewer.MoreBtnPanel.gameObject.SetActive(false);
        isShowingMoreBtn = false;
    }

    public void on_AtlasBtn_click()
    {
        hideMoreBtnPanel();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Atlas"]);
        (_root.MVCManagerInc.get_model("C_Atlas") as M_Atlas).setComeInType(1);
    }

    public void on_VIPPrivilege_click()
    {
        hideMoreBtnPanel();
        C_VIP _vip = new C_VIP();
        _root.MVCManagerInc.add_control("C_VIP", _vip);
    }

    /// <summary>
    /// Unlike the other gated handlers, it shows tip 10024 when the `snatch` switch is off.
    /// </summary>
    private void on_PlunderBtn_click()
    {
        hideMoreBtnPanel();
        if (!_root.Modules["snatch"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    private void on_MestryShopBtn_click()
    {
        hideMoreBtnPanel();
        if (SceneConfig.instance().checkSystemOpen(SystemType.SecretStore, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
            (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("6");
        }
    }

    private void on_RedCardBtn_click()
    {
        hideMoreBtnPanel();
        if (SceneConfig.instance().checkSystemOpen(SystemType.RedCard, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["RedCard"]);
        }
    }

    /// <summary>
    /// Bound to the panel's background, so a click outside the buttons closes the panel.
    /// </summary>
    private void on_MoreBtnBgClick_click()
    {
        hideMoreBtnPanel();
    }

    /// <summary>
    /// Does not close the more panel and has no module-switch check; only the system-open check
    /// gates it. The same holds for `on_LimitYouHuiBtn_click`.
    /// </summary>
    private void on_LimitTuanGouBtn_click()
    {
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.LimitTuanGou, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitTuanGou"]);
        }
    }

    private void on_LimitYouHuiBtn_click()
    {
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.LimitYouHui, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitYouHui"]);
        }
    }

    private void on_GetVipBtn_click()
    {
        C_FreeVIP _freeVIP = new C_FreeVIP();
        _root.MVCManagerInc.add_control("C_FreeVIP", _freeVIP);
        // The view is initialised explicitly after the control is registered.
        _freeVIP.Modeler.initView();
    }

	/// <summary>
	/// The argument is the visibility itself: true shows the get-VIP button, false hides it.
	/// </summary>
	public void hideGetVIPBtn(bool isShow)
	{
		Viewer.GetVipBtn.gameObject.SetActive(isShow);
	}



    /// <summary>
    /// Gated by the `store` switch, then the shop system-open check, before opening the shop.
    /// </summary>
    private void On_GashaponBtn_Click()
    {
        if (!_root.Modules["store"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    /// <summary>
    /// Opens the shop without any switch or open check and then selects tab index 2. `m` is used
    /// without a null check, so this relies on `C_Shop`'s model existing once `add_control_json`
    /// returns.
    /// </summary>
    public void on_GiftBtn_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
        M_Shop m = _root.MVCManagerInc.get_model ( "C_Shop" ) as M_Shop;
        m.SetTargetTabIndex ( 2 );
    }
}
