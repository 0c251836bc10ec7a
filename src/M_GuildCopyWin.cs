using UnityEngine;
using SimpleJSON;

/// <summary>
/// Guild copy fight result; confirm closes it.
/// </summary>
public class M_GuildCopyWin : ModelBase
{
	public V_GuildCopyWin Viewer;
	public C_GuildCopyWin Controler;
	private JSONNode data;

	public void init(JSONNode _json)
	{
		data = _json;
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_confirm_click", new EventData(this)));
	}

	public void on_confirm_click()
	{
		Controler.Destroy();
	}

	public void Destroy()
	{
	}
}
