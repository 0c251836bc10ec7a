/*
 * Drives a battle result panel's buttons and a round trip to view another player's squad. init
 * wires each button to on_click by name and registers the Php_18_20 handlers. getFileContent
 * copies user_id and IsMinera from the battle proxy's SelectPointData; until it runs both stay 0.
 * Clicking FriendTeam sends request 18-20 and hides C_Battle and this panel. The reply opens a
 * C_Squad view whose confirm callback, like the error handler, adds a new C_Battle and shows the
 * panel again. viewOtherSquadListen lets only replies to this instance's own request act.
 */
using UnityEngine;
using SimpleJSON;

public class M_CheckPvPLost : ModelBase
{
    public V_CheckPvPLost Viewer;
    public C_CheckPvPLost Controler;

    private int user_id;
    private int IsMinera;
    private JSONNode SelectPointData;
    private bool viewOtherSquadListen;

    public void init()
    {
        Viewer.WeaponStrengthen.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "WeaponStrengthen")));
        Viewer.RoleStrengthen.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "RoleStrengthen")));
        Viewer.GetNewRole.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "GetNewRole")));
		// RaisePet may be absent from the view, so it is only wired when present.
		if(Viewer.RaisePet!=null)
			Viewer.RaisePet.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "RaisePet")));
        Viewer.FriendTeam.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FriendTeam")));
        Viewer.FightReport.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FightReport")));
        Viewer.FightReplay.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FightReplay")));
        Viewer.Comfirm.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Comfirm")));
        // Handlers are registered by method name, so renaming Php_18_20 or Php_18_20_error breaks
        // the link.
        EventCenter.instance().asyn_add(this, "Php_18_20");
        EventCenter.instance().asyn_add(this, "Php_18_20_error");
        
    }

    public void getFileContent(JSONNode data)
    {
        // The selected point comes from the model registered as C_BattleProxy; SetInfo then
        // extracts the two fields on_click depends on.
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
        SetInfo();
    }

    public void SetInfo()
    {
        // A user_id of 0 or less leaves FriendTeam inert; IsMinera selects Comfirm's destination.
        user_id = SelectPointData["send_user_id"].AsInt;
        IsMinera = SelectPointData["IsMinera"].AsInt;
    }

    public void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "WeaponStrengthen":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
                break;
            case "RoleStrengthen":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
                break;
            case "GetNewRole":
                if (SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
                {
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
                }
                break;
            case "RaisePet":
            	// With the pet module flag off, tip text 10071 is shown and nothing opens.
            	if(!_root.Modules["pet"].AsBool){
            		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            		return;
            	}
                if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
                {
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
                    // Opening the pet screen resets the pet entry of RedModeulesInfo to 0.
                    _root.RedModeulesInfo["pet"].AsInt = 0;
                }
                break;
            case "FriendTeam":
                // Only a positive user_id is requested. The battle is hidden and this panel
                // deactivated while the other squad is shown; onViewOtherSquadClose restores both.
                if (user_id > 0)
                {
                    checkInfo();
                    _root.MVCManagerInc.hide_control("C_Battle");
                    Viewer.Self.SetActive(false);
                }
                break;
            case "FightReport":
                break;
            case "FightReplay":
                break;
            case "Comfirm":
                // IsMinera picks the follow-up: 0 opens Mail, 1 opens MineralMail, 2 deletes
                // C_Battle; any other value opens nothing, but the main audio still plays.
                if (IsMinera == 0)
                {
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
                }
                else if (IsMinera == 1)
                {
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralMail"]);
                }
                else if (IsMinera == 2)
                {
                    _root.MVCManagerInc.del_control("C_Battle");
                }
                SceneConfig.instance().PlayMainAudio();
                break;
        }
    }

    private void checkInfo()
    {
        // Set before sending so that exactly the next 18-20 reply or error is handled by this
        // instance.
        viewOtherSquadListen = true;
        JSONNode Info = new JSONClass();
        Info["code"] = "18-20";
        Info["data"] = new JSONClass();
        // user_id goes as a string, e.g. 1234 becomes "1234".
        Info["data"]["user_id"] = user_id + string.Empty;
        _root.NetProxyInc.send_to_socket_php(Info, true);
    }

    public void Php_18_20(EventData e)
    {
        // Replies that arrive without a pending request are ignored. Clearing the flag means one
        // reply is handled per request.
        if (!viewOtherSquadListen)
        { return; }
        viewOtherSquadListen = false;
        C_Squad Squad_ViewOther = new C_Squad();
        Squad_ViewOther.BuildViewOtherSquad();
        Squad_ViewOther.ViewOtherModeler.initData(e.Data as JSONNode);
        // Confirming the squad view runs onViewOtherSquadClose, bringing the battle and this panel
        // back.
        Squad_ViewOther.ViewOtherModeler.confirm = onViewOtherSquadClose;
    }

    private void onViewOtherSquadClose()
    {
        // The battle is restored by adding a new C_Battle controller, then this panel is
        // reactivated.
        C_Battle controler = new C_Battle();
        _root.MVCManagerInc.add_control("C_Battle", controler);
        Viewer.Self.SetActive(true);
    }

    /// <summary>
    /// Takes the same restore path as closing the squad view, so a failed request still brings back
    /// the battle and this panel.
    /// </summary>
    public void Php_18_20_error(EventData e)
    {
        if (!viewOtherSquadListen)
        { return; }
        viewOtherSquadListen = false;
        onViewOtherSquadClose();
    }

    /// <summary>
    /// Removes the Php_18_20 registration made in init.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_18_20");
    }
}
