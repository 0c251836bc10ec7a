/*
 * Runs the guild dungeon list. init registers the "43-1", "43-2" and "43-13" replies, draws guild
 * stats and requests the list. The "43-1" reply adds a placeholder row for the dungeon after the
 * last listed one plus one row per teamcopylist entry, slides the first rows in, and shows fight
 * and assist counts. OnCopyPointOpen remembers the chosen entry and requests "43-2", whose reply
 * opens or refreshes the dungeon point panel. The add-times button requests more fights only once
 * the remaining count is zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;

public class M_GuildCopy : ModelBase
{
    public C_GuildCopy Controler;
	public V_GuildCopy Viewer;

    /// <summary>
    /// Row controllers in grid order; slot 0 holds the placeholder row.
    /// </summary>
    List<C_GuildCopyItem> itemList;
    /// <summary>
    /// teamcopy block from the last "43-1" or "43-13" reply, holding fight and assist counts; null
    /// until one of them arrives.
    /// </summary>
    JSONNode otherData;
    JSONArray teamcopylist;

    /// <summary>
    /// Entry chosen in OnCopyPointOpen, handed to the point panel when the "43-2" reply arrives.
    /// </summary>
    JSONNode selectNode;

    /// <summary>
    /// Number of rows filled so far; palyAnimation animates this many.
    /// </summary>
    int itemNum = 0;

    public M_GuildCopy()
	{
	}

    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_43_1");
        EventCenter.instance().asyn_add(this, "Php_43_13");
        EventCenter.instance().asyn_add(this, "Php_43_2");

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
        Viewer.AddFightTimesBtn.onClick.Add(new EventDelegate(this, "on_addtimes_click", new EventData(this, null)));

        itemList = new List<C_GuildCopyItem>();

        initData();
        sendCode();
        (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(7);
    }

    void on_return_click()
    {
        _root.MVCManagerInc.add_control("C_GuildMain", null);
        _root.MVCManagerInc.del_control("C_GuildCopy");
    }

    void on_addtimes_click(EventData e)
    {
        // Opens a confirm tip whose confirm action goes to on_Confirm_Click.
        Transform gratitude = Instantiate(Viewer.TipsPanel) as Transform;
        gratitude.parent = SceneConfig.instance().NGUIRoot;//部件挂接
        gratitude.localScale = new Vector3(1, 1, 1); //这个看情况
        gratitude.localPosition = new Vector3(0, 0, 0); //本地坐标清零
        TipPanel tPanel = gratitude.GetComponent<TipPanel>();
        tPanel.confirm = on_Confirm_Click;
        tPanel.init(_root.getLanguageByCode(10059), string.Format(_root.getLanguageByCode(11015), 25, 0, 0, 0));
    }

    void on_Confirm_Click()
    {
        // Does nothing until a reply has set otherData. While fights remain, a tip is shown
        // instead of a purchase request.
        if (null != otherData)
        {
            int remainfightnums = otherData["remainfightnums"].AsInt;

            if (0 < remainfightnums)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11016));
                return;
            }

            sendCodeAddFightTimes();
        }

    }

    void initnodelist()
    {
        // Walks teamcopylist from last to first, so the last entry sits right after the
        // placeholder. When the list already held more than i rows, the row at itemNum is reused;
        // otherwise a new row is cloned and named by itemNum. With one placeholder and three
        // entries, i runs 3, 2, 1, all at least 1, so rows named 1, 2, 3 show entries 2, 1, 0.
        int nodeNum = itemList.Count;
        int totalSecondDataNum = teamcopylist.Count;

        C_GuildCopyItem jueseItem;
        Transform tmpLabelItem;

        Transform cacheTransform = Viewer.Grid.transform;
        for (int i = totalSecondDataNum; i >= 1; i--)
        {
            if (i < nodeNum)
            {
                jueseItem = itemList[itemNum];
                jueseItem.Modeler.initData((JSONNode)teamcopylist[i - 1], _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
            }
            else
            {
                tmpLabelItem = Instantiate(Viewer.CopyItem) as Transform; //克隆  
                tmpLabelItem.parent = cacheTransform;//部件挂接
                tmpLabelItem.localScale = Vector3.one; //这个看情况 
                tmpLabelItem.gameObject.name = itemNum.ToString();
                jueseItem = new C_GuildCopyItem();
                jueseItem.Build(tmpLabelItem.gameObject, this.transform);

                jueseItem.Modeler.initData((JSONNode)teamcopylist[i - 1], _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
                itemList.Add(jueseItem);
            }
            itemNum++;
        }
    }

    void Php_43_1(EventData _v)
    {
        Debug.Log(_v.Data);
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode contentNode = (_v.Data as JSONNode)["content"];
            teamcopylist = contentNode["teamcopylist"].AsArray;

            // Used as the next dungeon when the list is empty; otherwise the table row of the last
            // entry gives next_teamcopy_id.
            string nextLevelId = "400102";
            if (0 < teamcopylist.Count)
            {
                JSONNode lastLevelNode = _root.getData("sg_teamcopy", teamcopylist[teamcopylist.Count - 1]["teamcopy_id"]);
                nextLevelId = lastLevelNode["next_teamcopy_id"];
            }

            // Slot 0 goes to the placeholder built below, so list rows start at 1.
            itemNum = 1;
            JSONNode nextNode = _root.getData("sg_teamcopy", nextLevelId);
            // The placeholder copies the row layout with zero counts and a passtime of -1; only
            // teamcopy_id comes from the table.
            JSONNode newNode = new JSONClass();
            newNode["id"] = "0";
            newNode["team_id"] = "0";
            newNode["user_id"] = "0";
            newNode["teamcopy_id"] = nextNode["id"];
            newNode["nums"] = "0";
            newNode["passtime"] = "-1";
            newNode["createtime"] = "0";
            newNode["teams"] = "0";

            C_GuildCopyItem jueseItem;
            Transform tmpLabelItem;

            Transform cacheTransform = Viewer.Grid.transform;
            tmpLabelItem = Instantiate(Viewer.CopyItem) as Transform; //克隆  
            tmpLabelItem.parent = cacheTransform;//部件挂接
            tmpLabelItem.localScale = Vector3.one; //这个看情况 
            tmpLabelItem.gameObject.name = "0";
            jueseItem = new C_GuildCopyItem();
            jueseItem.Build(tmpLabelItem.gameObject, this.transform);

            jueseItem.Modeler.initData((JSONNode)newNode, _root.GuildInfo["teaminfo"]["copylevel"].AsInt);
            itemList.Add(jueseItem);
            
            initnodelist();

            Viewer.Grid.repositionNow = true;
            // The grid starts to the left, and palyAnimation, run half a second later, moves each
            // row to x 640.
            Viewer.Grid.transform.localPosition = new Vector3(-640, 115, 0);

            base.Invoke("palyAnimation", 0.5f);

            otherData = contentNode["teamcopy"];
            Viewer.LeftTimes.text = string.Format("{0}/{1}", otherData["remainfightnums"].AsInt, otherData["maxfightnums"].AsInt);
            Viewer.AssistTimes.text = string.Format("{0}/{1}", otherData["remainhelpnums"].AsInt, otherData["maxhelpnums"].AsInt);
        }
    }
    
    void Php_43_2(EventData _v)
    {
        Debug.Log(_v.Data);

        // Skipped while a captain or member panel is registered, since both register under the
        // captain name. Otherwise the open point panel is refreshed or a new one is built.
        // selectNode must already have been set by OnCopyPointOpen.
        if (null == _root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain") as M_GuildCopyPoint)
        {
            M_GuildCopyPoint guildCopyPointModer = _root.MVCManagerInc.get_model("C_GuildCopyPoint") as M_GuildCopyPoint;
            if (null != guildCopyPointModer)
            {
                guildCopyPointModer.initData((_v.Data as JSONNode)["content"], selectNode);
            }
            else
            {
                Transform guildCopyPoint = Instantiate(Viewer.CopyPoint) as Transform;
                guildCopyPoint.parent = this.Viewer.transform;
                guildCopyPoint.localPosition = Vector3.zero;
                guildCopyPoint.localScale = Vector3.one;

                C_GuildCopyPoint c_BattleRounds = new C_GuildCopyPoint();
                _root.MVCManagerInc.add_control("C_GuildCopyPoint", c_BattleRounds);
                c_BattleRounds.Build(guildCopyPoint.gameObject, base.transform);
                c_BattleRounds.Modeler.initData((_v.Data as JSONNode)["content"], selectNode);
            }
        }
    }

    void Php_43_13(EventData _v)
    {
        Debug.Log(_v.Data);
        // Reply to the add-times request: updates the fight and assist counts and the purse
        // labels.
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode contentNode = (_v.Data as JSONNode)["content"];

            otherData = contentNode["teamcopy"];
            Viewer.LeftTimes.text = string.Format("{0}/{1}", otherData["remainfightnums"].AsInt, otherData["maxfightnums"].AsInt);
            Viewer.AssistTimes.text = string.Format("{0}/{1}", otherData["remainhelpnums"].AsInt, otherData["maxhelpnums"].AsInt);

            refreshPurse(contentNode["purse"]);
        }
    }

    public void refreshPurse( JSONNode purse )
    {
        // Coin and gold come from _root.UserInfo.
        Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
        Viewer.Gold.text = _root.UserInfo["gold"];
    }

    private JSONNode getSelectedNode(string teamcopy_id)
    {
        // Linear match on teamcopy_id; returns null when no entry matches, and that null is passed
        // on to the point panel.
        foreach (JSONNode node in teamcopylist)
        {
            string nodeId = node["teamcopy_id"];
            if (nodeId.Equals(teamcopy_id))
            {
                return node;
            }
        }
        return null;
    }

    //副本进入界面信息初始化
    public void OnCopyPointOpen(string teamcopy_id)
    {
        selectNode = getSelectedNode(teamcopy_id);
        
        JSONNode node = new JSONClass();
        node["code"] = "43-2";
        node["data"] = new JSONClass();
        node["data"]["teamcopy_id"] = teamcopy_id;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void OnCopyPoint_CaptainOpen(int teamsNum , JSONNode data)
    {
        // The captain and member views both use the CopyPoint_Captain prefab and register under
        // the same name; only the mode argument differs, 2 here and 1 for members.
        Transform folder1 = Instantiate(Viewer.CopyPoint_Captain) as Transform;
        folder1.parent = this.Viewer.transform;
        folder1.localPosition = Vector3.zero;
        folder1.localScale = Vector3.one;

        C_GuildCopyPoint c_BattleRounds = new C_GuildCopyPoint();
        _root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain", c_BattleRounds);
        c_BattleRounds.Build(folder1.gameObject, base.transform);

        //让界面更新
        c_BattleRounds.Modeler.catationInitData(data, 2, teamsNum);
    }

    public void OnCopyPoint_MemberOpen(int teamsNum, JSONNode data)
    {
        Transform folder1 = Instantiate(Viewer.CopyPoint_Captain) as Transform;
        folder1.parent = this.Viewer.transform;
        folder1.localPosition = Vector3.zero;
        folder1.localScale = Vector3.one;

        C_GuildCopyPoint c_BattleRounds = new C_GuildCopyPoint();
        _root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain", c_BattleRounds);
        c_BattleRounds.Build(folder1.gameObject, base.transform);

        //让界面更新
        c_BattleRounds.Modeler.catationInitData(data, 1, teamsNum);
    }

    //查看掉落物品
    public void OnCheckDropOpen(string copyid)
    {
        Transform folder1 = Instantiate(Viewer.RewardWindow) as Transform;
        folder1.parent = SceneConfig.instance().NGUIRoot;//部件挂接
        folder1.localPosition = Vector3.zero; //本地坐标清零
        folder1.localScale = Vector3.one; //这个看情况 
        C_RewardWindow c_RewardWindow = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", c_RewardWindow);
        c_RewardWindow.Build(folder1.gameObject, base.transform);
        c_RewardWindow.Modeler.setTitle(_root.getLanguageByCode(11008));

        JSONNode node = _root.getData("sg_teamcopy", copyid);

        if (null != node)
        {
            // Each dropinfo entry's first field becomes "3|id|1,", and the last comma is cut, so
            // ids 101 and 205 give "3|101|1,3|205|1".
            string itemid = node["dropinfo"];
            StringBuilder builder = new StringBuilder(string.Empty);
            string[][] items = StringUtil.str2Array(itemid);

            foreach (string[] item in items)
            {
                builder.Append(string.Format("3|{0}|1,", int.Parse(item[0])));
            }

            string itemst = builder.ToString();


            c_RewardWindow.Modeler.setInfo(itemst.Substring(0, itemst.Length - 1));
        }
    }
    
    //执行TweenPisition动画
    void palyAnimation()
    {
        // The first eight rows slide in over 0.15 s each, staggered by 0.1 s per index (row 3
        // starts at 0.3 s); later rows are placed at once.
        for (int i = 0; i < itemNum; i++)
        {
            if (i < 8)
            {
                TweenPosition tp = TweenPosition.Begin(itemList[i].Viewer.gameObject, 0.15f, new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0));
                tp.delay = 0.1f * i;
                tp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1.3330947f, 1.3330947f), new Keyframe(0.75942856f, 1.0123897f, 0.64079559f, 0.64079559f), new Keyframe(1f, 1f, -0.051503921f, -0.051503921f));
            }
            else
            {
                itemList[i].Viewer.transform.localPosition = new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0);
            }
        }
    }
    
    public void initData()
    {
        Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
        Viewer.Gold.text = _root.UserInfo["gold"];
        Viewer.PersonalContribute.text = _root.GuildInfo["teammemberinfo"]["worth"];

        int level = _root.GuildInfo["teaminfo"]["copylevel"].AsInt;
        // Same lookup as the build panel but with the copy level and levelUpIds[4]: copy level 2
        // reads "lv3".
        JSONNode node = _root.getData("sg_levelup", M_GuildMain.levelUpIds[4]);
        if (null != node)
        {
            Viewer.NextLevelNeed.text = node["lv" + (level + 1).ToString()];
        }

        Viewer.CopyLevel.text = string.Format("lv.{0}", level);
        Viewer.BulidExp.text = _root.GuildInfo["teaminfo"]["exp"];

       
    }

    public void sendCode()
    {
        JSONNode node = new JSONClass();
        node["code"] = "43-1";
        node["data"] = new JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void sendCodeAddFightTimes()
    {
        JSONNode node = new JSONClass();
        node["code"] = "43-13";
        node["data"] = new JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }
    
    public void Destroy()
    {
        // Undoes the three registrations made in init.
        EventCenter.instance().remove(this, "Php_43_1");
        EventCenter.instance().remove(this, "Php_43_13");
        EventCenter.instance().remove(this, "Php_43_2");

        SceneConfig.instance().ReleaseTexture("GuildCopy");
    }

}
