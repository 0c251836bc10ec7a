/// <summary>
/// Routes a numeric jump code to one of many private methods, each of which opens a UI module
/// through the root's MVC manager. jumpToOtherModel must run first, because it reloads _root from
/// SceneConfig on every call and every private method reads that field. A typical jump first checks
/// a Modules flag, showing a language-coded tip and stopping when the flag is false. It then calls
/// checkSystemOpen with true and adds the control described by an MVCConfig entry. Some jumps then
/// preset state on the new module's model, post an asynchronous checkNextNode event, or reset a
/// RedModeulesInfo counter to zero.
/// </summary>
public class TurnSwitchUtil
{
    /// <summary>
    /// Shared by all jump methods and null until jumpToOtherModel first assigns it; the private
    /// methods are reached only through that dispatcher, so they always see a set value.
    /// </summary>
    private MainCore _root;
	public TurnSwitchUtil(){}
	/// <summary>
	/// Several codes share one target: 6 and 33 open Squad; 17, 18 and 41 open the hero bag; 26 and
	/// 44 open the tower; 29 and 34 open fashion; 46 and 47 open friends; 37 and 99 open the
	/// duplicate. Codes 14, 15, 32 and 36 are matched but do nothing, and any unlisted code, such
	/// as 0 or 50, falls through the switch with no effect.
	/// </summary>
	public void jumpToOtherModel(int whitch)
	{
		// Fetched fresh on each call instead of in the constructor, so every jump uses whatever
		// root SceneConfig holds at that moment.
		this._root = SceneConfig.instance()._root;
		switch (whitch)
		{
		case 1:
			this.jumpToEliteDuplicate();
			break;
		case 2:
			this.jumpToCoffeeHouse();
			break;
		case 3:
			this.jumpToMestryShop();
			break;
		case 4:
			this.jumpToSearchTreasure();
			break;
		case 5:
			this.jumpToContest();
			break;
		case 6:
			this.jumpToSquad();
			break;
		case 7:
			this.jumpToShop();
			break;
		case 8:
			this.jumpToArena();
			break;
		case 9:
			this.jumpToDuplicateActivity();
			break;
		case 10:
			this.jumpToPet();
			break;
		case 11:
			this.jumpToMineral();
			break;
		case 12:
			this.jumpToAstrology();
			break;
		case 13:
			this.jumpToMonthSign();
			break;
		case 14:
			break;
		case 15:
			break;
		case 16:
			this.jumpToEquipBag();
			break;
		case 17:
			this.jumpToHeroBag();
			break;
		case 18:
			this.jumpToHeroBag();
			break;
		case 19:
			this.jumpToTreasuerBag();
			break;
		case 20:
			this.jumpToTreasureRab();
			break;
		case 21:
			this.jumpToRefineCenter();
			break;
		case 22:
			this.jumpToDestiny();
			break;
		case 23:
			this.jumpToGuildMain();
			break;
		case 24:
			this.jumpToEquipWash();
			break;
		case 25:
			this.jumpToTreasureRefine();
			break;
		case 26:
			this.jumpToTower();
			break;
		case 27:
			this.jumpToBossFight();
			break;
		case 28:
			this.jumpToHunterSoul();
			break;
		case 29:
			this.jumpToFashion();
			break;
		case 30:
			this.jumpToDailyTask();
			break;
		case 31:
			this.jumpToFashionBag();
			break;
		case 32:
			break;
		case 33:
			this.jumpToSquad();
			break;
		case 34:
			this.jumpToFashion();
			break;
		case 35:
			this.jumpToRebelBoss();
			break;
		case 36:
			break;
		case 37:
			this.jumpToDuplicate();
			break;
		case 38:
			this.jumpToChat();
			break;
		case 39:
			this.jumpToHeroPeiYang();
			break;
		case 40:
			this.jumpToSeventDays();
			break;
		case 41:
			this.jumpToHeroBag();
			break;
		case 42:
			this.jumpToRedCard();
			break;
		case 43:
			this.jumpToVIPWelfare();
			break;
		case 44:
			this.jumpToTower();
			break;
		case 45:
			this.jumpToHeroIncoming();
			break;
		case 46:
			this.jumpToFriend();
			break;
		case 47:
			this.jumpToFriend();
			break;
		case 48:
			this.jumpToLimitTunGou();
			break;
		case 49:
			this.jumpToEquipRefine();
			break;
		case 99:
			this.jumpToDuplicate();
			break;
		case 100:
			this.jumpToShop_Prop();
			break;
		}
	}
	private void jumpToEliteDuplicate()
	{
		// The Modules flag is tested before checkSystemOpen, so when the flag is false only tip
		// 10024 appears and the open check is never run.
		if (!this._root.Modules["elitecopy"].AsBool)
		{
			// Elite duplicate, contest, activity duplicate and mineral show tip 10024 when their
			// flag is off; the other flag-gated jumps show 10071.
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.EliteDuplicate, true))
		{
			// Opens the shared DuplicateOther control with false as the second argument, then sets
			// tab 0 on the C_Duplicate model; jumpToDuplicateActivity opens the same control and
			// sets tab 2.
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"], false);
			(this._root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(0);
			// Posted only after the control is added; a jump blocked by either gate sends no
			// checkNextNode event.
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToCoffeeHouse()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.CoffeeHouse, true))
		{
			// Six jumps open this same WonderfulActivity control and differ only in the string id
			// then passed to returnActivity on its model: 3 here, then 6, 9, 7, 5 and 27.
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("3");
		}
	}
	private void jumpToMestryShop()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.SecretShop, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("6");
		}
	}
	private void jumpToSearchTreasure()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.DragonTreasure, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("9");
		}
	}
	private void jumpToContest()
	{
		if (!this._root.Modules["assault"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Contest, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Contest"]);
		}
	}
	private void jumpToSquad()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Squad, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Squad"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToShop()
	{
		// The store flag and ModelLevel.Shop gate both this jump and jumpToShop_Prop.
		if (!this._root.Modules["store"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Shop, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Shop"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToArena()
	{
		if (!this._root.Modules["arena"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Arena, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Arena"]);
		}
	}
	private void jumpToDuplicateActivity()
	{
		if (!this._root.Modules["activitycopy"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.DuplicateActivity, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["DuplicateOther"], false);
			(this._root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(2);
		}
	}
	private void jumpToPet()
	{
		if (!this._root.Modules["pet"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Pet, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["PetMain"]);
			// The pet counter is zeroed only after a successful open; if either gate blocks the
			// jump, the counter keeps its value.
			this._root.RedModeulesInfo["pet"].AsInt = 0;
		}
	}
	private void jumpToMineral()
	{
		if (!this._root.Modules["minearea"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10024));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Mineral, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Mineral"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToAstrology()
	{
		if (!this._root.Modules["aster"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Astrology, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Astrology"]);
		}
	}
	private void jumpToMonthSign()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.SignIn, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("7");
		}
	}
	private void jumpToEquipBag()
	{
		if (!this._root.Modules["equip"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipStrength, true))
		{
			// BagParam.bagType is a static value set before the bag control is added, so it is
			// already in place when the bag opens. The equip jumps use 1, the treasure jumps 11
			// and the fashion bag 14.
			BagParam.bagType = 1;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["EquipBag"]);
			this._root.RedModeulesInfo["equip"].AsInt = 0;
		}
	}
	private void jumpToHeroBag()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.HeroStrength, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Generals"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			this._root.RedModeulesInfo["hero"].AsInt = 0;
		}
	}
	private void jumpToTreasuerBag()
	{
		if (!this._root.Modules["bag"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.TreasureStrength, true))
		{
			BagParam.bagType = 11;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Bag"]);
			this._root.RedModeulesInfo["props"].AsInt = 0;
		}
	}
	private void jumpToTreasureRab()
	{
		if (!this._root.Modules["snatch"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.RabTreasure, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Treasure"]);
		}
	}
	private void jumpToRefineCenter()
	{
		if (!this._root.Modules["refund"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Refine, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Refine"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToDestiny()
	{
		if (!this._root.Modules["destiny"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// Destiny runs its own level test before checkSystemOpen. For example, if
		// getModelNeedLevelById returns 30, a player at level 29 gets tip 1017, while a player at
		// level 30 goes on to the open check.
		if (StringUtil.getModelNeedLevelById(ModelLevel.Destiny) > this._root.UserInfo["level"].AsInt)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1017));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Destiny, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Destiny"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToGuildMain()
	{
		if (!this._root.Modules["team"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Alliance, true))
		{
			int teamId = this._root.UserInfo["team_id"].AsInt;
			// A team_id above zero opens Guild. Zero or a negative value opens GuildCreate and
			// sets tag 1 on its model.
			if (0 < teamId)
			{
				this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Guild"]);
			}
			else
			{
				this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["GuildCreate"]);
				(this._root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
			}
		}
	}
	private void jumpToEquipWash()
	{
		if (!this._root.Modules["equip"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// Opens the same EquipBag with bagType 1 as jumpToEquipBag and jumpToEquipRefine, but does
		// not clear the equip counter as they do.
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipWash, true))
		{
			BagParam.bagType = 1;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["EquipBag"]);
		}
	}
	private void jumpToTreasureRefine()
	{
		if (!this._root.Modules["bag"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// Same steps as jumpToTreasuerBag, including bagType 11 and clearing the props counter;
		// only the code that leads here differs.
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.TreasureStrength, true))
		{
			BagParam.bagType = 11;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Bag"]);
			this._root.RedModeulesInfo["props"].AsInt = 0;
		}
	}
	private void jumpToTower()
	{
		if (!this._root.Modules["tower"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Tower, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["TrialTower"]);
		}
	}
	private void jumpToBossFight()
	{
		if (!this._root.Modules["bossfight"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.BossFight, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["BossFight"]);
		}
	}
	private void jumpToHunterSoul()
	{
		if (!this._root.Modules["fightsoul"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Gem, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["HunterSoul"]);
		}
	}
	private void jumpToFashion()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.HeroFashion, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["FashionDress"]);
			(this._root.MVCManagerInc.get_model("C_FashionDress") as M_FashionDress).setComeInType(0);
		}
	}
	private void jumpToDailyTask()
	{
		if (!this._root.Modules["dailytask"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// Same level test as destiny, using ModelLevel.DailyTask and tip 1017.
		if (StringUtil.getModelNeedLevelById(ModelLevel.DailyTask) > this._root.UserInfo["level"].AsInt)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1017));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.DailyTask, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["NewTask"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToFashionBag()
	{
		if (!this._root.Modules["equip"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// This jump has no checkSystemOpen step, so once the equip flag is on it always sets
		// bagType 14 and adds EquipBag. It then calls the model's on_BtnMenuClick handler directly
		// with an EventData holding "2".
		BagParam.bagType = 14;
		this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["EquipBag"]);
		(this._root.MVCManagerInc.get_model("C_EquipBag") as M_EquipBag).on_BtnMenuClick(new EventData(this, "2"));
	}
	private void jumpToRebelBoss()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.RebelBoss, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["RebelBoss"]);
		}
	}
	private void jumpToChat()
	{
		if (!this._root.Modules["chat"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Chat, true))
		{
			// Chat is the one jump that builds its control object itself and registers it under
			// the name C_Chat with add_control, instead of using add_control_json with an
			// MVCConfig entry.
			C_Chat c_Chat = new C_Chat();
			this._root.MVCManagerInc.add_control("C_Chat", c_Chat);
			this._root.RedModeulesInfo["chat"].AsInt = 0;
		}
	}
	private void jumpToHeroPeiYang()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.HeroPeiYang, true))
		{
			// Opens the same Generals control as jumpToHeroBag with the same event and
			// hero-counter reset; only the ModelLevel gate differs.
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Generals"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			this._root.RedModeulesInfo["hero"].AsInt = 0;
		}
	}
	private void jumpToSeventDays()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.SeventDays, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["SeventDays"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	private void jumpToRedCard()
	{
		// Passes a SystemType value to checkSystemOpen, where every other jump passes a ModelLevel
		// value.
		if (SceneConfig.instance().checkSystemOpen(SystemType.RedCard, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["RedCard"]);
		}
	}
	private void jumpToVIPWelfare()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.VIPWelfareWeek, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("5");
		}
	}
	private void jumpToHeroIncoming()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.HeroIncoming, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["WonderfulActivity"]);
			(this._root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("27");
		}
	}
	private void jumpToFriend()
	{
		if (!this._root.Modules["friend"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		// Friends are gated by their Modules flag alone; there is no checkSystemOpen step.
		this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Friend"]);
	}
	private void jumpToLimitTunGou()
	{
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.LimitTuanGou, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["LimitTuanGou"]);
		}
	}
	private void jumpToEquipRefine()
	{
		if (!this._root.Modules["equip"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
		{
			BagParam.bagType = 1;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["EquipBag"]);
			this._root.RedModeulesInfo["equip"].AsInt = 0;
		}
	}
	private void jumpToDuplicate()
	{
		// No flag or open check is made, so codes 37 and 99 always reach add_control_json.
		this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Duplicate"], false);
	}
	private void jumpToShop_Prop()
	{
		if (!this._root.Modules["store"].AsBool)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(ModelLevel.Shop, true))
		{
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Shop"]);
			// The model is looked up after the Shop control is added, and tab 1 is then set on it;
			// code 7 opens the same control without setting a tab.
			M_Shop shopModel = this._root.MVCManagerInc.get_model("C_Shop") as M_Shop;
			shopModel.SetTargetTabIndex(1);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
}
