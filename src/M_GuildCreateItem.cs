using UnityEngine;

/// <summary>
/// One guild row. The list it belongs to comes from a request whose code the game never names,
/// so nothing fills it.
/// </summary>
public class M_GuildCreateItem : ModelBase
{
	public V_GuildCreateItem Viewer;
	public C_GuildCreateItem Controler;

	public void init()
	{
	}
}
