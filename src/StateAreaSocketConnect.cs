using UnityEngine;
using System;
using SimpleJSON;

/// <summary>
/// The game runs in this state: it opens the area socket, starts the game data load once
/// connected, and turns each incoming message into an EventCenter event. A reply whose result
/// is 0 raises Php_A_B; any other result raises Php_A_B_error and shows its sg_code text
/// (1012 and 1013 open the not-enough prompt instead). A server push raises Socket_A_B.
/// </summary>
public class StateAreaSocketConnect : StateBase
{
	public StateAreaSocketConnect()
	{
	}

	public override void run()
	{
		SceneConfig.instance().show_loading(true);
		_root.NetProxyInc.start_socket_connect();
	}

	public override void socket_connected()
	{
		SceneConfig.instance().hide_loading();
		_root.init();
	}

	public override void socket_disconnect()
	{
		SceneConfig.instance().hide_loading();
	}

	public override void socket_in(string _Head, string _Data)
	{
		string _Name = _Head.Substring(1).Replace("-", "_");
		JSONNode _Body = JSONNode.Parse(_Data);
		if (_Head[0] == 'S') {
			EventCenter.instance().asyn_send(this, "Socket_" + _Name, _Body);
			return;
		}
		SceneConfig.instance().hide_loading();
		int _Code = _Body["code"].AsInt;
		if (_Code == 0) {
			EventCenter.instance().asyn_send(this, "Php_" + _Name, _Body);
			return;
		}
		if (_Code == 1012 || _Code == 1013) {
			_root.MVCManagerInc.add_control("C_NotEnoughTips", new C_NotEnoughTips());
			(_root.MVCManagerInc.get_model("C_NotEnoughTips") as M_NotEnoughTips).setItemId(_Code);
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_Code));
		}
		EventCenter.instance().asyn_send(this, "Php_" + _Name + "_error", _Body);
	}

	/// <summary>
	/// Main-server replies during the game (the notice list) go to the loader while it exists.
	/// </summary>
	public override void http_response(EventData _ED)
	{
		InitGameData _Init = _root.GetComponent<InitGameData>();
		if (_Init != null) {
			_Init.http_response(_ED);
		}
	}
}
