/*
 * Puts a new connector for data.db on the root and starts its init coroutine. Any file response
 * then moves on to StateMainServerStep1, and the event data is not checked.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateConnectDB : StateBase
{
	public StateConnectDB()
	{
	}
	
	public override void run()
	{
		connect_db();
	}
	
	private void connect_db()
	{
		_root.ConnDBInc = new ConnDB();
		_root.ConnDBInc.DBFileName = "data.db";
		
		StartCoroutine(_root.ConnDBInc.init());
	}
	
	public override void file_response(EventData _ED)
	{
		change(typeof(StateMainServerStep1));
	}
}
