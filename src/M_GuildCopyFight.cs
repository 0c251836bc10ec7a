using UnityEngine;
using SimpleJSON;

/// <summary>
/// Guild copy fight view; it keeps the replay JSON it was built with.
/// </summary>
public class M_GuildCopyFight : ModelBase
{
	public V_GuildCopyFight Viewer;
	public C_GuildCopyFight Controler;
	private JSONNode data;

	public void init(JSONNode _json)
	{
		data = _json;
	}

	public void Destroy()
	{
	}
}
