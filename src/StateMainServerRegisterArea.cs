/*
 * Shows the AreaRegister view, and register stores the chosen nickname and sends the register
 * request. On code 0 the returned user id is saved and the socket proxy is pointed at the server
 * from Config, which StateMainServerGetAreaList filled, before moving to StateAreaSocketConnect.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateMainServerRegisterArea : StateBase
{
	public StateMainServerRegisterArea()
	{
	}
	
	public override void run()
	{
		show_mvc();
	}
	
	private void show_mvc()
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaRegister"]);
	}
	
	public virtual void register(string _NickName)
	{
		_root.Config["NickName"] = _NickName;
		// IsCreateRole is set before the request and stays true on success; codes below 1010 reset
		// it to false.
		_root.Config["IsCreateRole"].AsBool = true;
		http_request();
	}
	
	
	private void http_request()
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "user/register"
			+ "?code=" + _root.NetDataPackInc.main_server_register_area();
		
		_root.NetProxyInc.http_request(http_url);
	}
	
	public override void http_response(EventData _ED)
	{
		///////////////////////////////////////////////
		//{"code":0,"content":{"user_id":10006}}
		///////////////////////////////////////////////
		var _ResponseData = _ED.Data as string;
		var _ResponseDataNode = SimpleJSON.JSONNode.Parse(_ResponseData);
		var _Code = _ResponseDataNode["code"].AsInt;
		if(_Code == 0)
		{
			_root.Config["UserId"] = _ResponseDataNode["content"]["user_id"];
			_root.NetProxyInc.SockProxy.Host = (string)_root.Config["SocketServer"];
			_root.NetProxyInc.SockProxy.Port = _root.Config["Port"].AsInt;
			change(typeof(StateAreaSocketConnect));
			
		}
		else if(_Code < 1010)
		{
			_root.Config["IsCreateRole"].AsBool = false;
            _root.showLoginError(_Code);
		}
		else //invite code error
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_Code));
		}
	}
	
}
