using UnityEngine;

/// <summary>
/// Model of the old task screen (nothing creates it in the first commit); only closing is wired.
/// </summary>
public class M_Task : ModelBase {
	public V_Task Viewer;
	public C_Task Controler;

	public void init()
	{
		Viewer.ExitBtn.onClick.Add(new EventDelegate(this, "on_ExitBtn_click", new EventData(this, null)));
	}

	public void on_ExitBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Task");
	}

	public void Destroy()
	{
	}
}
