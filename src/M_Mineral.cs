using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the mine screen (M_headItem keeps a reference). The first commit names no request that
/// lists the mines, so no mine rows are listed: the screen shows the player's fight value and purse
/// and wires its back, mail, introduction, journal and mine-detail close buttons.
/// </summary>
public class M_Mineral : ModelBase {
	public V_Mineral Viewer;
	public C_Mineral Controler;

	public void init()
	{
		Viewer.backBtn.onClick.Add(new EventDelegate(this, "on_backBtn_click", new EventData(this, null)));
		Viewer.MailBtn.onClick.Add(new EventDelegate(this, "on_MailBtn_click", new EventData(this, null)));
		Viewer.intruBtn.onClick.Add(new EventDelegate(this, "on_intruBtn_click", new EventData(this, null)));
		Viewer.closeIntru.onClick.Add(new EventDelegate(this, "on_closeIntru_click", new EventData(this, null)));
		Viewer.journalBtn.onClick.Add(new EventDelegate(this, "on_journalBtn_click", new EventData(this, null)));
		Viewer.closeJournal.onClick.Add(new EventDelegate(this, "on_closeJournal_click", new EventData(this, null)));
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
		JSONNode userInfo = _root.UserInfo;
		Viewer.fighting.text = userInfo["strength"];
		Viewer.gold.text = userInfo["gold"];
		Viewer.copper.text = StringUtil.copperTranslate(userInfo["copper"].Value);
	}

	public void on_backBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}

	public void on_MailBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralMail"]);
	}

	public void on_intruBtn_click(EventData e)
	{
		Viewer.explain.SetActive(true);
	}

	public void on_closeIntru_click(EventData e)
	{
		Viewer.explain.SetActive(false);
	}

	public void on_journalBtn_click(EventData e)
	{
		Viewer.journal.SetActive(true);
	}

	public void on_closeJournal_click(EventData e)
	{
		Viewer.journal.SetActive(false);
	}

	public void on_closeBtn_click(EventData e)
	{
		Viewer.DragonInfor.SetActive(false);
	}

	public void Destroy()
	{
	}
}
