/*
 * Fills one team row from a team node and, on its join button, passes the stored team id to
 * sendCodeJoin on the model registered as C_GuildCopyPoint, so setInfo has to run before any
 * click.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One team of a stage: its number and captain; joining sends 43-5 through the entry panel.
/// </summary>
public class M_GuildCopyPointItem : ModelBase
{
	public V_GuildCopyPointItem Viewer;
	public C_GuildCopyPointItem Controler;
	private string teamId;

	public void init()
	{
		Viewer.JoinBtn.onClick.Add(new EventDelegate(this, "on_join_click", new EventData(this)));
	}

	public void setInfo(JSONNode team, int index)
	{
		teamId = team["id"];
		JSONNode user = team["userinfo"];
		// index is zero-based, so index 0 shows as 1.
		Viewer.Number.text = (index + 1).ToString();
		Viewer.CaptainName.text = user["nickname"];
		Viewer.CaptainLevel.text = user["level"];
		Viewer.FightValue.text = user["strength"];
		Viewer.UserIcon.spriteName = HeroUtil.getUserIconSpriteName(user["gender"].AsInt);
	}

	public void on_join_click()
	{
		(_root.MVCManagerInc.get_model("C_GuildCopyPoint") as M_GuildCopyPoint).sendCodeJoin(teamId);
	}

	public void Destroy()
	{
	}
}
