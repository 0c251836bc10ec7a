/*
 * Requests the area list from the main server and sends the reply to the C_Login control.
 * login_last, login_select_area and register are called with one JSON entry. Each copies that
 * area's socket host, port and server URL into Config, then switches to the login or register
 * state, and those states read the values back from Config.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateMainServerGetAreaList : StateBase{
	
	public StateMainServerGetAreaList()
	{
	}
	
	public override void run()
	{
		http_request();
		// ConnectNum is stored as the string "0" each time this state runs.
		_root.Config["ConnectNum"] = "0";
	}
	
	private void http_request()
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "user/list"
			+ "?code=" + _root.NetDataPackInc.main_server_get_area_list();
		
		_root.NetProxyInc.http_request(http_url);
	}
	
	public override void http_response(EventData _ED)
	{
		var _ResponseData = SimpleJSON.JSONNode.Parse(_ED.Data as string);
		var _Code = _ResponseData["code"].AsInt;
		// Code 0 adds the AreaList controls and then sends the whole parsed response to C_Login;
		// any other code goes to the login error display.
		if(_Code == 0)
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
			_root.MVCManagerInc.send("C_Login","msg_area_data",_ResponseData as object);
		}
		else
		{
			_root.showLoginError(_Code);
		}
	}
	
	public virtual void login_last(SimpleJSON.JSONNode _UserJson)
	{
		// A last-login entry carries its area id under area_id, while an area-list entry uses id;
		// both end up in AreaId.
		_root.Config["UserId"] = _UserJson["user_id"];
		_root.Config["NickName"] = _UserJson["nickname"];
		_root.Config["AreaId"] = _UserJson["area_id"];
		_root.Config["AreaName"] = _UserJson["name"];
		_root.Config["SocketServer"] = _UserJson["sockethost"];
		_root.Config["Port"] = _UserJson["socketport"];
		_root.Config["AreaServerURL"] = _UserJson["url"];
		change(typeof(StateMainServerLoginArea));

	}
	
	public virtual void login_select_area(SimpleJSON.JSONNode _AreaJson)
	{
		_root.Config["UserId"] = _AreaJson["user_id"];
		_root.Config["NickName"] = _AreaJson["nickname"];
		
		_root.Config["AreaId"] = _AreaJson["id"];
		_root.Config["AreaName"] = _AreaJson["name"];
		_root.Config["SocketServer"] = _AreaJson["sockethost"];
		_root.Config["Port"] = _AreaJson["socketport"];
		_root.Config["AreaServerURL"] = _AreaJson["url"];
		change(typeof(StateMainServerLoginArea));
	}
	
	public virtual void register(SimpleJSON.JSONNode _AreaJson)
	{
		// register doesn't set UserId or NickName; StateMainServerRegisterArea later sets NickName
		// and takes UserId from its register response.
		_root.Config["AreaId"] = _AreaJson["id"];
		_root.Config["AreaName"] = _AreaJson["name"];
		_root.Config["SocketServer"] = _AreaJson["sockethost"];
		_root.Config["Port"] = _AreaJson["socketport"];
		_root.Config["AreaServerURL"] = _AreaJson["url"];
		change(typeof(StateMainServerRegisterArea));
	}
	
}
