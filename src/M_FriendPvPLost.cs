using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model for the friend duel loss screen: keeps the fight reply; confirming leaves the battle, as the
/// sibling result screens do.
/// </summary>
public class M_FriendPvPLost : ModelBase
{
	public V_FriendPvPLost Viewer;
	public C_FriendPvPLost Controler;
	private JSONNode ResultData;
	
	public void init()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
	}
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
	
	public void on_ConfirmBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Battle");
		SceneConfig.instance().PlayMainAudio();
	}
	
	public void Destroy()
	{
	}
}
