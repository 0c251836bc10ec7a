using UnityEngine;
using SimpleJSON;

/// <summary>
/// One inviting team; accepting joins it with 43-5, whose reply opens the team panel.
/// </summary>
public class M_GuildCopyInviteMainItem : ModelBase
{
	public V_GuildCopyInviteMainItem Viewer;
	public C_GuildCopyInviteMainItem Controler;
	private string teamId;

	public void init()
	{
		Viewer.AcceptBtn.onClick.Add(new EventDelegate(this, "on_accept_click", new EventData(this)));
	}

	public void setInfo(JSONNode node)
	{
		teamId = node["id"];
		JSONNode user = node["userinfo"];
		Viewer.PlayerName.text = user["nickname"];
		Viewer.PlayerLevel.text = user["level"];
		Viewer.PlayerFight.text = user["strength"];
		Viewer.PlayerIcon.spriteName = HeroUtil.getUserIconSpriteName(user["gender"].AsInt);
	}

	public void on_accept_click()
	{
		// The joined team's panel (M_SystemNotice.Php_43_5) takes the place of one already open.
		_root.MVCManagerInc.del_control("C_GuildCopyPoint_Captain");
		JSONNode node = new JSONClass();
		node["code"] = "43-5";
		node["data"] = new JSONClass();
		node["data"]["team_copy_team_id"] = teamId;
		_root.NetProxyInc.send_to_socket_php(node, true);
	}

	public void Destroy()
	{
	}
}
