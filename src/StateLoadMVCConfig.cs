/*
 * Loads the MVC layout file and stores it as the root MVCConfig, then registers its Init controls
 * and moves on to StateConnectDB. Config must already be parsed, which StateGameInit does before
 * switching here.
 */
using UnityEngine;
using System.IO;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateLoadMVCConfig : StateBase
{
	public StateLoadMVCConfig()
	{
	}
	
	public override void run()
	{
		load_config();
	}
	
	private void load_config()
	{
		var _FileName = "MVC.json";
		// IsPrototype set to true picks MVC_Prototype.json; a false or missing value keeps
		// MVC.json.
		if( _root.Config["IsPrototype"].AsBool == true )
		{
			_FileName = "MVC_Prototype.json";
		}
		
		var _FilePath = Path.Combine(Application.streamingAssetsPath, _FileName);
		
		_root.NetProxyInc.file_load(_FilePath);
	}
	
	public override void file_response(EventData _ED)
	{
		_root.MVCConfig = SimpleJSON.JSONNode.Parse(_ED.Data as string);
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Init"]);
		change(typeof(StateConnectDB));
	}
	
}
