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
	}

	public void Destroy ()
	{

	}

	private void initView ()
	{

	
	}

}
