/*
 * Handles a battle result panel's buttons and a request to view another player's squad. init wires
 * the buttons to on_click by name and registers the 18-20 reply handlers. getFileContent copies
 * user_id and IsMinera from the battle proxy's selected point. FriendTeam sends 18-20 and hides
 * the battle and this panel; the reply opens a C_Squad view whose confirm, like the error handler,
 * adds a fresh C_Battle and reshows the panel. viewOtherSquadListen keeps replies meant for other
 * requests from acting here.
 */
using UnityEngine;
using SimpleJSON;

public class M_CheckPvPWin : ModelBase
{
    public V_CheckPvPWin Viewer;
    public C_CheckPvPWin Controler;

    private JSONNode SelectPointData; 
    private int user_id;
    private int IsMinera;
    private bool viewOtherSquadListen;

    public void init()
    {
        Viewer.FriendTeam.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FriendTeam")));
        Viewer.Replay.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Replay")));
        Viewer.Report.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Report")));
        Viewer.Comfirm.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Comfirm")));
		// Registered by method name; the names must match the handlers below.
		EventCenter.instance().asyn_add(this, "Php_18_20");
		EventCenter.instance().asyn_add(this, "Php_18_20_error");
    }

    public void getFileContent(JSONNode data)
    {
        // The data argument is not read; the selected point comes from the C_BattleProxy model.
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
        SetInfo();
    }

    public void SetInfo()
    {
        user_id = SelectPointData["send_user_id"].AsInt;
        IsMinera = SelectPointData["IsMinera"].AsInt;
    }

    public void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "FriendTeam":
                // With user_id 0, for example before getFileContent has run, the click does
                // nothing.
                if (user_id > 0)
                {
					 checkInfo();
                     _root.MVCManagerInc.hide_control("C_Battle");
                     Viewer.Self.SetActive(false);
                }
                break;
            case "Replay":
                break;
            case "Report":
                break;
            case "Comfirm":
                // 0 opens Mail, 1 opens MineralMail, 2 deletes C_Battle; the main audio plays in
                // every case, including other values.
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
		// Armed before the send so that only the matching reply or error acts.
		viewOtherSquadListen = true;
		JSONNode Info = new JSONClass ();
		Info ["code"] = "18-20";
        Info ["data"] = new JSONClass();
		Info ["data"] ["user_id"] = user_id +string.Empty;
		_root.NetProxyInc.send_to_socket_php (Info, true);
	}
	
	public void Php_18_20(EventData e)
	{
		// A reply without a pending request is ignored; clearing the flag allows one handling per
		// request.
		if (!viewOtherSquadListen) 
		{ return; }
		viewOtherSquadListen = false;
		C_Squad  Squad_ViewOther = new C_Squad();
		Squad_ViewOther.BuildViewOtherSquad ();
		Squad_ViewOther.ViewOtherModeler.initData (e.Data as JSONNode);
		Squad_ViewOther.ViewOtherModeler.confirm=onViewOtherSquadClose ;
	}
	
	public void Php_18_20_error(EventData e)
	{
		if (!viewOtherSquadListen) 
		{ return; }
		viewOtherSquadListen = false;
		onViewOtherSquadClose();
	}
    
	/// <summary>
	/// Runs on squad-view confirm and on error: adds a new C_Battle controller and reactivates this
	/// panel.
	/// </summary>
	private void onViewOtherSquadClose()
	{
	     C_Battle   controler = new C_Battle();
         _root.MVCManagerInc.add_control("C_Battle", controler);
	     Viewer.Self.SetActive(true);
	}

    public void Destroy()
    {
        // Removes the Php_18_20 registration from init.
        EventCenter.instance().remove(this, "Php_18_20");
    }
}
