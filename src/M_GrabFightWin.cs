using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model for the grab fight win screen: keeps the fight reply; confirming leaves the battle, as the
/// sibling result screens do.
/// </summary>
public class M_GrabFightWin : ModelBase
{
	public V_GrabFightWin Viewer;
	public C_GrabFightWin Controler;
	private JSONNode ResultData;
	
	public void init()
	{
		Viewer.Comfirm.onClick.Add(new EventDelegate(this, "on_Comfirm_click", new EventData(this, null)));
	}
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
	
	public void on_Comfirm_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Battle");
		SceneConfig.instance().PlayMainAudio();
	}
	
	public void Destroy()
	{
	}
}
