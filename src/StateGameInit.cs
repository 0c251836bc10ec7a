/*
 * Loads Config.json from streaming assets through the network proxy. The parsed response becomes
 * the root Config with IsCreateRole set false and IsInitGame set true, which StateMainServerStep1
 * later checks before a resource download. Then the SDK is initialized and the state moves to
 * StateLoadMVCConfig.
 */
using UnityEngine;
using System.IO;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateGameInit : StateBase
{
	public StateGameInit()
	{
	}
	
	public override void run()
	{
		load_config();
	}
	
	private void load_config()
	{
		string _FilePath = Path.Combine(Application.streamingAssetsPath, "Config.json");
		
		_root.NetProxyInc.file_load(_FilePath);
	}
	
	public override void file_response(EventData _ED)
	{
		_root.Config = SimpleJSON.JSONNode.Parse(_ED.Data as string);
		_root.Config["IsCreateRole"].AsBool = false;
		_root.Config["IsInitGame"].AsBool = true;
        TGameSDK.initTGameSDK();
		change(typeof(StateLoadMVCConfig));
	}
}
