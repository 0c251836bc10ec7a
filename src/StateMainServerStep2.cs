/*
 * Requests a token from the main server. On code 0 it stores the account id and session id in
 * Config, moves to StateMainServerGetAreaList and requests device info. Any other code shows the
 * login error.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateMainServerStep2 : StateBase
{
	public StateMainServerStep2()
	{
	}
	
	public override void run()
	{
		http_request();
	}
	
	private void http_request()
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "public/token"
			+ "?code=" + _root.NetDataPackInc.main_server_step_2();
		
		_root.NetProxyInc.http_request(http_url);
	}
	
	public override void http_response(EventData _ED)
	{
		var _ResponseData = _ED.Data as string;
		var _ResponseDataNode = SimpleJSON.JSONNode.Parse(_ResponseData);
		var _Code = _ResponseDataNode["code"].AsInt;
		if(_Code == 0)
		{
			_root.Config["AccountId"] = _ResponseDataNode["content"]["id"];	
			_root.Config["SessionId"] = _ResponseDataNode["content"]["sessionid"];	
			change(typeof(StateMainServerGetAreaList));
			// This call has no flag check, unlike the one in StateMainServerStep1, so device info
			// is requested on every successful token reply.
			TGameSDK.getDeviceInfo();
		}
		else
		{
			_root.showLoginError(_Code);
		}
	}
	
}
