/*
 * Each row fills its labels from one guild node in setInfo and keeps that guild's id. The button's
 * request carries that id, so setInfo has to run before any click; until then teamId keeps its
 * default of 0.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One guild row of the list; its button applies to join (36-5, as the chat's guild link does).
/// </summary>
public class M_GuildCreateItem : ModelBase
{
	public V_GuildCreateItem Viewer;
	public C_GuildCreateItem Controler;
	private int teamId;

	public void init()
	{
		Viewer.Btn.onClick.Add(new EventDelegate(this, "on_apply_click", new EventData(this)));
	}

	public void setInfo(JSONNode team)
	{
		teamId = team["id"].AsInt;
		Viewer.Name.text = team["name"];
		Viewer.Level.text = team["level"];
		Viewer.Ranking.text = team["rank"];
		Viewer.Notice.text = team["notice"];
		// Shown as a fraction, for example 12 members of 30 reads "12/30".
		Viewer.Members.text = team["members"] + "/" + team["maxmembers"];
		Viewer.Power.text = team["strength"];
		Viewer.LeaderName.text = team["userinfo"]["nickname"];
		Viewer.LeaderLevel.text = team["userinfo"]["level"];
	}

	public void on_apply_click()
	{
		JSONNode jn = new JSONClass();
		jn["code"] = "36-5";
		jn["data"]["type"] = "apply";
		// Sent as a number, unlike the string "type".
		jn["data"]["team_id"].AsInt = teamId;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
}
