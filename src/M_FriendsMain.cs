using UnityEngine;
using SimpleJSON;

/// <summary>
/// Friends screen. No friend-list request code appears in the code, so the list is not fetched;
/// the tab alert info handed in by the controller is kept.
/// </summary>
public class M_FriendsMain : ModelBase
{
	public V_FriendsMain Viewer;
	public C_FriendsMain Controler;

	public JSONNode TabAlertInfo;

	public void init()
	{
	}

	public void Destroy()
	{
	}

	public void Tab_Alert_panel(JSONNode _info)
	{
		TabAlertInfo = _info;
	}

	public void More_Friend()
	{
	}
}
