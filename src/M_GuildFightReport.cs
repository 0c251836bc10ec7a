/*
 * Keeps the report node from init and wires the close button, so that a click removes the popup
 * through its controller.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Guild fight report popup; close removes it.
/// </summary>
public class M_GuildFightReport : ModelBase
{
	public V_GuildFightReport Viewer;
	public C_GuildFightReport Controler;
	private JSONNode data;

	public void init(JSONNode _json, bool _isShowReport)
	{
		data = _json;
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
	}

	public void on_close_click()
	{
		Controler.Destroy();
	}

	public void Destroy()
	{
	}
}
