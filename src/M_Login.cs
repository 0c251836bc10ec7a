using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model for the login screen. msg_area_data gets the whole user/list reply: content.arealist
/// holds the areas (each with its userlist of the player's roles there) and content.lastlogin,
/// when present, the role played last. The start button enters the chosen area: the last role,
/// the first role of a picked area, or a new role where the player has none.
/// </summary>
public class M_Login : ModelBase
{
	public V_Login Viewer;
	public C_Login Controler;

	private JSONNode areaList;
	private JSONNode lastLogin;
	private int selectIndex = -1;

	public void init()
	{
		Viewer.AreaItem.gameObject.SetActive(false);
		Viewer.AreaName.text = string.Empty;
		Viewer.StartBtn.onClick.Add(new EventDelegate(this, "on_StartBtn_click", new EventData(this, null)));
	}

	public void msg_area_data(JSONNode data)
	{
		areaList = data["content"]["arealist"];
		lastLogin = data["content"]["lastlogin"];
		// Rows of an earlier list go first.
		Transform grid = Viewer.AreaGrid.transform;
		for (int i = grid.childCount - 1; i >= 0; i--)
		{
			Transform old = grid.GetChild(i);
			old.parent = null;
			Destroy(old.gameObject);
		}
		for (int i = 0; i < areaList.Count; i++)
		{
			GameObject item = Instantiate(Viewer.AreaItem.gameObject) as GameObject;
			item.transform.parent = Viewer.AreaGrid.transform;
			item.transform.localScale = Vector3.one;
			item.SetActive(true);
			item.GetComponent<LoginAreaItem>().setInfo(areaList[i], i);
		}
		Viewer.AreaGrid.Reposition();
		if (lastLogin != null && lastLogin["user_id"] != null)
		{
			Viewer.AreaName.text = lastLogin["name"];
		}
		else if (areaList.Count > 0)
		{
			setLastLogin(0);
		}
	}

	/// <summary>
	/// A picked row replaces the last-played role as the start button's target.
	/// </summary>
	public void setLastLogin(int index)
	{
		selectIndex = index;
		Viewer.AreaName.text = areaList[index]["name"];
	}

	/// <summary>
	/// Signed out (after logout) the button starts the sign-in again from Step1.
	/// </summary>
	public void on_StartBtn_click(EventData e)
	{
		if (!TGameSDK.IsLogined)
		{
			_root.SM.change(typeof(StateMainServerStep1));
			return;
		}
		if (selectIndex < 0)
		{
			if (lastLogin != null && lastLogin["user_id"] != null)
				_root.send("login_last", lastLogin);
			return;
		}
		JSONNode area = areaList[selectIndex];
		if (area["userlist"].Count > 0)
		{
			JSONNode select = JSON.Parse(area.ToString());
			select["user_id"] = area["userlist"][0]["user_id"];
			select["nickname"] = area["userlist"][0]["nickname"];
			_root.send("login_select_area", select);
		}
		else
		{
			_root.send("register", area);
		}
	}
}
