using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Members (tab 1) and applications (tab 2). A member row opens the GuildJunwu popup for
/// appointing, removing and the rest; an application row agrees or rejects.
/// </summary>
public class M_GuildMember : ModelBase
{
	public V_GuildMember Viewer;
	public C_GuildMember Controler;
	private List<C_GuildMemberItem> memberList = new List<C_GuildMemberItem>();
	private List<GameObject> auditList = new List<GameObject>();

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_36_10");
		EventCenter.instance().asyn_add(this, "Php_36_11");
		EventCenter.instance().asyn_add(this, "Php_36_12");
		EventCenter.instance().asyn_add(this, "Php_36_6");
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.MembersBtn.onClick.Add(new EventDelegate(this, "on_tab_click", new EventData(this, "1")));
		Viewer.AuditBtn.onClick.Add(new EventDelegate(this, "on_tab_click", new EventData(this, "2")));
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(3);
		setTab(1);
	}

	/// <summary>
	/// No line names the member list's (36-10) or application list's (36-11) code; both are codes
	/// that no other line uses.
	/// </summary>
	public void setTab(int tab)
	{
		Viewer.MemberPanel.SetActive(tab == 1);
		Viewer.AuditPanel.SetActive(tab == 2);
		if(tab == 2)
		{
			Viewer.AuditRedPoint.SetActive(false);
		}
		sendCode(tab == 1 ? "36-10" : "36-11", new JSONClass());
	}

	public void on_tab_click(EventData e)
	{
		setTab(int.Parse(e.Name));
	}

	void Php_36_10(EventData e)
	{
		showLists(e.Data as JSONNode);
	}

	void Php_36_11(EventData e)
	{
		showLists(e.Data as JSONNode);
	}

	void Php_36_12(EventData e)
	{
		showLists(e.Data as JSONNode);
	}

	/// <summary>
	/// An appointment or removal sent from the popup changes the member list, so it is asked again.
	/// </summary>
	void Php_36_6(EventData e)
	{
		if((e.Data as JSONNode)["code"].AsInt == 0)
		{
			sendCode("36-10", new JSONClass());
		}
	}

	/// <summary>
	/// Redraws each list that the reply carries.
	/// </summary>
	void showLists(JSONNode node)
	{
		if(node["code"].AsInt != 0)
		{
			return;
		}
		JSONArray members = node["content"]["teammemberlist"] as JSONArray;
		if(members != null)
		{
			foreach(C_GuildMemberItem old in memberList)
			{
				old.Destroy();
			}
			memberList.Clear();
			foreach(JSONNode member in members)
			{
				C_GuildMemberItem item = new C_GuildMemberItem();
				item.Build(addRow(Viewer.ItemObj, Viewer.Grid, memberList.Count), transform);
				item.Modeler.setInfo(member);
				memberList.Add(item);
			}
			Viewer.Grid.Reposition();
		}
		JSONArray applies = node["content"]["teamapplylist"] as JSONArray;
		if(applies != null)
		{
			foreach(GameObject old in auditList)
			{
				Destroy(old);
			}
			auditList.Clear();
			foreach(JSONNode apply in applies)
			{
				GameObject row = addRow(Viewer.AuditItemObj, Viewer.AuditGrid, auditList.Count);
				row.GetComponent<GuildAuditItem>().initData(apply, _root);
				auditList.Add(row);
			}
			Viewer.AuditGrid.Reposition();
		}
	}

	GameObject addRow(Transform template, UIGrid grid, int index)
	{
		Transform row = Instantiate(template) as Transform;
		row.parent = grid.transform;
		row.localScale = Vector3.one;
		row.gameObject.name = index.ToString();
		return row.gameObject;
	}

	/// <summary>
	/// No line names the audit code; 36-12 is one that no other line uses. action is "agree" or
	/// "reject".
	/// </summary>
	public void OnAuditClick(string action, int userid)
	{
		JSONNode data = new JSONClass();
		data["type"] = action;
		data["user_id"] = userid.ToString();
		sendCode("36-12", data);
	}

	/// <summary>
	/// The actions popup for one member, laid over this screen.
	/// </summary>
	public void OnJunwuOpen(int userid, int userrank, string username)
	{
		Transform pop = Instantiate(Viewer.JunwuPop) as Transform;
		pop.parent = Viewer.transform;
		pop.localPosition = Vector3.zero;
		pop.localScale = Vector3.one;
		pop.GetComponent<GuildJunwu>().initData(userid, userrank, username, _root);
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildMember");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_36_10");
		EventCenter.instance().remove(this, "Php_36_11");
		EventCenter.instance().remove(this, "Php_36_12");
		EventCenter.instance().remove(this, "Php_36_6");
	}
}
