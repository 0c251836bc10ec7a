/*
 * Sends the area login request to the main server. On code 0 it points the socket proxy at the
 * SocketServer and Port stored in Config and moves to StateAreaSocketConnect; any other code shows
 * the login error.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateMainServerLoginArea : StateBase
{
    public StateMainServerLoginArea()
	{
	}
	
	public override void run()
	{
		http_request();
	}
	
	private void http_request()
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "user/login"
			+ "?code=" + _root.NetDataPackInc.main_server_login_area();
		
		_root.NetProxyInc.http_request(http_url);
	}
	
	public override void http_response(EventData _ED)
	{
		var _ResponseData = _ED.Data as string;
        // An empty body shows the offline panel and returns before any parsing.
        if (_ResponseData.CompareTo(string.Empty) == 0)
        {
            _root.showNetError(M_CommonTipsPanel.PanelType.Offine);
            return;
        }
		var _ResponseDataNode = SimpleJSON.JSONNode.Parse(_ResponseData);
		var _Code = _ResponseDataNode["code"].AsInt;
		if(_Code == 0)
		{
			// Host and port are set here because the socket connect state runs next and uses them.
			_root.NetProxyInc.SockProxy.Host = (string)_root.Config["SocketServer"];
			_root.NetProxyInc.SockProxy.Port = _root.Config["Port"].AsInt;
            _root.log(_root.Config["SocketServer"]);
            _root.log(_root.Config["Port"]);
			change(typeof(StateAreaSocketConnect));
		}
		else
		{
            _root.showLoginError(_Code);
		}
	}
	
}
