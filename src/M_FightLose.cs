/*
 * Drives the defeat screen. init wires five buttons to on_click, each tagged with a name string,
 * and then sets up the lose music. On the first defeat it also starts a guide and sends a flag to
 * the server. getFileContent takes the selected point and the battle record from the battle proxy
 * model and the fight result from its argument. It fills in the enemy name, the difficulty marker
 * and the stars according to the point's "code". When confirm is clicked, on_click switches on
 * that same code to open the screen the fight came from, so getFileContent must run before any
 * confirm click.
 */
using UnityEngine;
using SimpleJSON;


/******************************************
 * 战士 战斗失败界面
 ******************************************/
public class M_FightLose : ModelBase
{
    public V_FightLose Viewer;
    public C_FightLose Controler;

    /// <summary>
    /// Set by getFileContent from the battle proxy model; its "code" selects both the display
    /// branches there and the screen opened on confirm.
    /// </summary>
    private JSONNode SelectPointData;

    /// <summary>
    /// Battle record from the battle proxy model; only the "17-3" confirm branch reads it, through
    /// content.dropranditem.
    /// </summary>
    private JSONNode RecordJsonData;

    /// <summary>
    /// The "content" part of the fight result passed to getFileContent; only the "42-2" confirm
    /// branch reads it, through invadedata.
    /// </summary>
    private JSONNode FightData;

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // The string in each EventData comes back as e.Name in on_click, so it must match a case
        // label there; FamousHero sends "Shop", not its own name.
        Viewer.HeroStrength.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroStrength")));
        Viewer.EquipmentStrength.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "EquipmentStrength")));
        Viewer.FamousHero.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Shop")));
        Viewer.PetFeed.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "PetFeed")));
        Viewer.ConfirmBtnClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ConfirmBtnClick")));
        playMusicOrNot();

    }

    //检查是否有音乐播放
    void playMusicOrNot()
    {
        bool _playMusic = SceneConfig.instance().PlayMusic;
        //是播放状态，可以播放
        setIsFirstFightLost();
        // Enables or disables the UIPlaySound on fightLoseMusic, so that component plays only
        // while the music setting is on.
        if (_playMusic)
        {
            (Viewer.fightLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
        }
        else      //不能播放
        {
            (Viewer.fightLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
        }
    }

    /// <summary>
    /// 标记下战斗结束后是只第一次战败，如果是做第一次战败的引导
    /// </summary>
    void setIsFirstFightLost()
    {
        // The flag is 0 until the first defeat; setting it to 1 here keeps later defeats from
        // starting the guide or sending the request again.
        if (SceneConfig.instance().isFirstFightLost == 0)
        {
            SceneConfig.instance().checkGuide(SystemType.FirstFightLost);
            
            SceneConfig.instance().isFirstFightLost = 1;

            // Builds a request with code "11-8" whose data.config holds isfirstfightlost = "1",
            // and sends it through the socket proxy.
            JSONNode _config = new JSONClass();
            _config["isfirstfightlost"] = "1";

            JSONNode _jsonData = new JSONClass();
            _jsonData["code"] = "11-8";
            _jsonData["data"]["config"] = _config;

            _root.NetProxyInc.send_to_socket_php(_jsonData, true);
        }
    }

	/// <summary> 鼠标事件 </summary>
    void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "HeroStrength":      //将领培养
                    SceneConfig.instance().PlayMainAudio();
                    // Only this branch posts "checkNextNode" before opening the Generals screen.
                    EventCenter.instance().asyn_send(this, "checkNextNode", null);
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
                break;
            case "EquipmentStrength"://装备锻造
                    SceneConfig.instance().PlayMainAudio();
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
                break;
            case "Shop":        //商店购买
                // The click sound plays and the shop opens only when checkSystemOpen allows it;
                // otherwise the branch does nothing more.
                if (SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
                {
                    SceneConfig.instance().PlayMainAudio();
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
                }
                break;
                case "PetFeed"://喂养宠物
                // Opens no screen; it only shows the system tip for language entry 10024.
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
                break;
                case "ConfirmBtnClick"://提示确定按钮
                SceneConfig.instance().PlayMainAudio();
                // Codes with no case get the click sound and nothing else; some codes share one
                // screen (33-2 and 33-7, and 29-2, 29-9 and 29-4).
                switch ((string)SelectPointData["code"])
                {
                    case "17-2":                           //关卡
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
                        break;
                    case "17-3"://我的声望
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        // The M_Duplicate model is looked up under the key "C_Duplicate" after
                        // DuplicateOther opens; the point's index is written into dropranditem
                        // before the node is handed to both panel methods.
                        M_Duplicate _M_Duplicate = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
                        if (_M_Duplicate != null)
                        {
                            RecordJsonData["content"]["dropranditem"]["index"] = SelectPointData["index"];
                            _M_Duplicate.loadElitePushPanel(RecordJsonData["content"]["dropranditem"], SelectPointData["elitecopy_id"].Value);
                            _M_Duplicate.setEliteCopyHoardIcon(RecordJsonData["content"]["dropranditem"], SelectPointData["index"].AsInt);
                        }
                        (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).changeEliteCopyRemainCount(SelectPointData["index"].AsInt);
                        break;
                    case "17-4":                                //天命
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        break;
                    case "28-5":                                //竞技场
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
                        break;
                    case "33-2":                                //试练塔
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        break;
                    case "33-7":                                //试练塔
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        break;
                    case "29-2"://矿山
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "29-9"://矿山
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "29-4"://矿山
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;
                    case "11-6"://邮箱
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
                        break;
                    case "42-2"://转盘叛军进入战斗
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["RebelBoss"]);
                        (_root.MVCManagerInc.get_model("C_RebelBoss") as M_RebelBoss).setFightRecomeData(true, SelectPointData["data"]["bossindex"].AsInt);
                        // An invite control is created and registered, and given invadedata, only
                        // when invadedata.isshare is 0.
                        if(FightData["invadedata"]["isshare"].AsInt == 0)
                        {
                            C_RebelBoss_Invite _C_RebelBoss_Invite = new C_RebelBoss_Invite();
                            _root.MVCManagerInc.add_control("C_RebelBoss_Invite", _C_RebelBoss_Invite);
                            _C_RebelBoss_Invite.Modeler.setInfo(FightData["invadedata"]);
                        }
                        break;
                    case "33-14":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        // The button handler on the TrialTower model is called only if that model
                        // exists after the screen opens.
                        if ((_root.MVCManagerInc.get_model("C_TrialTower") != null))
                        {
                            (_root.MVCManagerInc.get_model("C_TrialTower") as M_TrialTower).on_JYTZBtn_click();
                        }
                        break;
                }
                break;
        }
    }

    public void getFileContent(JSONNode data)
    {
        bool noStars = false;
        // Both values come from the same battle proxy model that started the fight, so they
        // describe the point that was lost.
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
        RecordJsonData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).RecordJsonData;
        // Codes that set neither _showData nor _difficultyLevel leave an empty node here and a
        // difficulty of 0.
        JSONNode _showData = new JSONClass();
        FightData = data["content"];
        int _difficultyLevel = 0;
        string _code = (string)SelectPointData["code"];
        switch (_code)
        {
            case "17-2":
                {
                    M_CopyPoint _M_CopyPoint = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
                    // For "17-2" the name, star fields and difficulty come from the copy point
                    // model.
                    _showData = _M_CopyPoint.getPointData();
                    _difficultyLevel = _M_CopyPoint.getDifficultyLevel();
                    break;
                }
            case "17-3":
                (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshEliteData(data["content"]["elitecopy"]);
                break;
            case "17-4":
                break;
            case "28-5":
                //临时屏蔽封印
                break;
            case "33-2":
                {
                    // Both trial tower codes show the selected point's own data with difficulty 0
                    // and skip the star loop.
                    _showData = SelectPointData;
                    _difficultyLevel = 0;
                    noStars = true;
                    break;
                }
            case "33-7":
                {
                    _showData = SelectPointData;
                    _difficultyLevel = 0;
                    noStars = true;
                    break;
                }
            case "42-2":
                {
                    // "42-2" swaps the title sprite, resizes it to its native pixel size and then
                    // scales it by 1.4.
                    Viewer.LoseTitle.spriteName = "pk_0000_p";
                    Viewer.LoseTitle.MakePixelPerfect();
                    Viewer.LoseTitle.transform.localScale = new Vector3(1.4f, 1.4f, 0f);
                    break;
                }
        }
        Viewer.EnemyName.text = _showData["name"];
        // Only 0, 1 and 2 turn a marker on; any other value shows none, and no marker is ever
        // switched off here.
        switch (_difficultyLevel)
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
        if (noStars)
        {
        }
        else
        {
            // Star i is shown when winstar{i} is 1 and is tinted white when passtimes has more
            // than i entries. With winstar0=1, winstar1=1, winstar2=0 and one passtimes entry,
            // star 0 is shown and white, star 1 is shown untinted, and star 2 is hidden.
            int _smallPointCount = _showData["passtimes"].AsArray.Count;
            for (int i = 0; i < 3; i++)
            {
                if (_showData["winstar" + i].AsInt == 1)
                {
                    Viewer.Stars[i].gameObject.SetActive(true);
                    if (_smallPointCount > i)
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

        // This second switch runs after the star loop, so for these four codes it turns on the
        // simple marker and all three stars whatever the loop did.
        _code = (string)SelectPointData["code"];
        switch (_code)
        {
            case "17-3":
                Viewer.FightModeSimple.active = true;
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
                break;
            case "17-4":
                {
                    Viewer.FightModeSimple.active = true;
                    Viewer.Stars[0].gameObject.SetActive(true);
                    Viewer.Stars[1].gameObject.SetActive(true);
                    Viewer.Stars[2].gameObject.SetActive(true);
                    // The activity copy id is read with AsInt before it goes into the SQL text;
                    // when a row is found its name replaces the enemy name.
                    string sql = "SELECT * FROM sg_activitycopy WHERE id = " + SelectPointData["activitycopy_id"].AsInt;
                    SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
                    if (qr.Step())
                    {
                        JSONNode _resultData = qr.GetOneData();
                        Viewer.EnemyName.text = _resultData["name"];
                    }
                    // The query is released whether or not a row was found.
                    qr.Release();
                    qr = null;
                    break;
                }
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
        }
    }

    public void Destroy()
    { 
     
    }
}
