using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the guild war screen. The first commit holds its view and the 46-1 entry (M_GuildMain),
/// which reads nothing of the reply, and no template for the ranking rows, so the screen shows the
/// player's purse and wires its close button and its panels' open and close buttons.
/// </summary>
public class M_GangFight : ModelBase {
	public V_GangFight Viewer;
	public C_GangFight Controler;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.FAQBtn.onClick.Add(new EventDelegate(this, "on_FAQBtn_click", new EventData(this, null)));
		Viewer.FAQPanelQuitBtn.onClick.Add(new EventDelegate(this, "on_FAQPanelQuitBtn_click", new EventData(this, null)));
		Viewer.BattleInfoBtn.onClick.Add(new EventDelegate(this, "on_BattleInfoBtn_click", new EventData(this, null)));
		Viewer.BICloseBtn.onClick.Add(new EventDelegate(this, "on_BICloseBtn_click", new EventData(this, null)));
		JSONNode userInfo = _root.UserInfo;
		Viewer.Copper.text = StringUtil.copperTranslate(userInfo["copper"].Value);
		Viewer.Gold.text = userInfo["gold"];
		Viewer.Power.text = userInfo["strength"];
	}

	/// <summary>
	/// Back to the guild, which the GangFight entry keeps hidden.
	/// </summary>
	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
	}

	public void on_FAQBtn_click(EventData e)
	{
		Viewer.FAQPanel.SetActive(true);
	}

	public void on_FAQPanelQuitBtn_click(EventData e)
	{
		Viewer.FAQPanel.SetActive(false);
	}

	public void on_BattleInfoBtn_click(EventData e)
	{
		Viewer.BattleInfoPanel.SetActive(true);
	}

	public void on_BICloseBtn_click(EventData e)
	{
		Viewer.BattleInfoPanel.SetActive(false);
	}

	public void Destroy()
	{
	}
}
