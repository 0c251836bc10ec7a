/*
 * Model for the cross-server tournament bracket panel, showing a match's final four, two finalists
 * and champion plus a round countdown. init binds the buttons and server-event listeners, then
 * sends request 47-1; its reply, Php_47_1, caches the matchinfo and userlist and sets the view by
 * match status. topFourInit, topTwoInit and topOneInit fill the bracket as a chain, each going
 * deeper only when the status says that stage is decided. The cached tmpMatchinfoInfo, userInfo
 * and match_id are shared by the button handlers, so the handlers rely on a 47-1 reply having
 * arrived. A once-per-second timer counts roundTime down and, when it runs out, re-requests 47-1
 * after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_CrossServerFightOver : ModelBase
{
    public V_CrossServerFightOver Viewer;
    public C_CrossServerFightOver Controler;
    /// <summary>
    /// Set from content.championuserinfo in each 47-1 reply; Socket_34_3 searches its final04user
    /// list.
    /// </summary>
    private JSONNode championInfo;
    private JSONNode player32Info;
    /// <summary>
    /// Attacker, defender and race of the bout last chosen in on_SeeFightDetails_click or
    /// on_prizes_click; fightType is "final02" for a semifinal and "final01" for the final.
    /// </summary>
    private int attackerId;
    private int defenderId;
    private string fightType;

    private int championId;
    private string pkStatus; 
    private int remainsTime;
    private string lastStatus;
    private string user_id;
    /// <summary>
    /// User ids by bracket slot: 0-3 hold the final four, 4-5 the two finalists, 6 the champion;
    /// topFourInit, topTwoInit and topOneInit fill them.
    /// </summary>
    private string[] usersID = new string[7];
    private JSONArray userInfo;
    /// <summary>
    /// The matchinfo object of the latest 47-1 reply; its final04user, final02user and final01user
    /// arrays hold the user ids of each bracket stage in slot order.
    /// </summary>
    private JSONNode tmpMatchinfoInfo;
    private JSONNode attackerInfo;
    private JSONNode defenderInfo;
    private string match_id;
    /// <summary>
    /// round and roundTime come from matchinfo; roundTime is the seconds left in the current round
    /// and is counted down locally by timerCount.
    /// </summary>
    private int round;
    private int roundTime;

    private JSONNode rewardInfo;
    private static Dictionary<string, int> jp;

    public M_CrossServerFightOver():base()
	{
	}

    /// <summary>
    /// Handlers are bound by method name, so Php_47_1, Php_47_3, Php_47_8 and each on_..._click
    /// name must match these strings exactly; the listeners are added before RequestPKInfo so the
    /// 47-1 reply has a receiver.
    /// </summary>
    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_47_1");
       
        EventCenter.instance().asyn_add(this, "Php_47_3");
        EventCenter.instance().asyn_add(this, "Php_47_8");

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        Viewer.refreshBtn.onClick.Add(new EventDelegate(this, "on_refreshBtn_click", new EventData(this, null)));
        Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
        Viewer.reportBtn.onClick.Add(new EventDelegate(this, "on_reportBtn_click", new EventData(this, null)));
        Viewer.PKDetailReviewBtn.onClick.Add(new EventDelegate(this, "on_PKDetailReviewBtn_click", new EventData(this, null)));
        Viewer.personalReward.onClick.Add(new EventDelegate(this, "on_personalReward_click", new EventData(this, null)));
        Viewer.prizesBtn.onClick.Add(new EventDelegate(this, "on_prizesBtn_click", new EventData(this, null)));
        // Each of the three details buttons carries its index as a string;
        // on_SeeFightDetails_click parses it back as 0 or 1 for a semifinal pair and 2 for the
        // final.
        for (int i = 0; i < 3; i++)
        {
            Viewer.SeeFightDetails[i].onClick.Add(new EventDelegate(this, "on_SeeFightDetails_click", new EventData(this,i.ToString())));
        }       
        for (int i = 0; i < 3; i++)
        {
            // The prize buttons use the same index scheme, read by on_prizes_click.
            Viewer.prizes[i].onClick.Add(new EventDelegate(this, "on_prizes_click", new EventData(this, i.ToString())));
        }

        RequestPKInfo();
    }

    /// <summary>
    /// Must unregister every name that init registers, using the same strings.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_47_1");

        EventCenter.instance().remove(this, "Php_47_3");
        EventCenter.instance().remove(this, "Php_47_8");
    }

    /// <summary>
    /// Asks for the current match state with code 47-1 and empty data; the reply arrives in
    /// Php_47_1, which rebuilds the whole panel, so this also serves as a full refresh.
    /// </summary>
    public void RequestPKInfo()
    {
        JSONNode _data = new JSONClass();
        
        _data["code"] = "47-1";
        _data["data"] = string.Empty;
        
        _root.NetProxyInc.send_to_socket_php(_data,true);
    }

    /// <summary>
    /// Looks up the received guess user among the first four ids of championInfo's final04user,
    /// keeping position 0 when none matches.
    /// </summary>
    public void Socket_34_3(EventData e)
    {
        JSONNode reciveInfo = (e.Data as JSONNode)["content"]["guessuserinfo"];
        int _id = reciveInfo["user_id"].AsInt;

        int index = 0;
        for (int i = 0; i < 4; i++)
        {
            if (championInfo["final04user"][i].AsInt == _id)
            {
                index = i;
                break;
            }
        }
    }

    /// <summary>
    /// Reply to the 47-3 request sent by on_refreshBtn_click; it changes nothing on the panel.
    /// </summary>
    public void Php_47_3(EventData e)
    {
    } 

    /// <summary>
    /// Opens the panel configured under PKPrepare.
    /// </summary>
    public void Socket_34_4(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
    }

    /// <summary>
    /// Reply to a 47-8 request from on_SeeFightDetails_click: opens the round-detail panel with the
    /// bout content, the cached matchinfo and userlist, then sets its page with typevalue 1 and
    /// curClassIndex 4.
    /// </summary>
    public void Php_47_8(EventData e)
    {
        JSONNode _data = e.Data as JSONNode;
        JSONNode _content = _data["content"];

        C_CrossServerRoundDetail PKRoundDetail = new C_CrossServerRoundDetail();
        _root.MVCManagerInc.add_control("C_CrossServerRoundDetail", PKRoundDetail);
        PKRoundDetail.Modeler.SetNeededInfo(_content, tmpMatchinfoInfo, userInfo);

        JSONNode _data1 = new JSONClass();
        _data1["typevalue"].AsInt = 1;
        _data1["curClassIndex"].AsInt = 4;
        PKRoundDetail.Modeler.SetClickTypePage(_data1);
    }

    /// <summary>
    /// Rebuilds the panel from a 47-1 reply: refreshes the top bar, hides the over banner, caches
    /// matchinfo fields, sets widgets by status, starts the countdown if needed and fills the
    /// bracket.
    /// </summary>
    public void Php_47_1(EventData e)
    {
        setTop();
        
        (Viewer.CompeteOver.gameObject as GameObject).SetActive(false);
        JSONNode _data = e.Data as JSONNode;
        JSONNode _content = _data["content"];

        // Cached for the button handlers and the bracket methods, which read it rather than the
        // reply.
        tmpMatchinfoInfo = _content["matchinfo"];
        match_id = (string)(_content["matchinfo"]["id"]);

        championInfo = (e.Data as JSONNode)["content"]["championuserinfo"];
        championId = _content["matchinfo"]["final01user"][0].AsInt;
        pkStatus = (string)(_content["matchinfo"]["status"]);
        lastStatus = pkStatus;
        player32Info = _content["matchinfo"]["final32user"];
        remainsTime = _content["matchinfo"]["remainseconds"].AsInt;
        userInfo = _content["userlist"] as JSONArray;
        round = _content["matchinfo"]["round"].AsInt;

        rewardInfo = _content["matchinfo"]["rewarddata"];
        roundTime = _content["matchinfo"]["roundremainseconds"].AsInt;
        // The status tells which stage is being fought: "final02" the semifinals, "final01" the
        // final, "end" a finished match; any other value leaves these widgets alone, but the timer
        // and bracket code below still run.
        switch (pkStatus)
        {
            case "final02":
                Viewer.CompeteContinue.gameObject.SetActive(true);
                // Branches are tried in order, so the third only fires for round 1 or lower with
                // no time left; e.g. round 1 with roundTime 0 fails the first test, fails round >
                // 1, passes the third and starts bringReslut.
                if (round == 1 && roundTime > 0)
                {
                    // During round 1 of the semifinals the prize buttons for both semifinal pairs
                    // show instead of their details buttons.
                    Viewer.SeeFightDetails[0].gameObject.SetActive(false);
                    Viewer.SeeFightDetails[1].gameObject.SetActive(false);
                    Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                    Viewer.prizes[0].gameObject.SetActive(true);
                    Viewer.prizes[1].gameObject.SetActive(true);
                    Viewer.prizes[2].gameObject.SetActive(false);
                }
                else if (round > 1)
                {
                    // After round 1 the semifinal bouts can be reviewed, so details buttons
                    // replace the prize buttons for both pairs.
                    Viewer.prizes[0].gameObject.SetActive(false);
                    Viewer.prizes[1].gameObject.SetActive(false);
                    Viewer.prizes[2].gameObject.SetActive(false);
                    Viewer.SeeFightDetails[0].gameObject.SetActive(true);
                    Viewer.SeeFightDetails[1].gameObject.SetActive(true);
                    Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                }
                else if (round < 4 && roundTime <= 0)
                {
                        StartCoroutine(bringReslut());
                }
                Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
                break;
            case "final01":
                Viewer.CompeteContinue.gameObject.SetActive(true);
                // In the final stage both semifinal connector lines get the finished sprite in
                // white.
                for (int i = 0; i < 2; i++)
                {
                    Viewer.lines[i].spriteName = "leitai_0001";
                    Viewer.lines[i].color = Color.white;
                }
                if (round == 1 && roundTime > 0)
                {
                    // Round 1 of the final: both semifinals can be reviewed and only the final's
                    // prize button is offered.
                    Viewer.SeeFightDetails[0].gameObject.SetActive(true);
                    Viewer.SeeFightDetails[1].gameObject.SetActive(true);
                    Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                    Viewer.prizes[0].gameObject.SetActive(false);
                    Viewer.prizes[1].gameObject.SetActive(false);
                    Viewer.prizes[2].gameObject.SetActive(true);
                }
                else if (round > 1)
                {
                    // Later rounds show every details button and hide the prize button at the same
                    // index.
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        Viewer.prizes[i].gameObject.SetActive(false);
                        Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                    }
                }
                else if (round < 4 && roundTime <= 0)
                {
                    StartCoroutine(bringReslut());
                }
                Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
                break;
            case "end":
                // A finished match marks all three lines, shows every details button and swaps the
                // continue widget for the over banner with text 10901.
                for (int i = 0; i < 3; i++)
                {
                    Viewer.lines[i].spriteName = "leitai_0001";
                    Viewer.lines[i].color = Color.white;
                    Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                }
                Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
                Viewer.CompeteContinue.gameObject.SetActive(false);
                ((Viewer.CompeteOver.transform).GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10901);
                Viewer.CompeteOver.gameObject.SetActive(true);
                break;
            default: break;

        }
        // IsInvoking keeps repeated 47-1 replies from stacking several timers; the first tick runs
        // at once and then every second.
        if (!IsInvoking("timerCount") && roundTime > 0)
        {
            InvokeRepeating("timerCount", 0f, 1f);
        }

        // The bracket is filled after the switch, so pkStatus is already set when topFourInit
        // decides how deep to go.
        topFourInit(_content["matchinfo"]["final04user"]);
    }

    /// <summary>
    /// Runs when a round's time is up: hides the continue widget, shows the over banner with text
    /// 10397, waits two seconds and sends 47-1 again so Php_47_1 redraws the next state.
    /// </summary>
    private System.Collections.IEnumerator bringReslut()
    {
        Viewer.CompeteContinue.active = false;
        ((Viewer.CompeteOver.transform).GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10397);
        Viewer.CompeteOver.active = true;
        yield return new WaitForSeconds(2);
        RequestPKInfo();
    }

    /// <summary>
    /// Fills slots 0-3 from the four ids in _data, in order, each with name, strength label and
    /// head picture, then continues to topTwoInit when pkStatus is "final01" or "end".
    /// </summary>
    public void topFourInit(JSONNode _data)
    {
        JSONNode _playerInfo;
        for (int i = 0; i < 4; i++)
        {
            // Each id is resolved against the cached userlist.
            _playerInfo = getPlayerInfoById(_data[i].AsInt);
            usersID[i] =  _playerInfo["user_id"].Value;
            Viewer.PlayersName[i].text = (string)_playerInfo["nickname"];
            Viewer.PlayersStrength[i].text = _root.getLanguageByCode(10906) + (string)_playerInfo["strength"];
            Viewer.PlayersName[i].transform.gameObject.SetActive(true);

            // A positive dress_id picks a costume head by dress and gender; otherwise the head
            // comes from the hero table via LoadHeadPicByHeroID.
            if (_playerInfo["dress_id"].AsInt > 0)
            {
                Viewer.PlayersPic[i].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(_playerInfo["dress_id"].AsInt, _playerInfo["gender"].AsInt, _root), "CrossServerFightOver");
            }
            else
            {
                Viewer.PlayersPic[i].mainTexture =  SceneConfig.instance().LoadTexture("DialogHead/" + this.LoadHeadPicByHeroID(_playerInfo["hero_id"].AsInt), "CrossServerFightOver");
            }
            Viewer.PlayersPic[i].MakePixelPerfect();
            // MakePixelPerfect sets the native size first, then this fixed scale shrinks it; the
            // champion slot uses 0.85 instead.
            Viewer.PlayersPic[i].transform.localScale = Vector3.one * 0.75f;
        }

        if (pkStatus == "final01" || pkStatus == "end")
        {
            topTwoInit();
        }
    }

    /// <summary>
    /// Marks both semifinal results and fills finalist slots 4 and 5; pair i is slots 2i and 2i+1,
    /// and its winner is final02user[i].
    /// </summary>
    public void topTwoInit()
    {
        var _data32 = tmpMatchinfoInfo["final04user"];
        var _data16 = tmpMatchinfoInfo["final02user"];

        for (int i = 0; i < 2; i++)
        {
            // The left player won when their id equals finalist i; e.g. final04user [11,22,33,44]
            // and final02user [22,33]: pair 0 is 11 against 22, so the right wins, and pair 1 has
            // 33 equal to 33, so the left wins.
            if (_data32[2 * i].AsInt == _data16[i].AsInt)
            {//左赢
                // The loser's picture is tinted blue (0,0,1,1) and the winner's reset to white,
                // with the win and lose badges set to match.
                Viewer.PlayersPic[2 * i + 1].color = new Color(0f,0f,1f,1f);
                Viewer.PlayersPic[2 * i].color = Color.white;
                Viewer.PlayersLose[2 * i].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i + 1].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i].gameObject.SetActive(true);
                Viewer.PlayersLose[2 * i + 1].gameObject.SetActive(true);
            }
            else
            {//右赢
                Viewer.PlayersPic[2 * i].color = new Color(0f,0f,1f,1f);
                Viewer.PlayersPic[2 * i + 1].color = Color.white;
                Viewer.PlayersLose[2 * i + 1].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i + 1].gameObject.SetActive(true);
                Viewer.PlayersLose[2 * i].gameObject.SetActive(true);
            }
        }
        JSONNode _playerInfo;
        for (int i = 0; i < 2; i++)
        {
            // Finalist i takes slot i + 4 and enables details button i, since that semifinal can
            // now be reviewed.
            _playerInfo = getPlayerInfoById(_data16[i].AsInt);
            this.usersID[i + 4] = _playerInfo["user_id"].Value;

            if (_playerInfo["dress_id"].AsInt > 0)
            {
                Viewer.PlayersPic[i + 4].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(_playerInfo["dress_id"].AsInt, _playerInfo["gender"].AsInt, _root), "CrossServerFightOver");
            }
            else
            {
                Viewer.PlayersPic[i + 4].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + this.LoadHeadPicByHeroID(_playerInfo["hero_id"].AsInt), "CrossServerFightOver");
            }
            Viewer.PlayersPic[i + 4].MakePixelPerfect();
            Viewer.PlayersPic[i + 4].transform.localScale = Vector3.one * 0.75f;

            Viewer.PlayersName[i + 4].text = (string)_playerInfo["nickname"];
            Viewer.PlayersStrength[i + 4].text = _root.getLanguageByCode(10906) + (string)_playerInfo["strength"];
            Viewer.PlayersName[i + 4].transform.gameObject.SetActive(true);
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
        }

        // topOneInit only runs once the match has ended.
        if (pkStatus == "end")
        {
            topOneInit();
        }
    }

    /// <summary>
    /// Settles the final: slots 4 and 5 get win or lose marks by comparing final02user[0] with the
    /// champion id final01user[0], then slot 6 shows the champion and details button 2 is enabled.
    /// </summary>
    public void topOneInit()
    {
        //左赢
        var _data16 = tmpMatchinfoInfo["final02user"];
        var _data08 = tmpMatchinfoInfo["final01user"];
        if (_data16[0].AsInt== _data08[0].AsInt)
        {
            Viewer.PlayersPic[5].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[4].color = Color.white;

            Viewer.PlayersLose[4].gameObject.SetActive(false);
            Viewer.PlayersWin[5].gameObject.SetActive(false);
            Viewer.PlayersWin[4].gameObject.SetActive(true);
            Viewer.PlayersLose[5].gameObject.SetActive(true);
        }
        else
        {
            Viewer.PlayersPic[4].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[5].color = Color.white;

            Viewer.PlayersLose[5].gameObject.SetActive(false);
            Viewer.PlayersWin[4].gameObject.SetActive(false);
            Viewer.PlayersWin[5].gameObject.SetActive(true);
            Viewer.PlayersLose[4].gameObject.SetActive(true);
        }
        JSONNode _data = getPlayerInfoById(_data08[0].AsInt);
        this.usersID[6] =  _data["user_id"].Value;

        if (_data["dress_id"].AsInt > 0)
        {
            Viewer.PlayersPic[6].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(_data["dress_id"].AsInt, _data["gender"].AsInt, _root), "CrossServerFightOver");
        }
        else
        {
            Viewer.PlayersPic[6].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + this.LoadHeadPicByHeroID(_data["hero_id"].AsInt), "CrossServerFightOver");
        }
        Viewer.PlayersPic[6].MakePixelPerfect();
        Viewer.PlayersPic[6].transform.localScale = Vector3.one * 0.85f;

        Viewer.PlayersName[6].text = (string)_data["nickname"];
        Viewer.PlayersStrength[6].text = _root.getLanguageByCode(10906) + (string)_data["strength"];
        Viewer.PlayersName[6].transform.gameObject.SetActive(true);
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;

        Viewer.Champion.gameObject.SetActive(true);
    }

    /// <summary>
    /// Linear search of the first 32 userlist entries for a matching user_id; returns null when
    /// none matches.
    /// </summary>
    private JSONNode getPlayerInfoById(int _id)
    {
        JSONNode _data;
        for (int i = 0; i < 32; i++)
        {
            _data = userInfo[i];
            if (_data["user_id"].AsInt == _id)
            {
                return _data;
            }
        }
        return null;
    }

    /// <summary>
    /// Opens the prepare panel from its config and brings its top bar up to date.
    /// </summary>
    public void on_ReturnBtn_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightPrepare"]);
        ((M_CrossServerFightPrepare)_root.MVCManagerInc.get_model("C_CrossServerFightPrepare")).setTop();
    }

    /// <summary>
    /// Sends 47-3 with the cached match_id; the reply goes to Php_47_3.
    /// </summary>
    public void on_refreshBtn_click(EventData e)
    {
        JSONNode _data = new JSONClass();
        _data["code"] = "47-3";
        _data["data"]["match_id"] = match_id;
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }

    /// <summary>
    /// Opens the silver pool panel; init binds no button to this handler.
    /// </summary>
    public void on_PKSilverPoolBtn_click(EventData e)
    {
        C_PKSilverPool controler = new C_PKSilverPool();
        _root.MVCManagerInc.add_control("C_PKSilverPool", controler);
    }
   
    /// <summary>
    /// Passes the rewarddata from the last 47-1 reply before the reward panel builds its items.
    /// </summary>
    public void on_PKRewardsBtn_click(EventData e)
    {
        C_CrossServerReward controler = new C_CrossServerReward();
        _root.MVCManagerInc.add_control("C_CrossServerReward", controler);
        controler.Modeler.SetRewardInfo(rewardInfo);
        controler.Modeler.SetItemData();
    }

    /// <summary>
    /// The report panel gets the matchinfo, match_id and type arguments 5, 4, 2 before it is asked
    /// to request its data, so the setters come first.
    /// </summary>
    public void on_reportBtn_click(EventData e)
    {
        C_CrossServerFightReoprt controler = new C_CrossServerFightReoprt();
        _root.MVCManagerInc.add_control("C_CrossServerFightReoprt", controler);
        controler.Modeler.SetNeedInfo(tmpMatchinfoInfo);
        controler.Modeler.Setmatch_id(match_id);
        controler.Modeler.SetType(5, 4, 2);
        controler.Modeler.ReportInfoRequest();
    }

    /// <summary>
    /// Opens the fight panel, then finds it by the GameObject name CrossServerFight to call
    /// setMark(0); this needs that object to exist once add_control_json returns.
    /// </summary>
    public void on_PKDetailReviewBtn_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFight"]);
        GameObject.Find("CrossServerFight").GetComponent<M_CrossServerFight>().setMark(0);
    }

    /// <summary>
    /// The reward panel is given match_id, the userlist and this model before it sends its request.
    /// </summary>
    public void on_personalReward_click(EventData e)
    {
        C_CrossServerFightReward controler = new C_CrossServerFightReward();
        _root.MVCManagerInc.add_control("C_CrossServerFightReward", controler);

        controler.Modeler.Setmatch_id(match_id);
        controler.Modeler.SetNeedInfo(userInfo, this);
        controler.Modeler.FightRewardRequest();
    }

    /// <summary>
    /// Copies strength, copper and gold from the global user info into the top bar; copper goes
    /// through copperTranslate for display.
    /// </summary>
    public void setTop()
    {
        var _data = _root.UserInfo;
        Viewer.Strength.text = (string)_data["strength"];
        Viewer.Copper.text = StringUtil.copperTranslate(_data["copper"].Value);
        Viewer.Gold.text = (string)_data["gold"];
    }

    /// <summary>
    /// Same pattern as the report panel: the prizes panel gets the userlist, matchinfo and this
    /// model, type 3, 4, 2, then requests its data.
    /// </summary>
    public void on_prizesBtn_click(EventData e)
    {
        C_CrossServerFightPrizes prizesControler = new C_CrossServerFightPrizes();
        _root.MVCManagerInc.add_control("C_CrossServerFightPrizes", prizesControler);
        prizesControler.Modeler.SetUserInfo(userInfo, tmpMatchinfoInfo, this);
        prizesControler.Modeler.SetType(3, 4, 2);
        prizesControler.Modeler.PrizesInfoRequest();
    }

    /// <summary>
    /// Resolves which bout a details button stands for, stores both players' records from the
    /// userlist, and sends 47-8 naming the match, race and attacker id; Php_47_8 then opens the
    /// detail view.
    /// </summary>
    public void on_SeeFightDetails_click(EventData e)
    {
        var _data32 = tmpMatchinfoInfo["final04user"];
        var _data16 = tmpMatchinfoInfo["final02user"];
        var _data08 = tmpMatchinfoInfo["final01user"];
        int _index = int.Parse(e.Name);

        if (_index == 0 || _index == 1)
        {
            // Index 0 or 1 selects the semifinal pair in slots 2i and 2i+1; e.g. index 1 gives
            // final04user[2] against final04user[3].
            attackerId = _data32[_index * 2].AsInt;
            defenderId = _data32[_index * 2 + 1].AsInt;
            fightType = "final02";
        }
        else if (_index == 2)
        {
            attackerId = _data16[0].AsInt;
            defenderId = _data16[1].AsInt;
            fightType = "final01";
        }
        // Scans the whole userlist so both players are found in one pass.
        for (int i = 0; i < userInfo.Count; i++)
        {
            if (attackerId == userInfo[i]["user_id"].AsInt)
            {
                attackerInfo = userInfo[i];
            }
            if (defenderId == userInfo[i]["user_id"].AsInt)
            {
                defenderInfo = userInfo[i];
            }
        }

        JSONNode _data = new JSONClass();
        _data["code"] = "47-8";
        _data["data"]["match_id"] = match_id;
        _data["data"]["race"] = fightType;
        _data["data"]["race_user_id"] = attackerId.ToString();
        _root.NetProxyInc.send_to_socket_php(_data, true);
    }

    /// <summary>
    /// Picks the bout the same way as on_SeeFightDetails_click, but instead of a request it opens
    /// the cheer panel with both players, the race and the match id.
    /// </summary>
    public void on_prizes_click(EventData e)
    {
        var _data32 = tmpMatchinfoInfo["final04user"];
        var _data16 = tmpMatchinfoInfo["final02user"];
        var _data08 = tmpMatchinfoInfo["final01user"];
        int _index = int.Parse(e.Name);

        if (_index == 0 || _index == 1)
        {
            attackerId = _data32[_index * 2].AsInt;
            defenderId = _data32[_index * 2 + 1].AsInt;
            fightType = "final02";
        }
        else if (_index == 2)
        {
            attackerId = _data16[0].AsInt;
            defenderId = _data16[1].AsInt;
            fightType = "final01";
        }
        for (int i = 0; i < userInfo.Count; i++)
        {
            if (attackerId == userInfo[i]["user_id"].AsInt)
            {
                attackerInfo = userInfo[i];
            }
            if (defenderId == userInfo[i]["user_id"].AsInt)
            {
                defenderInfo = userInfo[i];
            }
        }
        C_CrossServerFightCheer prizeControler = new C_CrossServerFightCheer();
        _root.MVCManagerInc.add_control("C_CrossServerFightCheer", prizeControler);

        prizeControler.Modeler.setInfo(attackerInfo, defenderInfo, fightType, (string)tmpMatchinfoInfo["id"]);
    }

    /// <summary>
    /// Reads the quanjiangpic column of the hero row with this id from the local SQLite database;
    /// with several rows the last one wins, with none the result stays empty.
    /// </summary>
    public string LoadHeadPicByHeroID(int hero_id)
    {
        string _result = string.Empty;

        string _SQLExpress = "SELECT * FROM sg_hero WHERE id = " + hero_id;
        SQLiteQuery _query = new SQLiteQuery(_root.ConnDBInc.DB, _SQLExpress);

        while (_query.Step())
        {
            _result = _query.GetString("quanjiangpic");
        }
        // Release frees the query once stepping is done.
        _query.Release();
        return _result;
    }

    /// <summary>
    /// Called each second by InvokeRepeating: shows roundTime, then decrements it, so a value of 3
    /// shows 3, 2, 1, 0 and the next tick finds -1, cancels the repeating calls and starts
    /// bringReslut.
    /// </summary>
    private void timerCount()
    {
            if (roundTime < 0)
            {
                // CancelInvoke with no name stops every Invoke on this component, which in this
                // class is only timerCount.
                CancelInvoke();
                StartCoroutine(bringReslut());
            }
            else if (roundTime >= 0)
            {
                Viewer.LeftTime.text = StringUtil.getFormatTime(roundTime);
                --roundTime;
            }
    }
}
