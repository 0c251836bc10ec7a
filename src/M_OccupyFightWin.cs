/*
 * Runs a post-battle result screen whose four buttons share one on_click switch, using the
 * selected point that getFileContent reads from the battle proxy model. FriendTeam sends an 18-20
 * request for the point's sender and hides the battle control and this view. The matching reply
 * opens a squad viewer; its close callback, or an error reply, rebuilds C_Battle and shows this
 * view again. viewOtherSquadListen ties each request to one reply.
 */
using UnityEngine;
using SimpleJSON;

public class M_OccupyFightWin : ModelBase {
	
	public V_OccupyFightWin Viewer;
	public C_OccupyFightWin Controler;
	
	JSONNode SelectPointData;
	
	int user_id;
	string minearea_id;
	
	bool viewOtherSquadListen = false;

	public void init()
	{
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FriendTeam")));
		Viewer.Replay.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Replay")));
		Viewer.Report.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Report")));
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Comfirm")));
		EventCenter.instance().asyn_add(this,"Php_18_20");
		EventCenter.instance().asyn_add(this,"Php_18_20_error");
	
	}
	public void getFileContent( JSONNode data )
	{
		SelectPointData   = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy ).SelectPointData;
		SetInfo();
	}
	
	public void SetInfo()
	{
		user_id = SelectPointData["send_user_id"].AsInt;
		minearea_id = SelectPointData["flying_id"];
		

		// Sender id 900001 gets a disabled FriendTeam button with a blue-tinted sprite.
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

		case "FriendTeam"		:
			// The id must be positive and must not equal 900001, so an id of 0 or 900001 does
			// nothing.
			if(user_id>0&&user_id!=900001){
			checkInfo();
			_root.MVCManagerInc.hide_control("C_Battle");
			Viewer.Self.SetActive(false);
			}
			break;
		case "Replay"			:
			// Replay hides this controller first and then asks the model registered as C_Battle to
			// replay.
			Controler.hide();
			M_Battle modeler_battle= _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			modeler_battle.replay();
			break;
		case "Report"			:
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			break;
		case "Comfirm"			:
			// Confirm opens the Mineral control from config and plays the main audio.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
			SceneConfig.instance().PlayMainAudio();
			break;
		}
	}
	
	
	void checkInfo()
	{	
		viewOtherSquadListen = true;
		
		JSONNode json_data=new JSONClass();
		json_data["code"]="18-20";	
		json_data["data"]=new JSONClass();
		json_data["data"]["user_id"]=user_id+"";
		_root.NetProxyInc.send_to_socket_php(json_data, true);	
	}
	
	public void Php_18_20(EventData e)
	{		
		// Handled only while a request from this model is pending; clearing the flag turns any
		// later reply into a no-op until FriendTeam is clicked again.
		if(!viewOtherSquadListen)return;
		viewOtherSquadListen = false;
		
		C_Squad VOS=new C_Squad();
		VOS.BuildViewOtherSquad();
		VOS.ViewOtherModeler.initData(e.Data as JSONNode);
		VOS.ViewOtherModeler.confirm = onViewOtherSquadClose;

		
	}
	public void Php_18_20_error(EventData e)
	{
		if(!viewOtherSquadListen)return;
		viewOtherSquadListen = false;
		onViewOtherSquadClose();
		
	}
	
	void onViewOtherSquadClose()
	{
		C_Battle VS=new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", VS);
		Viewer.Self.SetActive(true);
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_20");
	}
}
