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
		Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
	}

	/// <summary>
	/// The "Friend" screen set drops the game menu, so going back rebuilds Home.
	/// </summary>
	public void on_BackBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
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
