/*
 * Drives the guild build panel. It shows the player's purse, contribution and guild level, sends
 * donation requests, and tracks a four-box reward track whose fill follows the guild's build
 * score. init wires the buttons, registers the three server replies and then sends the "36-13"
 * info request. Each reply (Php_36_13 for info, Php_36_9 for a donation, Php_36_15 for a claimed
 * box) rewrites the member text, the build bar and the boxes from its payload. buildBoxData,
 * boxStatus and m_currentBoxId are shared between these replies and the box click, which needs a
 * reply to have arrived first.
 */
using UnityEngine;
using System.Text;
using SimpleJSON;

public class M_GuildBuild : ModelBase
{
    /// <summary>
    /// Full pixel width of the guild experience bar; setGuildExpProgress caps its fill at this
    /// value.
    /// </summary>
    const int GuildExpProgressWidth = 252;
    const int BuildProgressWidth = 520;
	public  V_GuildBuild       Viewer;
	public C_GuildBuild Controller;
    /// <summary>
    /// Bar width in pixels at which each box sits; index i pairs with buildBoxData[i].
    /// </summary>
    int[] BoxPos = new int[] {118 , 236 , 367 , 489};   //宝箱的位置
    /// <summary>
    /// Per-box state set by setTaskBoxStatus: 0 not yet claimable, 1 claimable, 2 already claimed.
    /// It is passed to the reward panel to set its button.
    /// </summary>
    private int[] boxStatus = new int[4];

    bool builded = false;
    /// <summary>
    /// Each setter animates from the stored width and score to the new ones, then stores the new
    /// ones. Because these start at 0, a first score of 0 returns early and leaves the widgets as
    /// they are.
    /// </summary>
    int oldWidth_build = 0;
    int oldScore_build = 0;
   
    int oldWidth_exp = 0;
    int old_Score_exp = 0;

    int old_Score_devote = 0;

    /// <summary>
    /// Box rows from the last info, donation or claim reply, read by the bar math and by
    /// on_Box_Open_click.
    /// </summary>
    JSONArray buildBoxData;
    /// <summary>
    /// Id of the box last opened, sent by send_to_Php_36_15 when its reward panel is confirmed.
    /// </summary>
    string m_currentBoxId;

	public M_GuildBuild()
	{
	}

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        for (int i = 0; i < Viewer.Btns.Length; i++) 
        {
            // Each button passes its index as the event name; on_build_click parses it back and
            // sends it as the donation index.
            Viewer.Btns[i].onClick.Add(new EventDelegate(this, "on_build_click", new EventData(this, i.ToString())));
        }

        for (int i = 0; i < Viewer.Box_Open.Length ; i++ )
        {
            Viewer.Box_Open[i].onClick.Add(new EventDelegate(this, "on_Box_Open_click", new EventData(this, i.ToString())));
        }

        for (int i = 0; i < Viewer.Box_Close.Length; i++ )
        {
            // Closed and open box sprites share one handler, so a box opens its panel in either
            // state.
            Viewer.Box_Close[i].onClick.Add(new EventDelegate(this, "on_Box_Open_click", new EventData(this, i.ToString())));
        }

        // Listeners are added before sendCode so that the "36-13" reply is caught.
        EventCenter.instance().asyn_add(this, "Php_36_13");
        EventCenter.instance().asyn_add(this, "Php_36_9");
        EventCenter.instance().asyn_add(this, "Php_36_15");
        initData();
        sendCode();

        (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(2);
    }

    /// <summary>
    /// Undoes the three registrations made in init.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_36_13");
        EventCenter.instance().remove(this, "Php_36_9");
        EventCenter.instance().remove(this, "Php_36_15");
    }
    
    public void initData()
    {
        // initData redraws from _root.UserInfo and _root.GuildInfo, so any caller that replaces
        // GuildInfo must do so first.
        Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
        Viewer.Gold.text = _root.UserInfo["gold"];
        Viewer.FightValue.text = _root.UserInfo["strength"].Value;
        
        setPersonalDevote(_root.GuildInfo["teammemberinfo"]["worth"].AsInt);

        int level = _root.GuildInfo["teaminfo"]["level"].AsInt;
        // The level-up row stores each requirement under "lv" plus the level, so a guild at level
        // 3 reads "lv4" as the experience needed next.
        JSONNode node = _root.getData("sg_levelup", M_GuildMain.levelUpIds[0]);
        if (null != node)
        {
            Viewer.NextLevelNeed.text = node["lv" + (level + 1).ToString()];
        }
        Viewer.GuildLv.text = level.ToString();
        setGuildExpProgress(_root.GuildInfo["teaminfo"]["exp"].AsInt, node["lv" + (level + 1).ToString()].AsInt);
    }
    
    //设置进度条的变化动态和当前积分
    void setBuildProgressAndScore(int newScore)
    {
        if (newScore == oldScore_build)
        {
            return;
        }

        // Finds the first box whose needexp is at least the score, then scales the score against
        // that box's pixel position. With needexp 100, 200, 300, 400 and a score of 150, box 0 is
        // passed and box 1 stops the loop. The width is then round(150 / 200 × 236) = 177. A score
        // above every box keeps the last box, so the width passes 489 and is held at 567 below.
        int needSocre = 0;
        int progressTotoalWidth = 0;
        for (int i = 0; i < buildBoxData.Count; i++)
        {
            needSocre = buildBoxData[i]["needexp"].AsInt;
            progressTotoalWidth = BoxPos[i];
            if (needSocre >= newScore)       //当前的积分要小于等于这个宝箱的所需积分    这个宝箱是可以获取的
            {
                break;
            }
        }

        int progressWidth = Mathf.RoundToInt((float)newScore / needSocre * progressTotoalWidth);
        if (progressWidth >= 567)
        {
            progressWidth = 567;
        }
        if (progressWidth < 0)
        {
            progressWidth = 0;
        }

        // Animate from the stored width and score, then keep the new values for the next call.
        Viewer.BuildProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth_build, progressWidth, true);
        Viewer.CurrentBuild.GetComponent<NumberChangeAnima>().setInfo(oldScore_build, newScore);
        oldWidth_build = progressWidth;
        oldScore_build = newScore;
    }

    void setGuildExpProgress(int newScore , int needScore)
    {
        if (newScore == old_Score_exp)
        {
            return;
        }
        
        // Fraction of the exp needed for the next level. For example, 50 of 200 gives round(0.25 ×
        // 252) = 63; values past the need are held at the full width.
        int progressWidth = Mathf.RoundToInt((float)newScore / needScore * GuildExpProgressWidth);
        if (progressWidth >= GuildExpProgressWidth)
        {
            progressWidth = GuildExpProgressWidth;
        }

        Viewer.GuildExpPic.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth_exp, progressWidth, true);
        Viewer.BulidExp.GetComponent<NumberChangeAnima>().setInfo(old_Score_exp, newScore);
        oldWidth_exp = progressWidth;
        old_Score_exp = newScore;
    }

    void setPersonalDevote(int devote)
    {
        // Equal values do nothing; otherwise the number animates from the last shown contribution.
        if (devote == old_Score_devote)
        {
            return;
        }

        Viewer.PersonalContribute.GetComponent<NumberChangeAnima>().setInfo(old_Score_devote, devote);
        old_Score_devote = devote;
    }

    void setBoxInfo(JSONArray jsonArray)
    {
        // Fills one slot per row in the reply. Each label shows that box's needexp, and its status
        // sets the icons.
        for (int i = 0; i < jsonArray.Count; i++)
        {
            Viewer.RewardBoxScores[i].text = jsonArray[i]["needexp"].Value;
            setTaskBoxStatus(i , jsonArray[i]["status"].Value);
        }
    }

    void setTaskBoxStatus(int whitchBox , string status)
    {
        // Any other status string leaves both the stored state and the icons unchanged.
        // "inprogress" only records 0 and keeps whichever icons are showing.
        if (status == "inprogress")  //进行中   不可领取的宝箱
        {
            boxStatus[whitchBox] = 0;
        }
        else if (status == "completed")  //可领取
        {
            boxStatus[whitchBox] = 1;
            Viewer.Box_Close[whitchBox].gameObject.SetActive(false);
            Viewer.Box_Open[whitchBox].gameObject.SetActive(true);
            Viewer.BoxEffects[whitchBox].gameObject.SetActive(true);
        }
        else if (status == "finished")  //已领取
        {
            boxStatus[whitchBox] = 2;
            Viewer.Box_Close[whitchBox].gameObject.SetActive(true);
            Viewer.Box_Open[whitchBox].gameObject.SetActive(false);
            Viewer.BoxEffects[whitchBox].SetActive(false);
        }
    }

    //仙盟捐赠
    void Php_36_9(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;

        // On a successful donation, every donate button is greyed. The new team and member info is
        // then stored before initData, so the redrawn level, exp and contribution use it.
        if (code == 0)
        {
            int btnCount = Viewer.Btns.Length;
            for (int i = 0; i < btnCount; i++)
            {
                Viewer.BtnColors[i].ChangeGrey();
            }
            JSONNode contentNode = (_v.Data as JSONNode)["content"];
            _root.GuildInfo["teaminfo"] = contentNode["teaminfo"];
            _root.GuildInfo["teammemberinfo"] = contentNode["teammemberinfo"];

            _root.RefreshPurse(contentNode["purse"] , false);
            initData();
            (_root.MVCManagerInc.get_model("C_GuildMain")as M_GuildMain).refreshUserInfo();

            JSONArray memberInfoArr = contentNode["teambuildlist"].AsArray;
            int totalNum = memberInfoArr.Count;
            StringBuilder stringBuilder = new StringBuilder(string.Empty);
            // Writes one line per teambuildlist entry using NGUI colour tags: the nickname in
            // yellow, a localized phrase, the donated exp in green, then a closing phrase.
            for (int i = 0; i < totalNum; i++)
            {
                stringBuilder.Append("[ffff00]");
                stringBuilder.Append(memberInfoArr[i]["userinfo"]["nickname"]);
                stringBuilder.Append("[ffffff]");
                stringBuilder.Append(_root.getLanguageByCode(10356));
                stringBuilder.Append("[00ff00]");
                stringBuilder.Append(memberInfoArr[i]["exp"]);
                stringBuilder.Append("[ffffff]");

                stringBuilder.Append("[ffffff]" + _root.getLanguageByCode(10357) + ".\n");
            }
            Viewer.BuildDynamic.text = stringBuilder.ToString();

            JSONNode buidlInfo = contentNode["teambuildinfo"];

            int newScore = buidlInfo["exp"].AsInt;
            setBuildProgressAndScore(newScore);

            // Shows the nums and members fields of teambuildinfo as "nums / members".
            Viewer.TodayBuildPerson.text = buidlInfo["nums"] + " / " + buidlInfo["members"];
         
            buildBoxData = contentNode["teambuilddata"] as JSONArray;
            setBoxInfo(buildBoxData);
        }
    }

    //仙盟捐赠信息
    void Php_36_13(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;

        // Reply to sendCode: redraws the member text and greys the buttons when builded is true.
        // buildBoxData is stored before the bar math because setBuildProgressAndScore reads it.
        if (code == 0)
        {
            JSONNode contentNode = (_v.Data as JSONNode)["content"];
            JSONArray memberInfoArr = contentNode["teambuildlist"].AsArray;
            int totalNum = memberInfoArr.Count;
            StringBuilder stringBuilder = new StringBuilder(string.Empty);
            for (int i = 0; i < totalNum; i++)
            {
                stringBuilder.Append("[ffff00]");
                stringBuilder.Append(memberInfoArr[i]["userinfo"]["nickname"]);
                stringBuilder.Append("[ffffff]");
                stringBuilder.Append(_root.getLanguageByCode(10356));
                stringBuilder.Append("[00ff00]");
                stringBuilder.Append(memberInfoArr[i]["exp"]);
                stringBuilder.Append("[ffffff]");

                stringBuilder.Append("[ffffff]" + _root.getLanguageByCode(10357) + ".\n");
            }
            Viewer.BuildDynamic.text = stringBuilder.ToString();

            builded = contentNode["builded"].AsBool;
            if (builded)
            {
                int btnCount = Viewer.Btns.Length;
                for (int i = 0; i < btnCount; i++)
                {
                    Viewer.BtnColors[i].ChangeGrey();
                }
            }

            buildBoxData = contentNode["teambuilddata"] as JSONArray;
            JSONNode buidlInfo = contentNode["teambuildinfo"];

            int newScore = buidlInfo["exp"].AsInt;
            setBuildProgressAndScore(newScore);

            Viewer.TodayBuildPerson.text = buidlInfo["nums"] + " / " + buidlInfo["members"];

            setBoxInfo(buildBoxData);
        }
    }

    public void Php_36_15(EventData e)
    {
        int status = (e.Data as JSONNode)["code"].AsInt;
        // Reply to a box claim: runs the same purse and guild refresh as a donation. It also opens
        // a reward window when rewards holds data.
        if (status == 0)
        {
            int btnCount = Viewer.Btns.Length;
            for (int i = 0; i < btnCount; i++)
            {
                Viewer.BtnColors[i].ChangeGrey();
            }

            JSONNode contentNode = (e.Data as JSONNode)["content"];
            _root.GuildInfo["teaminfo"] = contentNode["teaminfo"];
            _root.GuildInfo["teammemberinfo"] = contentNode["teammemberinfo"];

            _root.RefreshPurse(contentNode["purse"], false);
            (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refreshUserInfo();
            initData();

            //领取奖励
            JSONNode reward = contentNode["rewards"];
            // rewards is tested against the text "null" as read from its Value.
            if (reward.Value != "null")
            {
                RewardData rewardData = new RewardData();
                rewardData.init(_root, reward);
                Transform folder1 = Instantiate(Viewer.SignRewardPanel) as Transform;
                folder1.parent = SceneConfig.instance().NGUIRoot;//部件挂接
                folder1.localPosition = Vector3.zero; //本地坐标清零
                folder1.localScale = Vector3.one; //这个看情况 
                C_RewardWindow c_FestivalGet = new C_RewardWindow();
                _root.MVCManagerInc.add_control("C_RewardWindow", c_FestivalGet);
                c_FestivalGet.Build(folder1.gameObject, base.transform);
                c_FestivalGet.Modeler.setInfo(rewardData);
            }

            JSONNode buidlInfo = contentNode["teambuildinfo"];

            int newScore = buidlInfo["exp"].AsInt;
            setBuildProgressAndScore(newScore);

            Viewer.TodayBuildPerson.text = buidlInfo["nums"] + " / " + buidlInfo["members"];


            buildBoxData = contentNode["teambuilddata"] as JSONArray;
            setBoxInfo(buildBoxData);
        }
    }

    public void sendCode()
    {
        JSONNode node = new JSONClass();
        node["code"] = "36-13";
        node["data"] = new JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// Reached only through the confirm callback set in on_Box_Open_click; claims the box stored in
    /// m_currentBoxId.
    /// </summary>
    private void send_to_Php_36_15()
    {
        JSONClass node = new JSONClass();
        node["code"] = "36-15";
        node["data"] = new JSONClass();
        node["data"]["teambuild_id"] = m_currentBoxId;

        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    void on_close_click()
    {
        // Brings the guild main panel back, then removes this panel's controller.
        _root.MVCManagerInc.add_control("C_GuildMain", null);
        _root.MVCManagerInc.del_control("C_GuildBuild");
    }

    void on_build_click(EventData e)
    {
        int whitchBtnClick = int.Parse(e.Name);
        // Buttons with index above 2 (the fourth onward) need VIP 5; below that, a tip is shown
        // and no request is sent.
        if (whitchBtnClick > 2 && _root.UserInfo["vip"].AsInt < 5)
        {
            SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(10619), 5));
            return;
        }
        JSONNode node = new JSONClass();
        node["code"] = "36-9";
        node["data"] = new JSONClass();
        node["data"]["index"] = e.Name;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    void on_Box_Open_click(EventData e)
    {
        // The event name is the box index given in init.
        int whitchBox = int.Parse(e.Name);
        m_currentBoxId = buildBoxData[whitchBox]["id"].Value;

        Transform folder1 = Instantiate(Viewer.ShowBoxRewardPanelTrsf) as Transform;
        folder1.parent = SceneConfig.instance().NGUIRoot;//部件挂接
        folder1.localPosition = Vector3.zero; //本地坐标清零
        folder1.localScale = Vector3.one; //这个看情况 
        C_ShowBoxReward c_FestivalGet = new C_ShowBoxReward();
        _root.MVCManagerInc.add_control("C_ShowBoxReward", c_FestivalGet);
        c_FestivalGet.Build(folder1.gameObject, base.transform);

        // For the fourth box, rewarddata is rebuilt from its worth value before display. The
        // rebuilt value stays in buildBoxData until the next reply replaces it.
        if (whitchBox == 3)
        {
            buildBoxData[whitchBox]["rewarddata"] = "1|11|" + buildBoxData[whitchBox]["worth"].Value;
        }
        c_FestivalGet.Modeler.setInfo(buildBoxData[whitchBox]["rewarddata"] , 98);
        c_FestivalGet.Modeler.setPanelBtnState(boxStatus[whitchBox]);
        // Confirming in the panel sends the claim for the box id stored above.
        c_FestivalGet.Modeler.OnConfirmClick = send_to_Php_36_15;
    }
}
