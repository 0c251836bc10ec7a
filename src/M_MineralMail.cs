using UnityEngine;

/// <summary>
/// Model of the mine mail panel. The first commit names no request for the mine mails, so only
/// its close button is wired: it goes back to the mine screen.
/// </summary>
public class M_MineralMail : ModelBase {
	public V_MineralMail Viewer;
	public C_MineralMail Controler;

	public void init()
	{
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
	}

	public void on_closeBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
	}

	public void Destroy()
	{
	}
}
