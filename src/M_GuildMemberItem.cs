/*
 * Fills the row from a member node and keeps the id, rank and nickname, which the button hands to
 * OnJunwuOpen on the model registered as C_GuildMember.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One member row: rank badge, level, portrait, power and contribution; its button opens the
/// member's actions popup.
/// </summary>
public class M_GuildMemberItem : ModelBase
{
	public V_GuildMemberItem Viewer;
	public C_GuildMemberItem Controler;
	private int userId;
	private int rank;
	private string userName;

	public void init()
	{
		Viewer.JunwuBtn.onClick.Add(new EventDelegate(this, "on_junwu_click", new EventData(this)));
	}

	public void setInfo(JSONNode member)
	{
		JSONNode user = member["userinfo"];
		userId = user["user_id"].AsInt;
		rank = member["rank"].AsInt;
		userName = user["nickname"];
		Viewer.MemberName.text = userName;
		Viewer.Level.text = user["level"];
		Viewer.Power.text = user["strength"];
		Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName(user["gender"].AsInt);
		Viewer.PersonalContribute.text = member["worth"];
		// Only the badge whose index equals rank is shown: rank 2 shows Rank[2] alone, and a rank
		// outside the array shows no badge.
		for(int i = 0; i < Viewer.Rank.Length; i++)
		{
			Viewer.Rank[i].SetActive(i == rank);
		}
	}

	public void on_junwu_click()
	{
		(_root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).OnJunwuOpen(userId, rank, userName);
	}

	public void Destroy()
	{
	}
}
