using UnityEngine;

/// <summary>
/// Model of the mystery floor screen; the first commit holds only its name, so nothing more is wired.
/// </summary>
public class M_Challenge_mystery_Layer : ModelBase {
	public V_Challenge_mystery_Layer Viewer;
	public C_Challenge_mystery_Layer Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
