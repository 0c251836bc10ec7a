using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Stage entry panel (registered as "C_GuildCopyPoint": the stage's teams from the 43-2 reply,
/// creating and joining a team) or team panel (registered as "C_GuildCopyPoint_Captain"; mode 2
/// captain, 1 member: hiring helpers).
/// </summary>
public class M_GuildCopyPoint : ModelBase
{
	public V_GuildCopyPoint Viewer;
	public C_GuildCopyPoint Controler;
	private string controlName = "C_GuildCopyPoint";
	private C_GuildCopyFightSort fightSort;
	private string copyId;
	private string teamId;
	private List<ControlBase> rowList = new List<ControlBase>();
	private M_GuildCopyInvitationItem hireRow;

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_43_3");
		EventCenter.instance().asyn_add(this, "Php_43_5");
		EventCenter.instance().asyn_add(this, "Php_43_6");
		EventCenter.instance().asyn_add(this, "Php_43_7");
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.OrderBtn.onClick.Add(new EventDelegate(this, "on_order_click", new EventData(this)));
		Viewer.CreateTeamBtn.onClick.Add(new EventDelegate(this, "on_create_click", new EventData(this)));
		Viewer.HireBtn.onClick.Add(new EventDelegate(this, "on_hire_click", new EventData(this)));
		Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
	}

	/// <summary>
	/// content is the 43-2 reply: the stage's id and its teams, one row each.
	/// </summary>
	public void initData(JSONNode content, JSONNode selectNode)
	{
		controlName = "C_GuildCopyPoint";
		Viewer.IsCaptain = false;
		if(selectNode != null)
		{
			Viewer.TeamNum.text = selectNode["teams"];
		}
		showCopy(content["teamcopy_id"]);
		clearRows();
		foreach(JSONNode team in content["teamcopyteamlist"].AsArray)
		{
			C_GuildCopyPointItem item = new C_GuildCopyPointItem();
			item.Build(addRow(Viewer.PointItem), transform);
			item.Modeler.setInfo(team, rowList.Count);
			rowList.Add(item);
		}
		Viewer.Grid.Reposition();
		Viewer.NoTeamTips.SetActive(rowList.Count == 0);
	}

	public void catationInitData(JSONNode data, int mode, int teamsNum)
	{
		controlName = "C_GuildCopyPoint_Captain";
		Viewer.IsCaptain = mode == 2;
		Viewer.TeamNum.text = teamsNum.ToString();
		teamId = data["id"];
		showCopy(data["teamcopy_id"]);
	}

	void showCopy(string id)
	{
		copyId = id;
		// A team reply without its stage (the invitation's 43-5) leaves the stage as it is.
		JSONNode copy = string.IsNullOrEmpty(id) ? null : _root.getData("sg_teamcopy", copyId);
		if(copy != null)
		{
			Viewer.CopyName.text = copy["name"];
			Viewer.BossIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + copy["icon"].Value, "GuildCopy");
		}
	}

	void clearRows()
	{
		foreach(ControlBase row in rowList)
		{
			row.Destroy();
		}
		rowList.Clear();
	}

	GameObject addRow(Transform template)
	{
		Transform row = Instantiate(template) as Transform;
		row.parent = Viewer.Grid.transform;
		row.localScale = Vector3.one;
		row.gameObject.name = rowList.Count.ToString();
		return row.gameObject;
	}

	/// <summary>
	/// No line names the team creating code; 43-3 is one that no other line uses.
	/// </summary>
	public void on_create_click()
	{
		JSONNode data = new JSONClass();
		data["teamcopy_id"] = copyId;
		sendCode("43-3", data);
	}

	/// <summary>
	/// Joining a team sends 43-5, as M_PeopleInfo does for an invitation.
	/// </summary>
	public void sendCodeJoin(string team_copy_team_id)
	{
		JSONNode data = new JSONClass();
		data["team_copy_team_id"] = team_copy_team_id;
		sendCode("43-5", data);
	}

	/// <summary>
	/// The entry panel gives way to the team panel of the created (captain) or joined (member) team.
	/// </summary>
	void Php_43_3(EventData e)
	{
		openTeam(e.Data as JSONNode, true);
	}

	void Php_43_5(EventData e)
	{
		openTeam(e.Data as JSONNode, false);
	}

	void openTeam(JSONNode node, bool captain)
	{
		if(controlName != "C_GuildCopyPoint" || node["code"].AsInt != 0)
		{
			return;
		}
		JSONNode content = node["content"];
		M_GuildCopy copy = _root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy;
		on_close_click();
		// M_SystemNotice opens the team panel for a 43-5 once an invitation was accepted.
		if(_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain") != null)
		{
			return;
		}
		if(captain)
		{
			copy.OnCopyPoint_CaptainOpen(content["teams"].AsInt, content);
		}
		else
		{
			copy.OnCopyPoint_MemberOpen(content["teams"].AsInt, content);
		}
	}

	/// <summary>
	/// No line names the hire list's code; 43-6 is one that no other line uses.
	/// </summary>
	public void on_hire_click()
	{
		JSONNode data = new JSONClass();
		data["team_copy_team_id"] = teamId;
		sendCode("43-6", data);
	}

	void Php_43_6(EventData e)
	{
		JSONNode node = e.Data as JSONNode;
		if(controlName != "C_GuildCopyPoint_Captain" || node["code"].AsInt != 0)
		{
			return;
		}
		clearRows();
		foreach(JSONNode player in node["content"]["teamcopyhirelist"].AsArray)
		{
			C_GuildCopyInvitationItem item = new C_GuildCopyInvitationItem();
			item.Build(addRow(Viewer.HireItem), transform);
			item.Modeler.setInfo(player, this);
			rowList.Add(item);
		}
		Viewer.Grid.Reposition();
	}

	/// <summary>
	/// No line names the hiring code; 43-7 is one that no other line uses.
	/// </summary>
	public void sendCodeHire(M_GuildCopyInvitationItem row, string user_id)
	{
		hireRow = row;
		JSONNode data = new JSONClass();
		data["team_copy_team_id"] = teamId;
		data["user_id"] = user_id;
		sendCode("43-7", data);
	}

	void Php_43_7(EventData e)
	{
		if(hireRow != null && (e.Data as JSONNode)["code"].AsInt == 0)
		{
			hireRow.setHired();
		}
		hireRow = null;
	}

	/// <summary>
	/// The captain sets the fight order on the sort panel.
	/// </summary>
	public void on_order_click()
	{
		if(fightSort == null)
		{
			fightSort = new C_GuildCopyFightSort();
			fightSort.Build(Viewer.FightSortPanel.gameObject, transform);
		}
		Viewer.FightSortPanel.gameObject.SetActive(true);
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.del_control(controlName);
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_43_3");
		EventCenter.instance().remove(this, "Php_43_5");
		EventCenter.instance().remove(this, "Php_43_6");
		EventCenter.instance().remove(this, "Php_43_7");
		if(fightSort != null) fightSort.Destroy();
	}
}
