/*
 * Sends the init request to the main server and routes the reply, kept in ServerReturnData. A
 * newer resource version starts a download once, and a versiondata object shows an upgrade prompt.
 * Otherwise, the beta-test, invite-code, maintenance and SDK login checks decide what happens. The
 * flow can ask for an invite code, show maintenance, wait for SDK login or go to
 * StateMainServerStep2. set_uin stores a uin, builds the SDK token table and also moves to
 * StateMainServerStep2.
 */
using System.Collections;
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateMainServerStep1 : StateBase
{
	public SimpleJSON.JSONNode ServerReturnData;
	public StateMainServerStep1()
	{
	}
	
	public override void run()
	{
		http_request();
        // The static flag is set before the call, so device info is requested at most once while
        // the flag stays true.
        if (!TGameSDK.IsDeviceInfo)
         {
            TGameSDK.IsDeviceInfo = true;
            TGameSDK.getDeviceInfo();
        }
	}
	
	private void http_request()
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "public/init/"
			+ "?code=" + _root.NetDataPackInc.main_server_step_1();
		
		_root.NetProxyInc.http_request(http_url);
	}
	
	public override void http_response(EventData _ED)
	{
		var _ResponseData = _ED.Data as string;
        // An empty body shows the login error panel and stops before parsing.
        if (_ResponseData.CompareTo(string.Empty) == 0)
        {
            _root.showNetError(M_CommonTipsPanel.PanelType.LoginError);
            return;
        }
		ServerReturnData = SimpleJSON.JSONNode.Parse(_ResponseData);
		var _Code = ServerReturnData["code"].AsInt;
		if(_Code == 0)
		{
			int _RemoteDataVersion = ServerReturnData["content"]["resversion"]["code"].AsInt;
			bool _IsInitGame = _root.Config["IsInitGame"].AsBool;
			int _LocalDataVersion = SceneConfig.instance().getDataVersion();
			
			// A download needs a higher remote version and IsInitGame still true, and clearing the
			// flag stops a later init reply from starting another. Example: remote 12, local 10,
			// flag true starts the download; remote 10, local 10 does nothing.
			if( _RemoteDataVersion>_LocalDataVersion && _IsInitGame == true)
			{
				_root.Config["IsInitGame"].AsBool = false;
				
				int version = ServerReturnData["content"]["resversion"]["code"].AsInt;
				string device_path = ServerReturnData["content"]["resversion"]["url"].Value;
				_root.loadFromServer(version, device_path);
			}
			_root.log(ServerReturnData["content"]["notice"]);
			// When versiondata is not a JSON object the login checks run; an object shows the
			// upgrade prompt instead.
			if((SimpleJSON.JSONNode)(ServerReturnData["content"]["versiondata"].AsObject) == null )
			{
				// During a beta test, a device with no stored invitecode (PlayerPrefs returns 0
				// for a missing key) goes to the invite code state first; otherwise the same
				// checks as the non-beta branch follow.
				if(ServerReturnData["content"]["betatest"]["status"].AsInt == 1)
				{	
					if(PlayerPrefs.GetInt("invitecode") == 0)
					{
						change(typeof(StateMainServerCheckInviteCode));
					}
					else
					{
						if(ServerReturnData["content"]["maintenance"]["status"].AsInt == 1)
						{
							_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
							string strMaintenance = (string)ServerReturnData["content"]["maintenance"]["content"];
							_root.showMaintenance(strMaintenance);
						}
						else
						{
							if(TGameSDK.IsLogined)
							{
								change(typeof(StateMainServerStep2));
							}
							else
							{
								// CanClickLoginTime is a delay in seconds: SDKLoginGame is cleared
								// now and setButtonEnable sets it again after the delay; a value
								// of 0 or less schedules nothing, so the flag stays false.
								int _ClickTime = _root.Config["CanClickLoginTime"].AsInt;
								_root.Config["SDKLoginGame"].AsBool = false;
								_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
								TGameSDK.loginTGameSDK();	
								if(_ClickTime > 0)
									Invoke("setButtonEnable",_ClickTime);
							}
						}
					}
				}
				else
				{
					if(ServerReturnData["content"]["maintenance"]["status"].AsInt == 1)
					{
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
						string strMaintenance = (string)ServerReturnData["content"]["maintenance"]["content"];
						_root.showMaintenance(strMaintenance);
					}
					else
					{
						if(TGameSDK.IsLogined)
						{
							change(typeof(StateMainServerStep2));
						}
						else
						{
							int _ClickTime = _root.Config["CanClickLoginTime"].AsInt;
							_root.Config["SDKLoginGame"].AsBool = false;
							_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
							TGameSDK.loginTGameSDK();	
							if(_ClickTime > 0)
								Invoke("setButtonEnable",_ClickTime);
						}
					}
				}
			}
			else
			{
				_root.log(_root.getLanguageByCode(10523));
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
				showUpgrade(ServerReturnData["content"]["versiondata"]);
			}
			
		}
		else
		{
            _root.showLoginError(_Code);
		}
		
	}
	
	private void setButtonEnable()
	{
		_root.Config["SDKLoginGame"].AsBool = true;	
	}
	
	
	public virtual void set_uin(string _Uin)
	{
		_root.Config["Uin"] = _Uin;		
		// The token table is replaced on each call and holds the uin and a fixed session id
		// string.
		TGameSDK.TokenNode = new System.Collections.Hashtable();
		TGameSDK.TokenNode.Add("Uin", _Uin);
		TGameSDK.TokenNode.Add("SessionId"	, "s02ls02-32d-2");
		change(typeof(StateMainServerStep2));
	}
	
	
	
	private void showUpgrade(SimpleJSON.JSONNode versiondata)
	{
		// The bracketed hex codes are NGUI color tags. The words newversion and packagesize in
		// upgradetext are replaced by colored values, and each value resets to white afterwards.
		// Example: "Get newversion" with newversion 2.1 becomes "[ffffff]Get [00ffff]2.1[ffffff]".
		string version =  "[00ffff]" + (string)versiondata["newversion"] + "[ffffff]";	
		string size =  "[ff00ff]" + (string)versiondata["packagesize"] + "[ffffff]"; 
		string tips =  "[ffffff]" + (string)versiondata["upgradetext"];
		tips = tips.Replace("newversion",version);
		tips = tips.Replace("packagesize",size);
		C_CommonTipsPanel ctp = new C_CommonTipsPanel();
		_root.MVCManagerInc.add_control("C_CommonTipsPanel", ctp );
		ctp.Modeler.setState(M_CommonTipsPanel.PanelType.Upgrade);
		ctp.Modeler.setTips(tips);
		ctp.Modeler.setUrl(versiondata["downloadurl"].Value);
	}
	
}
