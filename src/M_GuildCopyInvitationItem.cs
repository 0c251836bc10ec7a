/*
 * Fills a hire row from a player's userinfo and sends hiring through the owning team panel, which
 * marks the row hired only when its 43-7 reply has code 0.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One player the captain may hire; the mark shows once hired.
/// </summary>
public class M_GuildCopyInvitationItem : ModelBase
{
	public V_GuildCopyInvitationItem Viewer;
	public C_GuildCopyInvitationItem Controler;
	private M_GuildCopyPoint panel;
	private string userId;

	public void init()
	{
		Viewer.HireBtn.onClick.Add(new EventDelegate(this, "on_hire_click", new EventData(this)));
	}

	public void setInfo(JSONNode player, M_GuildCopyPoint _panel)
	{
		panel = _panel;
		JSONNode user = player["userinfo"];
		userId = user["user_id"];
		Viewer.PlayerName.text = user["nickname"];
		Viewer.PlayerLevel.text = user["level"];
		Viewer.PlayerFight.text = user["strength"];
		Viewer.PlayerIcon.spriteName = HeroUtil.getUserIconSpriteName(user["gender"].AsInt);
		Viewer.HasHirePic.gameObject.SetActive(false);
	}

	public void on_hire_click()
	{
		// The panel keeps this row so that Php_43_7 can call setHired on it; a second click before
		// the reply replaces the kept row.
		panel.sendCodeHire(this, userId);
	}

	public void setHired()
	{
		Viewer.HasHirePic.gameObject.SetActive(true);
		Viewer.HireBtn.gameObject.SetActive(false);
	}

	public void Destroy()
	{
	}
}
