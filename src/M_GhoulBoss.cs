/// <summary>
/// Model paired with C_GhoulBoss; it holds the controller and view references that the controller
/// assigns.
/// </summary>
public class M_GhoulBoss : ModelBase
{
	public C_GhoulBoss Controler = null;
	public V_GhoulBoss Viewer = null;

	
	public M_GhoulBoss ()
	{

	}
	
	public void init ()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
	}

	// Back to the activities, where the boss is entered from.
	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}

	public void Destroy ()
	{

	}

	private void initView ()
	{

	
	}

}
