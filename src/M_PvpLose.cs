/*
 * Shows the defeat panel after a lost battle. It fills in both sides' names, icons and strength
 * and any fixed resource gain, and offers buttons to leave, view the enemy squad or open upgrade
 * modules. getFileContent calls SetInfo first, which stores the result and the battle proxy's
 * SelectPointData. The confirm handler and the enemy-squad request both rely on those values. The
 * enemy squad view opens from the asynchronous 18-20 response, gated by a flag that the button
 * sets.
 */
using UnityEngine;
using SimpleJSON;

public class M_PvpLose : ModelBase
{
    public V_PvpLose Viewer;
    public C_PvpLose Controler;
    private JSONNode SelectPointData;
    private JSONNode ResultData;
    private int enemyId;
    /// <summary>
    /// Set when this panel requests the enemy squad, so Php_18_20 reacts only after that request
    /// and only once.
    /// </summary>
    private bool viewOtherSquadListen;

    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_18_20");
        Viewer.SummonHeroBtn.onClick.Add(new EventDelegate(this, "on_SummonHeroBtn_click", new EventData(this, null)));
        Viewer.EnemyHerosBtn.onClick.Add(new EventDelegate(this, "on_EnemyHerosBtn_click", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
        Viewer.HeroStrength.onClick.Add(new EventDelegate(this, "on_HeroStrength_click", new EventData(this, null)));
        Viewer.EquipmentStrength.onClick.Add(new EventDelegate(this, "on_EquipmentStrength_click", new EventData(this, null)));
        Viewer.PetFeed.onClick.Add(new EventDelegate(this, "on_PetFeed_click", new EventData(this, null)));
        playMusicOrNot();
    }

    private void playMusicOrNot()
    {
        bool isPlay = SceneConfig.instance().PlayMusic;
        if (isPlay)
        {
            (Viewer.PvpLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
        }
        else
        {
            (Viewer.PvpLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
        }
    }

    public void Destroy()
    {
    }

    public void getFileContent(JSONNode data)
    {
        SetInfo(data);
        JSONNode resource = data["content"]["fixedresource"];
        // Uses the implicit string conversion; the literal "null" marks an absent resource node.
        // Returning here also skips the purse refresh and the enemy strength label.
        string _v = resource;
        if (_v == "null") return;
        Viewer.GotSilver.text = "+" + (string)resource["copper"];
        // A missing copper entry is shown as "+0", and the same applies to exp below.
        if (resource["copper"] == null)
        {
            Viewer.GotSilver.text = "+0"; 
        }
        Viewer.GotExp.text = "+" + (string)resource["exp"];
        if (resource["exp"] == null)
        {
            Viewer.GotExp.text = "+0";
        }

        _root.RefreshPurse(data["content"]["purse"], false);

        Viewer.EnemyFightPoint.text = (string)data["content"]["strengthdata"]["defender"];
    }

    public void SetInfo(JSONNode ResultData)
    {
        this.ResultData = ResultData;
        Viewer.MyName.text = (string)_root.UserInfo["nickname"];
        Viewer.MyFightPoint.text = (string)_root.UserInfo["strength"];

        int gender = _root.UserInfo["gender"].AsInt;
        Viewer.HeadIcons[0].spriteName = HeroUtil.getUserIconSpriteName(gender);
        Viewer.IconBgs[0].spriteName = HeroUtil.getUserIconBgColor(gender);

        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;

        // user_id is the default enemy id, and code "27-3" uses army_id instead. This id is the
        // one sent in the 18-20 request.
        enemyId = SelectPointData["user_id"].AsInt;
        switch ((string)SelectPointData["code"])
        {
            case "27-3":
                enemyId = SelectPointData["army_id"].AsInt;
                break;
            case "28-5":
                enemyId = SelectPointData["user_id"].AsInt;
                break;
        }

        Viewer.EnemyName.text = (string)SelectPointData["nickname"];
        gender = SelectPointData["gender"].AsInt;
        Viewer.HeadIcons[1].spriteName = HeroUtil.getUserIconSpriteName(gender);
        Viewer.IconBgs[1].spriteName = HeroUtil.getUserIconBgColor(gender);
    }

    public void on_ConfirmBtn_click(EventData e)
    {
        SceneConfig.instance().PlayMainAudio();
        // Codes without a case only restart the main audio.
        switch ((string)SelectPointData["code"])
        {
            case "27-3":
                // For "27-3", the truce countdown from the stored result is passed to the
                // TreasureRobList model after that module is added.
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
                (_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setRemainTime(ResultData["content"]["userinfo"]["truceremainseconds"].AsInt);
                break;
            case "28-5":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
                break;
            case "39-5":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
                break;
        }
        
    }

    public void on_EnemyHerosBtn_click(EventData e)
    {
        viewOtherSquadListen = true;
        JSONNode sendData = new JSONClass();
        sendData["code"] = "18-20";
        sendData["data"] = new JSONClass();
        sendData["data"]["user_id"] = enemyId.ToString();

        _root.NetProxyInc.send_to_socket_php(sendData, true);
    }

    private void Php_18_20(EventData _v)
    {
        // Ignores 18-20 events that arrive without this panel's own request, and clears the flag
        // so a repeated response opens nothing.
        if (!viewOtherSquadListen) return;
        viewOtherSquadListen = false;
        C_Squad SquadInc = new C_Squad();
        SquadInc.BuildViewOtherSquad();
        SquadInc.ViewOtherModeler.initData(_v.Data as JSONNode);
        SquadInc.ViewOtherModeler.confirm = onVieweOtherSquadClose;
    }

    private void onVieweOtherSquadClose()
    {

    }

    public void on_HeroStrength_click(EventData e)
    {
        SceneConfig.instance().PlayMainAudio();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
    }
    public void on_EquipmentStrength_click(EventData e)
    {
        BagParam.bagType = 1;
        SceneConfig.instance().PlayMainAudio();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
    }

    public void on_PetFeed_click(EventData e)
    {
        // Checks the pet module flag first, showing the tip for language code 10071 if it fails,
        // and then checkSystemOpen. On success, the pet entry in RedModeulesInfo is reset to 0.
        if (!_root.Modules["pet"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
            _root.RedModeulesInfo["pet"].AsInt = 0;
        }
    }

    void on_SummonHeroBtn_click()
    {
        // Runs the same two checks for the store module. After the Shop opens, a checkNextNode
        // event is sent asynchronously.
        if (!_root.Modules["store"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
            EventCenter.instance().asyn_send(this, "checkNextNode");
        }
    }
}
