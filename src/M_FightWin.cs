/*
 * Shows the victory panel after a battle and then sends the player back to the module the battle
 * came from. getFileContent is the entry point for the result payload. It stores the fight
 * content, builds reward data, refreshes the purse, fills the reward icon list and experience bar,
 * and then calls SetInfo. SetInfo animates the reward counters and copies SelectPointData from the
 * battle proxy model. on_click reads both FightData and SelectPointData, so the confirm button
 * depends on getFileContent having run. The "code" string in SelectPointData decides, in both
 * SetInfo and on_click, which models are refreshed, which stars and modes show, and which module
 * config is reopened.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;

public class M_FightWin : ModelBase
{
    public V_FightWin Viewer;
    public C_FightWin Controler;

    /// <summary>
    /// Reward resource totals taken from RewardData in getFileContent. SetInfo reads its copper,
    /// herosoul and exp entries for the counters.
    /// </summary>
    JSONNode RewardInfo;
    /// <summary>
    /// Copied from the battle proxy model in SetInfo. Its "code" string selects the branches both
    /// there and in on_click.
    /// </summary>
    JSONNode SelectPointData;
    /// <summary>
    /// The result's "content" node, set in getFileContent. on_click reads its purse and invadedata
    /// entries, and SetInfo reads its winstars.
    /// </summary>
    JSONNode FightData;

    /// <summary>
    /// Each button passes an EventData whose Name is the case key that on_click switches on.
    /// </summary>
    public void init()
    {
        Viewer.ConfirmBtnClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ConfirmBtnClick")));
        Viewer.ShareBtnClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ShareBtnClick")));
        playMusicOrNot();
    }

    /// <summary>
    /// Stops the main background audio and enables the panel's UIPlaySound only when the music
    /// setting is on. The confirm branch in on_click restarts the main audio with PlayMainAudio.
    /// </summary>
    private void playMusicOrNot() 
    {
        SceneConfig.instance().StopMainAudio();
        bool isPlay = SceneConfig.instance().PlayMusic;
        if (isPlay)
        {
            (Viewer.fightWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
        }
        else
        {
            (Viewer.fightWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
        }
    }

    void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "ConfirmBtnClick":
                // Defaults to -1 for ShowLevelUpPanel. Only code "17-2" can change it to 0, and
                // only when _root.lastLevel differs from the level in the result purse.
                int bannerSpriteNumber = -1;
                SceneConfig.instance().PlayMainAudio();
                switch ((string)SelectPointData["code"])
                {
                    case "17-2":
                        // Both branches reopen DuplicateNode and then either run the copy-point
                        // story check (level unchanged) or set the banner value to 0. Only the
                        // invadedata branch also opens C_RebelBoss_Found and hands it that node.
                        if (FightData["invadedata"].Count > 0)
                        {
                            _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);

                            if (_root.lastLevel == FightData["purse"]["level"].AsInt)
                            {
                                (_root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint).check_story();
                            }
                            else
                            {
                                bannerSpriteNumber = 0;
                            }
                           
                            C_RebelBoss_Found rebelBossFound = new C_RebelBoss_Found();
                            _root.MVCManagerInc.add_control("C_RebelBoss_Found", rebelBossFound);
                            rebelBossFound.Modeler.setInfo(FightData["invadedata"]);
                        }
                        else
                        {
                            // Clears the flag that SetInfo used to skip the point refresh and to
                            // light a single star. The flag stays set when invadedata is present.
                            if (_root.isNewUserFight)
                            {
                                _root.isNewUserFight = false;
                            }
                            _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);

                            if (_root.lastLevel == FightData["purse"]["level"].AsInt)
                            {
                                (_root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint).check_story();
                            }
                            else
                            {
                                bannerSpriteNumber = 0;
                            }       
                        }
                        break;
                    case "17-3":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        // When this is the first clear, the C_FirstKO panel is added after
                        // DuplicateOther and receives both the fight content and the selected
                        // point.
                        bool isFirstFight = SelectPointData["isfirstfight"].AsBool;
                        if (isFirstFight)
                        {
                            C_FirstKO firstKo = new C_FirstKO();
                            _root.MVCManagerInc.add_control("C_FirstKO", firstKo);
                            firstKo.Modeler.setInfo(FightData, SelectPointData);
                        }
                        // The duplicate model may not be loaded, so the drop icon and
                        // remaining-count updates are guarded. Both updates are keyed by the
                        // point's index.
                        M_Duplicate modelDup = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
                        if (modelDup != null) 
                        {
                            modelDup.setEliteCopyHoardIcon(FightData["dropranditem"], SelectPointData["index"].AsInt);
                            modelDup.changeEliteCopyRemainCount(SelectPointData["index"].AsInt);
                        }
                        break;
                    case "17-4":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        break;
                    case "28-5":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
                        break;
                    case "33-2":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        (_root.MVCManagerInc.get_model("C_TrialTower") as M_TrialTower).isBattleReturn = true;
                        break;
                    case "33-7":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        break;
                    case "33-14":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);

                           // This trial-tower branch checks that the model exists before calling
                           // on_JYTZBtn_click. The "33-2" branch casts it without that check.
                           if (_root.MVCManagerInc.get_model("C_TrialTower") != null)
                           {
                               (_root.MVCManagerInc.get_model("C_TrialTower") as M_TrialTower).on_JYTZBtn_click();
                           }
                        
                        break;
                    case "36-30":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
                        break;
                    case "29-2":
                          _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "29-9":
                          _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "29-4":
                          _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "11-6":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
                        break;
                    case "42-2":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["RebelBoss"]);
                        (_root.MVCManagerInc.get_model("C_RebelBoss") as M_RebelBoss).setFightRecomeData(true, SelectPointData["data"]["bossindex"].AsInt);
                        break;
                }
                // Runs for every code, including codes without a case, so the level-up panel
                // always gets the result purse and the banner value chosen above.
                _root.ShowLevelUpPanel(FightData["purse"], bannerSpriteNumber, false);
                break;
            case "ShareBtnClick":
                // Only shows the localized tip for language code 10024. No other action is taken.
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
                break;
            default:;break;

        }
    }


    /// <summary>
    /// Order matters here. The old level must be read before RefreshPurse overwrites it, and
    /// RewardInfo must be set before SetInfo reads it.
    /// </summary>
    public void getFileContent(JSONNode data)
    {

        // Lets the copy-point model record its story data before the new result is applied. This
        // step is skipped when that model is not loaded.
        M_CopyPoint modelPoint = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;

        if (modelPoint != null)
        {
            (_root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint).recordCopyStroyData();
        }
        FightData = data["content"];
        JSONNode reward = data["content"]["rewards"];
        RewardData rewardObj = new RewardData();
        rewardObj.init(_root, reward);

        // The parsed reward lists are passed together with the raw itemlist and herolist nodes.
        // initList takes each goods quantity from itemlist at the same index.
        System.Collections.Generic.List<JSONNode> goods = rewardObj.getRewardItems();
        JSONNode _goods = data["content"]["rewards"]["itemlist"];
        System.Collections.Generic.List<JSONNode> heroLists = rewardObj.getRewardHeros();
        JSONNode _heros = data["content"]["rewards"]["herolist"];

        RewardInfo = rewardObj.getRewardResourceInfo();

        // Captured before RefreshPurse so that a level gain can be detected. For example,
        // lastLevel 9 and a refreshed user level of 10 turn on the LevelupT marker.
        int lastLevel = _root.lastLevel;
        _root.RefreshPurse(data["content"]["purse"], true);

        JSONNode userInfo = _root.UserInfo;
        int nowLevel = userInfo["level"].AsInt;
        if (nowLevel > lastLevel)
        {
            Viewer.LevelupT.active = true;
        }

        initList(heroLists, goods, _goods, _heros);

        int maxValue = userInfo["maxexp"].AsInt;
        int nowValue = userInfo["exp"].AsInt;
        // Fraction of the bar that is filled. For example, exp 300 of maxexp 1200 gives 0.25.
        Viewer.ExpPerValue.value = (float)nowValue / maxValue;

        // Called last because it needs RewardInfo from above. It also sets SelectPointData, which
        // on_click later uses.
        SetInfo(data);
        
    }

    /// <summary>
    /// Waits for the given time, then shows the arrow for each reward type that is above zero: slot
    /// 0 is copper, 1 is herosoul, 2 is exp.
    /// </summary>
    IEnumerator showArrowsObj(int copper, int herosoul, int exp, float time)
    {
        yield return new WaitForSeconds(time);

        if (copper > 0)
        {
            Viewer.ArrowObjs[0].SetActive(true);
        }

        if (herosoul > 0)
        {
            Viewer.ArrowObjs[1].SetActive(true);
        }

        if (exp > 0)
        {
            Viewer.ArrowObjs[2].SetActive(true);
        }
    }

    public void SetInfo(JSONNode ResultData)
    {
        // Each counter animates from 0 up to its reward amount.
        int copper = RewardInfo["copper"].AsInt;
        Viewer.GotSiviler.GetComponent<NumberChangeAnima>().setInfo(0, copper);

        int herosoul = RewardInfo["herosoul"].AsInt;
        Viewer.GotSoul.GetComponent<NumberChangeAnima>().setInfo(0, herosoul);

        int exp = RewardInfo["exp"].AsInt;
        Viewer.GotExp.GetComponent<NumberChangeAnima>().setInfo(0, exp);

        // The delay for the arrows comes only from the copper counter's DurationTime.
        StartCoroutine(showArrowsObj(copper, herosoul, exp, Viewer.GotSiviler.GetComponent<NumberChangeAnima>().DurationTime));

        int gender = _root.UserInfo["gender"].AsInt;
        Viewer.Level.text = (string)ResultData["content"]["purse"]["level"];
        // The texture is loaded under the key "UserIcon", which Destroy releases.
        Viewer.UserIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroUtil.getUserTextureName(gender), "UserIcon");

        // SelectPointData is first set here, so on_click only works after SetInfo has run.
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;

        // point stays an empty JSONClass and level stays 0 unless the "17-2" branch runs for a
        // fight that is not a new-user fight. For every other code, the star loop and mode switch
        // below fall back to these defaults.
        JSONNode point = new JSONClass();
        int amy = 0;
        int level = 0;
        switch ((string)SelectPointData["code"])
        {
            case "17-2":
                
                // New-user fights skip the point and duplicate refresh entirely. The last switch
                // lights a single white star for them instead.
                if (!_root.isNewUserFight)
                {
                    M_CopyPoint modelPoint = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
                    point = modelPoint.getPointData();
                    level = modelPoint.getDifficultyLevel();
                    modelPoint.refreshPointInfo(ResultData["content"]["pointlist"] as JSONArray);

                    M_Duplicate modelDup;
                    bool delModelDup = false;
                    // If no C_Duplicate controller is loaded, one is added just long enough for
                    // its model to take the copy list updates. The delModelDup flag ensures that
                    // only a controller created here gets deleted.
                    if (_root.MVCManagerInc.get_model("C_Duplicate") == null)
                    {
                        delModelDup = true;
                        C_Duplicate dceh = new C_Duplicate();
                        _root.MVCManagerInc.add_control("C_Duplicate", dceh);
                    }
                    modelDup = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
                    
                    JSONArray _copyList = ResultData["content"]["copylist"] as JSONArray;
                    // A missing or empty list leaves the duplicate data unchanged.
                    if (_copyList != null && _copyList.Count > 0)
                    {
                        modelDup.refreshCopyData(_copyList);
                    }

                    JSONArray _eliteCopyList = ResultData["content"]["elitecopylist"] as JSONArray;
                    if (_eliteCopyList != null && _eliteCopyList.Count > 0)
                    {
                        modelDup.refreshEliteCopy(_eliteCopyList);
                    }

                    if (delModelDup) _root.MVCManagerInc.del_control("C_Duplicate");
                }

               // The id is read with AsInt, so only an integer goes into the query text.
               string querySelect = "SELECT * FROM sg_point WHERE id = " + SelectPointData["point_id"].AsInt;
               setAmyName(querySelect);
               break;
            case "17-3":

               // The win star count is kept in amy and becomes the number of big stars that
               // playStarAnima animates.
               amy = FightData["winstars"].AsInt;
               
               M_Duplicate model = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
               model.refreshEliteData(ResultData["content"]["elitecopy"]);
               model.refreshEliteCopy(ResultData["content"]["elitecopylist"] as JSONArray);

               querySelect = "SELECT * FROM sg_point WHERE id = " + SelectPointData["elitecopy_id"].AsInt;
               setAmyName(querySelect);

               break;
            case "17-4":

               querySelect = "SELECT * FROM sg_activitycopy WHERE id = " + SelectPointData["activitycopy_id"].AsInt;
               setAmyName(querySelect);

               // For this code, the three counter texts are set to "0" after their animations were
               // started above. The level label uses UserInfo instead of the result purse.
               Viewer.GotSiviler.text = "0";
               Viewer.GotSoul.text = "0";
               Viewer.GotExp.text = "0";
             
               Viewer.Level.text = (string)_root.UserInfo["level"];
               
               JSONNode _activityCopyList = ResultData["content"]["activitycopylist"];
               if (_activityCopyList != null) (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshActivityCopy(_activityCopyList as JSONArray);
               break;
            case "28-5":
                break;
            case "33-2":
                Viewer.EnemyName.text = (string)SelectPointData["name"];
                break;
            case "33-7":
                Viewer.EnemyName.text = (string)SelectPointData["name"];
                break;
            case "33-14":
                Viewer.EnemyName.text = (string)SelectPointData["data"]["name"];
                break;

        }

        // 0 is also the default, so every code except the non-new-user "17-2" path turns on
        // FightModeSimple here. Code "33-14" turns it off again in the last switch.
        switch (level)
        {
            case 0:
                Viewer.FightModeSimple.active = true;
                break;
            case 1:
                Viewer.FightModeNormal.active = true;
                break;
            case 2:
                Viewer.FightModeHard.active = true;
                break;

        }

        // A star shows when the point's winstarN is 1, and it turns white only if passtimes has
        // more than N entries. For example, winstar0 and winstar1 set with one passtimes entry
        // give one white star, one star in its default color, and a hidden third.
        int passTimes = point["passtimes"].AsArray.Count;
        // Code "17-3" skips this loop; the last switch always shows all three stars for it.
        if (SelectPointData["code"] != "17-3")
        {
            for (int i = 0; i < 3; i++)
            {
                if (point["winstar" + i].AsInt == 1)
                {
                    Viewer.Stars[i].gameObject.SetActive(true);
                    if (passTimes > i)
                    {
                        Viewer.Stars[i].color = Color.white;
                    }
                }
                else
                {
                    Viewer.Stars[i].gameObject.SetActive(false);
                }
            }
        }


        // Runs after the loop so that these codes override the stars and mode chosen above.
        switch ((string)SelectPointData["code"])
        {
            case "17-2":
                if (_root.isNewUserFight)
                {
                    Viewer.Stars[0].gameObject.SetActive(true);
                    Viewer.Stars[0].color = Color.white;
                }
                break;
            case "17-3":
                Viewer.FightModeSimple.active = true;
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
                StartCoroutine("playStarAnima",amy);
                break;
            case "17-4": 
                Viewer.FightModeSimple.active = true;
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
                break;
            case "33-2":
                Viewer.FightModeSimple.active = true;
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
                break;
            case "33-7":
                Viewer.FightModeSimple.active = true;
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
                break;
            case "33-14":
              Viewer.FightModeSimple.active = false;
              Viewer.Stars[0].gameObject.SetActive(false);
              Viewer.Stars[1].gameObject.SetActive(false);
              Viewer.Stars[2].gameObject.SetActive(false);
                break;

        }

    }
    /// <summary>
    /// Fetches one row and puts its name column on EnemyName. If no row matches, the label keeps
    /// its previous text. The query is released in both cases.
    /// </summary>
    private void setAmyName(string querySelect)
    {
        SQLiteQuery QuerySelect = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
        if (QuerySelect.Step())
        {
            Viewer.EnemyName.text = QuerySelect.GetString("name");
        }
        QuerySelect.Release();
        QuerySelect = null;
    }

    /// <summary>
    /// Heroes are placed first as item0 to item(h-1), and goods continue from item(h), so names
    /// stay unique across both loops. For example, 2 heroes and 3 goods give item0 to item4.
    /// </summary>
    private void initList(System.Collections.Generic.List<JSONNode> heroLists, System.Collections.Generic.List<JSONNode> goodsLists, JSONNode _goods, JSONNode _heros)
    {
        int goodsCount = goodsLists.Count;
        Transform ListT = Viewer.RewardsLists.transform;
        for (int i = 0; i < heroLists.Count; i++)
        {
            JSONNode item = heroLists[i];
            Transform itemT = Instantiate(Viewer.RewardsItem) as Transform;
            itemT.name = "item" + i;
            itemT.parent = ListT;
            itemT.localPosition = Vector3.zero;
            itemT.localScale = Vector3.one;
            C_CommonIcon controllerCommonIcon = new C_CommonIcon();
            // Each instance gets its own C_CommonIcon controller built on it.
            controllerCommonIcon.Build(itemT.gameObject, this.transform);

            int starLvl = item["info"]["stars"].AsInt;

            // Heroes use icon type 4 and a fixed quantity text of "1".
            controllerCommonIcon.Modeler.setUIInfo(4, item["color"].AsInt, (string)item["icon"], (string)item["iconbg"], starLvl, (string)item["name"], "1", item["info"]);
        }
        for (int i = 0; i < goodsCount; i++)
        {
            JSONNode item = goodsLists[i];
            Transform itemT = Instantiate(Viewer.RewardsItem) as Transform;
            itemT.name = "item" + (i + heroLists.Count);
            itemT.parent = ListT;
            itemT.localPosition = Vector3.zero;
            itemT.localScale = Vector3.one;
            C_CommonIcon controllerCommonIcon = new C_CommonIcon();
            controllerCommonIcon.Build(itemT.gameObject, this.transform);

            int starLvl = item["info"]["stars"].AsInt;
            // The quantity is read from the raw itemlist node at the same index, so goodsLists and
            // itemlist have to be in the same order.
            controllerCommonIcon.Modeler.setUIInfo(item["type"].AsInt, item["color"].AsInt, (string)item["icon"], (string)item["iconbg"], starLvl, (string)item["name"], (string)_goods[i]["quantity"], item["info"]);
        }
        // Lays out all new children once, after both loops are done.
        Viewer.RewardsLists.Reposition();
    }

    /// <summary>
    /// For each of the first star big stars, waits a frame, rewinds both tweens, shows the star and
    /// plays the tweens, then after 0.3 seconds pulses the whole panel. For example, star 3 gives
    /// three pulses about 0.3 seconds apart.
    /// </summary>
    IEnumerator playStarAnima(int star) 
    {
        for (int i = 0; i < star; i++) 
        {
            yield return new WaitForEndOfFrame(); 
            Viewer.BigStars[i].GetComponent<TweenAlpha>().ResetToBeginning();
            Viewer.BigStars[i].GetComponent<TweenScale>().ResetToBeginning();

            Viewer.BigStars[i].SetActive(true);
            Viewer.BigStars[i].GetComponent<TweenScale>().PlayForward();
            Viewer.BigStars[i].GetComponent<TweenAlpha>().PlayForward();

            yield return new WaitForSeconds(.3f);
            wholePanelAnima();

        }
    }

    private void wholePanelAnima() 
    {
        Viewer.WholePanelAnima.ResetToBeginning();
        Viewer.WholePanelAnima.PlayForward();

    }

    /// <summary>
    /// Frees the texture that SetInfo loaded under the same key.
    /// </summary>
    public void Destroy()
    {
        SceneConfig.instance().ReleaseTexture("UserIcon");
    }

}
