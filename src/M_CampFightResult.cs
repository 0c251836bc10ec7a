using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model for the camp fight result screen: keeps the fight reply; confirming leaves the battle, as the
/// sibling result screens do.
/// </summary>
public class M_CampFightResult : ModelBase
{
	public V_CampFightResult Viewer;
	public C_CampFightResult Controler;
	private JSONNode ResultData;
	
	public void init()
	{
		Viewer.SureBtn.onClick.Add(new EventDelegate(this, "on_SureBtn_click", new EventData(this, null)));
	}
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
	
	public void on_SureBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Battle");
		SceneConfig.instance().PlayMainAudio();
	}
	
	public void Destroy()
	{
	}
}
