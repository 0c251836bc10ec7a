using UnityEngine;
using System;

/// <summary>
/// Beta gate: shows the invite-code entry and sends each typed code to the main server. An
/// accepted code is kept in PlayerPrefs "invitecode" and Step1 runs again, now past the gate;
/// a refused one shows its sg_code text and the entry stays.
/// </summary>
public class StateMainServerCheckInviteCode : StateBase
{
	public StateMainServerCheckInviteCode()
	{
	}

	public override void run()
	{
		_root.MVCManagerInc.add_control("C_InviteCode", new C_InviteCode());
	}

	/// <summary>
	/// Called by M_InviteCode through _root.send. The path is not named in the source.
	/// </summary>
	public virtual void http_request(string _Code)
	{
		var http_url = (string)(_root.Config["MainServerURL"]) + "public/beatcode"
			+ "?code=" + _root.NetDataPackInc.main_server_beatcode(_Code);

		_root.NetProxyInc.http_request(http_url);
	}

	public override void http_response(EventData _ED)
	{
		var _ResponseData = _ED.Data as string;
		if (_ResponseData.CompareTo(string.Empty) == 0)
		{
			_root.showNetError(M_CommonTipsPanel.PanelType.LoginError);
			return;
		}
		var _Code = SimpleJSON.JSONNode.Parse(_ResponseData)["code"].AsInt;
		if (_Code == 0)
		{
			PlayerPrefs.SetInt("invitecode", 1);
			_root.MVCManagerInc.del_control("C_InviteCode");
			change(typeof(StateMainServerStep1));
		}
		else
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_Code));
		}
	}
}
