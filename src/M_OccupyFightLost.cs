/*
 * Runs a post-battle result screen whose eight buttons share one on_click switch, and which also
 * listens for 18-20 reply and error events. getFileContent takes the selected point from the
 * battle proxy model and stores its sender id. FriendTeam sends an 18-20 request for that sender,
 * then hides the battle control and this view. The reply opens a squad viewer; closing it, like an
 * error reply, rebuilds C_Battle and shows this view again. viewOtherSquadListen pairs each
 * request with a single reply.
 */
using UnityEngine;
using SimpleJSON;

public class M_OccupyFightLost : ModelBase {
	
	public V_OccupyFightLost Viewer;
	public C_OccupyFightLost Controler;
	
	JSONNode SelectPointData;
	
	int user_id;
	string minearea_id;

	/// <summary>
	/// Set just before the 18-20 request is sent and cleared by the first reply or error handled;
	/// while it is false both handlers return at once, so a reply with no request pending from here
	/// is ignored.
	/// </summary>
	bool viewOtherSquadListen = false;
	
	
	public void init()
	{
		Viewer.WeaponStrengthen.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"WeaponStrengthen")));
		Viewer.RoleStrengthen.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"RoleStrengthen")));
		Viewer.GetNewRole.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"GetNewRole")));
		Viewer.RaisePet.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"RaisePet")));
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FriendTeam")));
		Viewer.FightReport.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FightReport")));
		Viewer.FightReplay.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FightReplay")));
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Comfirm")));
		EventCenter.instance().asyn_add(this,"Php_18_20");
		EventCenter.instance().asyn_add(this,"Php_18_20_error");
	}
	/// <summary>
	/// The data argument is not read; the point comes from the model registered as C_BattleProxy,
	/// which must exist when this runs, because the as-cast yields null otherwise.
	/// </summary>
	public void getFileContent( JSONNode data )
	{
		SelectPointData   = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy ).SelectPointData;
		SetInfo();
	}
	
	public void SetInfo()
	{
		user_id = SelectPointData["send_user_id"].AsInt;
		minearea_id = SelectPointData["flying_id"];
		

		// For sender id 900001 the FriendTeam UIButton component is disabled and its sprite is
		// tinted pure blue (0, 0, 1).
		if (user_id == 900001)
		{
			UIButton button=(Viewer.FriendTeam.GetComponent("UIButton") as UIButton);
			UISprite button_sprite=(Viewer.FriendTeam.GetComponent("UISprite") as UISprite);
			button.enabled = false;
			button_sprite.color = new Color(0, 0, 1);
		}
	}
	
	
	public void on_click(EventData e)
	{
		switch(e.Name)
		{
		case "WeaponStrengthen"		:
			// The first two buttons open EquipBag and Generals from MVCConfig with no checks.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
			break;
		case "RoleStrengthen"		:
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
			break;
		case "GetNewRole"			:
			if(SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
			}
			break;
		case "RaisePet"				:
			// When the pet module flag is false, tip 10071 is shown and nothing opens; otherwise
			// the system-open check decides, and opening PetMain also sets the pet entry of
			// RedModeulesInfo to 0.
			if(!_root.Modules["pet"].AsBool)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
				return;
			}
			if(SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
				_root.RedModeulesInfo["pet"].AsInt = 0;
			}
			break;
		case "FriendTeam"		:
			// Only a positive sender id sends the request; the battle control and this view stay
			// hidden until onViewOtherSquadClose restores them.
			if(user_id>0){
				checkInfo();
				_root.MVCManagerInc.hide_control("C_Battle");
				Viewer.Self.SetActive(false);
			}
			break;
		case "FightReport"		:
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			break;
		case "FightReplay"		:
			// This controller is hidden before the model registered as C_Battle replays.
			Controler.hide();
			M_Battle modeler_battle= _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			modeler_battle.replay();
			break;
		case "Comfirm"			:
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
			SceneConfig.instance().PlayMainAudio();
			break;
		}
	}
	
	
	void checkInfo()
	{	
		viewOtherSquadListen = true;
		
		// Request body is code 18-20 with data.user_id as a string, so user_id 42 is sent as "42".
		JSONNode json_data=new JSONClass();
		json_data["code"]="18-20";	
		json_data["data"]=new JSONClass();
		json_data["data"]["user_id"]=user_id+"";
		_root.NetProxyInc.send_to_socket_php(json_data, true);	
	}
	
	public void Php_18_20(EventData e)
	{		
		if(!viewOtherSquadListen)return;
		viewOtherSquadListen = false;
		
		// Builds a fresh squad viewer for each reply, loads the reply data into it and sets
		// onViewOtherSquadClose as its confirm callback.
		C_Squad VOS=new C_Squad();
		VOS.BuildViewOtherSquad();
		VOS.ViewOtherModeler.initData(e.Data as JSONNode);
		VOS.ViewOtherModeler.confirm = onViewOtherSquadClose;

		
	}
	
	void onViewOtherSquadClose()
	{
		// Registers a newly built C_Battle under that name and reactivates this view, undoing the
		// hiding done on FriendTeam.
		C_Battle VS=new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", VS);
		Viewer.Self.SetActive(true);
	}
	public void Php_18_20_error(EventData e)
	{
		// An error restores the screen the same way that closing the squad viewer does.
		if(!viewOtherSquadListen)return;
		viewOtherSquadListen = false;
		onViewOtherSquadClose();
	}
	
	/// <summary>
	/// Removes the Php_18_20 subscription that init added.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_20");
	}
}
