/*
 * Drives the activity hub screen. init binds thirteen buttons to click handlers, subscribes to two
 * server replies, and fills the top bar, badges and locked-activity greying from shared root data.
 * Most handlers check a server module flag in _root.Modules, then a system-open check, before
 * opening another screen and hiding that button's badge. The championship and camp battle buttons
 * instead send a request, and the reply handlers Php_34_1 and Php_41_1 choose what to open.
 * Destroy removes the two subscriptions made in init.
 */
using SimpleJSON;
using UnityEngine;

public class M_Activity : ModelBase
{
	public M_Activity()
	{
	}

	public void init()
	{
		// Handlers are named by string, so renaming any on_ method must be matched here. Both
		// parameterless handlers and ones taking EventData are bound this way.
		this.Viewer.PlunderBtn.onClick.Add(new EventDelegate(this, "on_PlunderBtn_click", new EventData(this, null)));
		this.Viewer.ArenaBtn.onClick.Add(new EventDelegate(this, "on_ArenaBtn_click", new EventData(this, null)));
		this.Viewer.MineBtn.onClick.Add(new EventDelegate(this, "on_MineBtn_click", new EventData(this, null)));
		this.Viewer.BloodyPalaceBtn.onClick.Add(new EventDelegate(this, "on_BloodyPalaceBtn_click", new EventData(this, null)));
		this.Viewer.FightingBtn.onClick.Add(new EventDelegate(this, "on_FightingBtn_click", new EventData(this, null)));
		this.Viewer.AttackOnMonsterBtn.onClick.Add(new EventDelegate(this, "on_AttackOnMonsterBtn_click", new EventData(this, null)));
		this.Viewer.LeiTaiPKBtn.onClick.Add(new EventDelegate(this, "on_LeiTaiPKBtn_click", new EventData(this, null)));
		this.Viewer.EliteCopyBtn.onClick.Add(new EventDelegate(this, "on_EliteCopyBtn_click", new EventData(this, null)));
		this.Viewer.ActivityCopyBtn.onClick.Add(new EventDelegate(this, "on_ActivityCopyBtn_click", new EventData(this, null)));
		this.Viewer.CampBattleBtn.onClick.Add(new EventDelegate(this, "on_CampBattleBtn_click", new EventData(this, null)));
		this.Viewer.CrossServerFightBtn.onClick.Add(new EventDelegate(this, "on_CrossServerFightBtn_click", new EventData(this, null)));
		this.Viewer.RebelBossBtn.onClick.Add(new EventDelegate(this, "on_RebelBossBtn_click", new EventData(this, null)));
		this.Viewer.DragonPearlBtn.onClick.Add(new EventDelegate(this, "on_DragonPearlBtn_click", new EventData(this, null)));
		// The event names equal the two reply handlers below, which handle the answers to the 34-1
		// and 41-1 requests this class sends.
		EventCenter.instance().asyn_add(this, "Php_34_1");
		EventCenter.instance().asyn_add(this, "Php_41_1");
		// setAllActivityPicIsOpen runs after setRedInfo, so its hiding of AllActivityRedDot
		// entries for locked activities is applied last.
		this.initTopBar();
		this.setRedInfo();
		this.setAllActivityPicIsOpen();
	}

	public void Destroy()
	{
		// These must mirror the asyn_add calls in init, so a new subscription there needs a remove
		// here.
		EventCenter.instance().remove(this, "Php_34_1");
		EventCenter.instance().remove(this, "Php_41_1");
	}

	private void setRedInfo()
	{
		// Each key is optional: in SimpleJSON a missing key compares equal to null, so that badge
		// is left as it is. A present key shows its badge only above zero, e.g. arena 3 shows
		// ArenaRed and arena 0 hides it. Keys differ from button names: assault drives
		// FightingRed, tower BloodyPalaceRed, flying MineRed, invade RebelBossRed.
		JSONNode redModeulesInfo = this._root.RedModeulesInfo;
		if (redModeulesInfo["arena"] != null)
		{
			this.Viewer.ArenaRed.SetActive(redModeulesInfo["arena"].AsInt > 0);
		}
		if (redModeulesInfo["assault"] != null)
		{
			this.Viewer.FightingRed.SetActive(redModeulesInfo["assault"].AsInt > 0);
		}
		if (redModeulesInfo["tower"] != null)
		{
			this.Viewer.BloodyPalaceRed.SetActive(redModeulesInfo["tower"].AsInt > 0);
		}
		if (redModeulesInfo["flying"] != null)
		{
			this.Viewer.MineRed.SetActive(redModeulesInfo["flying"].AsInt > 0);
		}
		if (redModeulesInfo["championship"] != null)
		{
			this.Viewer.LeiTaiPKRed.SetActive(redModeulesInfo["championship"].AsInt > 0);
		}
		if (redModeulesInfo["bossfight"] != null)
		{
			this.Viewer.AttackOnMonsterRed.SetActive(redModeulesInfo["bossfight"].AsInt > 0);
		}
		if (redModeulesInfo["elitecopy"] != null)
		{
			this.Viewer.EliteCopyRed.SetActive(redModeulesInfo["elitecopy"].AsInt > 0);
		}
		if (redModeulesInfo["activitycopy"] != null)
		{
			this.Viewer.ActivityCopyRed.SetActive(redModeulesInfo["activitycopy"].AsInt > 0);
		}
		if (redModeulesInfo["campfight"] != null)
		{
			this.Viewer.CampBattleRed.SetActive(redModeulesInfo["campfight"].AsInt > 0);
		}
		if (redModeulesInfo["invade"] != null)
		{
			this.Viewer.RebelBossRed.SetActive(redModeulesInfo["invade"].AsInt > 0);
		}
		// The treasure badge comes from combine data rather than RedModeulesInfo, so it is set
		// every time.
		this.TreasureRedTip();
	}

	/// <summary>
	/// Shows TreasureRed exactly when combineInfo reports a treasure that can be combined.
	/// </summary>
	public void TreasureRedTip()
	{
		this.Viewer.TreasureRed.SetActive(this._root.combineInfo.isHasCanCombineTreasure());
	}

	private void setAllActivityPicIsOpen()
	{
		// Grey tint used on the art of activities the player's level has not reached.
		Color color = new Color(0.3843137f, 0.3843137f, 0.3843137f, 1f);
		// Position i in activityIds drives AllActivityPics[i] and AllActivityRedDot[i], so both
		// view arrays need at least as many entries as activityIds.
		int[] activityIds = SceneConfig.instance().activityIds;
		int level = this._root.UserInfo["level"].AsInt;
		for (int i = 0; i < activityIds.Length; i++)
		{
			int key = activityIds[i];
			// The sg_switch row is looked up by the id as a string. Example: needlevel 30 at level
			// 25 greys the picture and hides its dot. At level 30 nothing changes, because
			// unlocked entries are never reset.
			JSONNode data = this._root.getData("sg_switch", key + string.Empty);
			if (data["needlevel"].AsInt > level)
			{
				this.Viewer.AllActivityPics[i].color = color;
				this.Viewer.AllActivityRedDot[i].SetActive(false);
				// Id 11 has extra sprites besides its slot picture, and they are greyed with it.
				if (key == 11)
				{
					foreach (UISprite uisprite in this.Viewer.MiMiYunShus)
					{
						uisprite.color = color;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the 34-1 request with empty data; Php_34_1 uses the reply's championship status to
	/// pick a screen.
	/// </summary>
	public void RequestPKInfo()
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode["code"] = "34-1";
		jsonnode["data"] = string.Empty;
		this._root.NetProxyInc.send_to_socket_php(jsonnode, true);
	}

	/// <summary>
	/// Sends the 41-1 request with empty data; only a reply code of 0 opens camp battle.
	/// </summary>
	public void send_to_Php_41_1()
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode["code"] = "41-1";
		jsonnode["data"] = string.Empty;
		this._root.NetProxyInc.send_to_socket_php(jsonnode, true);
	}

	/// <summary>
	/// Both copy buttons open the same DuplicateOther screen, then choose its tab through the model
	/// registered as C_Duplicate: tab 0 here, tab 2 for activity copy.
	/// </summary>
	public void on_EliteCopyBtn_click(EventData e)
	{
		// The disabled-module tip is code 10024. If checkSystemOpen returns false, nothing further
		// happens here.
		if (!this._root.Modules["elitecopy"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"], false);
			(this._root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(0);
			// Only the elite copy, plunder, arena and mine handlers send checkNextNode.
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			this.Viewer.EliteCopyRed.SetActive(false);
		}
	}

	public void on_ActivityCopyBtn_click(EventData e)
	{
		if (!this._root.Modules["activitycopy"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.ActivityCopy, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"], false);
			(this._root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(2);
			this.Viewer.ActivityCopyRed.SetActive(false);
		}
	}

	public void on_PlunderBtn_click()
	{
		if (!this._root.Modules["snatch"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Treasure"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}

	public void on_ArenaBtn_click()
	{
		if (!this._root.Modules["arena"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.Arena, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Arena"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			// Arena is the only handler that also zeroes its count in shared RedModeulesInfo, so a
			// later setRedInfo keeps ArenaRed hidden. The others only hide the badge object.
			this._root.RedModeulesInfo["arena"].AsInt = 0;
			this.Viewer.ArenaRed.SetActive(false);
		}
	}

	public void on_MineBtn_click()
	{
		if (!this._root.Modules["minearea"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.Resources, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mineral"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			this.Viewer.MineRed.SetActive(false);
		}
	}

	/// <summary>
	/// Only shows the maintenance tip.
	/// </summary>
	public void on_DragonPearlBtn_click()
	{
		SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
	}

	public void on_BloodyPalaceBtn_click()
	{
		if (!this._root.Modules["tower"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.PracticeTower, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["TrialTower"]);
			this.Viewer.BloodyPalaceRed.SetActive(false);
		}
	}

	public void on_FightingBtn_click()
	{
		if (!this._root.Modules["assault"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.Contest, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Contest"]);
			this.Viewer.FightingRed.SetActive(false);
		}
	}

	public void on_AttackOnMonsterBtn_click()
	{
		if (!this._root.Modules["bossfight"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
		}
		else if (SceneConfig.instance().checkSystemOpen(SystemType.BossFight, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["BossFight"]);
			this.Viewer.AttackOnMonsterRed.SetActive(false);
		}
	}

	/// <summary>
	/// Uses its own tip codes and a fixed level threshold instead of checkSystemOpen: level 54 gets
	/// tip 10042, while level 55 sends the request. The badge hides when the request is sent,
	/// before any reply.
	/// </summary>
	public void on_LeiTaiPKBtn_click()
	{
		if (!this._root.Modules["championship"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10536));
		}
		else if (this._root.UserInfo["level"].AsInt < 55)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10042));
		}
		else
		{
			this.RequestPKInfo();
			this.Viewer.LeiTaiPKRed.SetActive(false);
		}
	}

	/// <summary>
	/// Skips the module flag check, passes a ModelLevel value rather than a SystemType, and never
	/// touches RebelBossRed.
	/// </summary>
	private void on_RebelBossBtn_click()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.RebelBoss, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["RebelBoss"]);
		}
	}

	/// <summary>
	/// Codes 4101 and 1017 show the tip with the same number. Code 0 opens camp battle and hides
	/// its badge, and any other code does nothing.
	/// </summary>
	public void Php_41_1(EventData e)
	{
		int code = (e.Data as JSONNode)["code"].AsInt;
		if (code == 4101)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(4101));
		}
		else if (code == 1017)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1017));
		}
		else if (code == 0)
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["CampBattle"]);
			this.Viewer.CampBattleRed.SetActive(false);
		}
	}

	/// <summary>
	/// A disabled camp battle module shows tip 1744; otherwise opening waits on the server's 41-1
	/// reply.
	/// </summary>
	public void on_CampBattleBtn_click()
	{
		if (!this._root.Modules["campfight"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1744));
		}
		else
		{
			this.send_to_Php_41_1();
		}
	}

	/// <summary>
	/// Opens the cross-server screen with no module or system check.
	/// </summary>
	public void on_CrossServerFightBtn_click()
	{
		this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["CrossServerFight"]);
	}

	/// <summary>
	/// Copper is formatted through StringUtil.copperTranslate, while gold and strength are shown as
	/// the raw UserInfo strings.
	/// </summary>
	public void initTopBar()
	{
		JSONNode userInfo = this._root.UserInfo;
		this.Viewer.SilverValue.text = StringUtil.copperTranslate(userInfo["copper"].Value);
		this.Viewer.GoldValue.text = userInfo["gold"];
		this.Viewer.FightValue.text = userInfo["strength"];
	}

	/// <summary>
	/// Maps status to a screen: final01 and final02 open PKOver, prepare and end open PKPrepare,
	/// final32 opens PKSignup, and final16, final08 and final04 open PKDetail. Any other status
	/// opens nothing.
	/// </summary>
	public void Php_34_1(EventData e)
	{
		string status = (e.Data as JSONNode)["content"]["championshipinfo"]["status"];
		switch (status)
		{
		case "final02":
		case "final01":
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["PKOver"]);
			break;
		case "prepare":
		case "end":
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["PKPrepare"]);
			break;
		case "final32":
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["PKSignup"]);
			break;
		case "final16":
		case "final08":
		case "final04":
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["PKDetail"]);
			break;
		}
	}

	/// <summary>
	/// Must be assigned before init, which reads it right away.
	/// </summary>
	public V_Activity Viewer;

	public C_Activity Controller;
}
