using UnityEngine;

/// <summary>
/// Model of one old task row; the first commit holds no row logic.
/// </summary>
public class M_TaskItem : ModelBase {
	public V_TaskItem Viewer;
	public C_TaskItem Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
