using UnityEngine;

/// <summary>
/// One row of the friends list (built over an existing row view by C_FriendsItem).
/// </summary>
public class M_FriendsItem : ModelBase
{
	public V_FriendsItem Viewer;
	public C_FriendsItem Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
