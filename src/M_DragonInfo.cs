using UnityEngine;

/// <summary>
/// Model of the dragon info panel; M_Activity only shows a maintenance tip, so only closing is wired.
/// </summary>
public class M_DragonInfo : ModelBase {
	public V_DragonInfo Viewer;
	public C_DragonInfo Controler;

	public void init()
	{
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
	}

	public void on_closeBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_DragonInfo");
	}

	public void Destroy()
	{
	}
}
