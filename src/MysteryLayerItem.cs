using UnityEngine;
using SimpleJSON;

/// <summary>
/// One entry of the mystery floor list (an element of usertower.mysterydata). The first commit
/// gives neither the entry's fields nor the request it leads to, so it only keeps its data.
/// </summary>
public class MysteryLayerItem : MonoBehaviour {
	private JSONArray data;
	private int index;

	public void setInfo(JSONArray _data, int _index)
	{
		data = _data;
		index = _index;
	}
}
