using UnityEngine;
using SimpleJSON;

/// <summary>
/// Stage entry panel (registered as "C_GuildCopyPoint") or team panel (registered as
/// "C_GuildCopyPoint_Captain"; mode 2 captain, 1 member). Creating, joining and hiring need
/// requests whose codes the game never names, so they are not sent.
/// </summary>
public class M_GuildCopyPoint : ModelBase
{
	public V_GuildCopyPoint Viewer;
	public C_GuildCopyPoint Controler;
	private string controlName = "C_GuildCopyPoint";
	private C_GuildCopyFightSort fightSort;

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.OrderBtn.onClick.Add(new EventDelegate(this, "on_order_click", new EventData(this)));
		Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
	}

	public void initData(JSONNode content, JSONNode selectNode)
	{
		controlName = "C_GuildCopyPoint";
		Viewer.IsCaptain = false;
		if(selectNode != null)
		{
			Viewer.TeamNum.text = selectNode["teams"];
		}
	}

	public void catationInitData(JSONNode data, int mode, int teamsNum)
	{
		controlName = "C_GuildCopyPoint_Captain";
		Viewer.IsCaptain = mode == 2;
		Viewer.TeamNum.text = teamsNum.ToString();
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
		if(fightSort != null) fightSort.Destroy();
	}
}
