/*
 * Model behind the squad (lineup) screen. init caches the player level, registers seven
 * server-response handlers and the button callbacks, then builds the slot icons, the selected
 * hero's panel and the jiban slots. User actions build JSON requests with codes such as "18-5" or
 * "18-10" and send them through NetProxyInc. The matching Php_18_* handler updates heroService and
 * the bag when the reply code is 0, then redraws through initIcon, initRoleIcon, heroChanged and
 * initJibanIcon, and announces newly met bonds through checkNewJiBanProperty. selectHeroIndex,
 * lineUpNum and _herobackId are shared state that these steps both read and rewrite. Destroy must
 * be called to remove the seven handlers that init registered.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


public class M_Squad : ModelBase
{
    /// <summary>
    /// Number of jiban slots on each side; the two level tables below hold exactly this many
    /// entries.
    /// </summary>
    private const int MAX_JIBAN_ICONS = 5;
    /// <summary>
    /// Position of the first jiban slot. Left slots get even positions 6, 8 … 14 and right slots
    /// get odd positions 7 … 15; initJibanIcon maps them back with (pos-6)/2 and (pos-7)/2.
    /// </summary>
    private const int JIBAN_ICON_INDEX = 6;

	public V_Squad Viewer;
	
	public C_Squad Controler;
	
	private int Lv ;
	
	/////////////选人方阵
	private List<C_SquadIconItem> iconList ;		//选人icon数组
	/// <summary>
	/// Values 0 to 5 are lineup slots and 6 is the jiban panel, since heroChanged clamps anything
	/// of 6 or more to 6. When an empty slot is chosen, this equals lineUpNum.
	/// </summary>
	private int selectHeroIndex;					//选中英雄位置
	/// <summary>
	/// Set to the category passed to initChangeEquip.
	/// </summary>
	private int selectEquipIndex;					//选中装备位置；	
	
	////////////选人内容
	private string _herobackId ;
    /// <summary>
    /// The first six entries track the lineup slots: initIcon resets them to -1 (empty) and sets 0
    /// for each occupied slot. HeroInfoClick reads -1 to choose between the change-hero panel and
    /// the info panel. The seventh entry is never reset.
    /// </summary>
    private int[] HeroIdArr = new int[] { -1,-1,-1,-1,-1,-1, -2};
	/// <summary>
	/// Count of lineup heroes, set by initRoleIcon. heroChanged treats any position at or beyond
	/// this value as an empty slot, and initJibanIcon builds one text block per hero up to this
	/// count.
	/// </summary>
	private int lineUpNum ;
	private int lineUpStatus;
	/// <summary>
	/// Set by initIcon from Lv, in the range 1 to 6.
	/// </summary>
	private int lineupmax;				//最大阵容数
	/// <summary>
	/// Stays true until initRoleIcon first meets the hero at position 0 and selects it, so that
	/// auto-selection happens only once.
	/// </summary>
	private bool initRole ;
	
	
    //一鍵符灵|武技
	private int clickSoulId ;			//点击符灵id
	/// <summary>
	/// Set together with clickSoulId by setOldSoulId; both are returned by saveSoulIdAndHeroId.
	/// </summary>
	private int clickSoulIndex ;		//点击符灵index
	/// <summary>
	/// oneKeyEquip_sendCode sends "18-7" for 0 and "18-8" for 1. changeToSoulsView sets this to 1
	/// and changeToEquipsView sets it to 0.
	/// </summary>
	private int oneKeyType ;			//一键类型，0为一键换符灵，1为一键换装备

    //点击符灵洗练|学习
    private JSONArray soulInfo;

	/// <summary>
	/// Null whenever setSelectHero has cleared the panel. The buttons that need a hero check it and
	/// show tip 11097 when it is null.
	/// </summary>
	public Hero m_hero;

    //羁绊文字飞入动
    private int flyTxtIndex;

    //上阵英雄羁绊文字
    private List<SquadJibanTextItem> jibanTextItemList;
    /// <summary>
    /// Player levels that unlock left jiban slot i. initJibanIcon keeps a slot locked while Lv is
    /// below its level; for example, Lv 62 unlocks left slots 0 to 2.
    /// </summary>
    private int[] jibanActiveLevelsL = new int[] { 25, 40, 60, 70, 80 };
    /// <summary>
    /// Unlock levels for the right slots; at Lv 62, right slots 0 and 1 (30 and 50) are open.
    /// </summary>
    private int[] jibanActiveLevelsR = new int[] { 30, 50, 65, 75, 85 };
    /// <summary>
    /// Indexed by hero color minus one in initHeroBg, so a color must lie between 1 and 8.
    /// </summary>
    private string[] heroBg = new string[] { "01-6", "01-6", "01-8", "01-7", "01-9", "01-9a", "01-9b", "01-9c" };
   
	/////////////////////////////////////////////////////////////////////////////////////
	
    /*	
     * 
     * Action send
     * 
     */
    public void init()
    {
		//初始数据
		jibanTextItemList = new List<SquadJibanTextItem>();
        // Both lists must exist before initIcon and initJibanIcon below add to them.
        iconList = new List<C_SquadIconItem>();

		// Lv is assigned only here, so the slot counts and unlock checks use the level from the
		// moment init ran.
		Lv = _root.UserInfo["level"].AsInt;
		// Lets the first initRoleIcon call select the hero at position 0.
		initRole = true;	

		
		
		//添加回调
		EventCenter.instance().asyn_add(this, "Php_18_7");  //一键装备强化
		// Each string names a method of this class that receives the server reply; Destroy removes
		// the same seven names.
		EventCenter.instance().asyn_add(this, "Php_18_5");	//上阵下阵
		EventCenter.instance().asyn_add(this, "Php_18_10");	//替换装备
		EventCenter.instance().asyn_add(this, "Php_18_11");	//卸下装备
		EventCenter.instance().asyn_add(this, "Php_18_12");	//羁绊英雄上阵
		EventCenter.instance().asyn_add(this, "Php_18_13");	//卸下羁绊英雄
		EventCenter.instance().asyn_add(this, "Php_18_8");	//一键符灵
		
		//添加按钮消息
		Viewer.DoubtfulBtn.onClick.Add(new EventDelegate(this, "on_click",new EventData(this,"Doubtful")));            //查阅阵法
        // Every button except TestBtn goes to on_click, which switches on the name carried by the
        // EventData.
        Viewer.ZenSoulBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ZenSoul")));            //查阅符灵
        Viewer.HeroInfoBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroInfo")));          //英雄信息
        Viewer.OneKeyEquipBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "OneKeyEquip")));     //一键注灵
        Viewer.FashionDressBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "FashionDress")));  //换装
        Viewer.EvolutBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Evolution")));           //讲阶按钮
		// This button goes to on_TestBtn_click instead and passes no name.
		Viewer.TestBtn.onClick.Add(new EventDelegate(this,"on_TestBtn_click",new EventData(this,null)));

        //Center On
        Viewer.CenterChild.onCenter = onFinished;

        // Build
        for (int i = 0; i < 6; ++i)
        {
            // index is the slot 0 to 5. Equipment of category c is drawn in slot c-1 and treasure
            // of category c in slot 6-c, both in setSelectHero and in onEquipClick.
            Viewer.Equips[i].root = _root;
            Viewer.Equips[i].index = i;
        }
        
		// Eight soul slots; setSelectHero fills them in the order of the fightsouldata array.
		for (int i = 0; i < 8; ++i)
        {
			Viewer.Souls[i].root = _root;
        }

        for (int i = 0; i < MAX_JIBAN_ICONS; ++i)
        {
            // For i = 0 this gives positions 6 and 7; for i = 4 it gives 14 and 15.
            Viewer.JibanIconsL[i].Build(_root, 2 * i + JIBAN_ICON_INDEX);
            Viewer.JibanIconsR[i].Build(_root, 2 * i + JIBAN_ICON_INDEX + 1);
        }
        // The order matters. initIcon sets lineupmax and fills iconList, which initRoleIcon reads.
        // initRoleIcon sets lineUpNum, which initJibanIcon loops over.
        initIcon();				//初始化角色框框的开启
		initRoleIcon();			//初始化选中英雄的头像
        initJibanIcon();        //羁绊英雄头像
        // If no hero was selected by initRoleIcon, this shows a tip and leaves the dress button as
        // it is.
        initBtnOpen();
        // Loads bond data for every lineup hero before any checkNewJiBanProperty call compares
        // against it.
        initLineUpHeroJiBanInfo();
    }
	
	public void Show()
	{
		// Reselects the current slot and scrolls to it.
		heroChanged(selectHeroIndex);
	}
	
	private void initBtnOpen()
	{
		// m_hero is still null when no hero sits at position 0.
		if(this.m_hero == null)
        {
			StringUtil.showSystemTip(11097);
			return;
		}
		// The dress button shows only when the "dress" module flag is true.
		bool isOpen = _root.Modules["dress"].AsBool;
		Viewer.FashionDressBtn.gameObject.SetActive(isOpen);	//装扮按钮

	}
	
	
    /*	
     * 
     * 模块刷新 
     * 
     */
    public void refresh()
    {
		// Panels opened from here (hero info, change equip, refine) deactivate the viewer, so it
		// is turned back on first.
		Viewer.gameObject.SetActive(true);
		
		initIcon();
		initRoleIcon();
        // Reapplies the selection so the property panel shows the reloaded hero data.
        heroChanged(selectHeroIndex);
	}
	
	
	////////////////////////////////////////////////////////////////////////////////
	
	
    /*	
     * 
     * Mosel 响应Action
     * 
     */
	

    //Center On 回调
    private void onFinished(GameObject obj)
    {
        // Centered children are named with 1-based numbers; "3" gives index 2. Parse throws if a
        // name is not an integer.
        int index = System.Int32.Parse(obj.name) - 1;
        // Centering on the slot that is already selected does nothing.
        if (index == selectHeroIndex)
        {
            return;
        }

        // No scroll is needed because the center-on already placed the item.
        heroChanged(index, false);
        initSquadIcons(index);
    }

    //右边第一个icon标号为1
    //最右边第二个为4
    private void initSquadIcons(int index)
    {
        // Springs IconGroup horizontally in steps of 110. For index 1: when x < -3 the group moves
        // to x = -113. For index 5: when x < 217 it moves to -223. Index 3 never moves the group.
        switch (index)
        {
            case 0:
            case 1:
            case 2:
                if (Viewer.IconGroup.transform.localPosition.x < -3-(index-1) * 110)
                {
                    SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3-index * 110, Viewer.IconGroup.transform.localPosition.y, 0), 100);
                }
                break;

            case 3:
                break;

            case 4:
            case 5:
            case 6:
                if (Viewer.IconGroup.transform.localPosition.x < -3 +(index-3) * 110)
                {
                    SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 -(index-3) * 110, Viewer.IconGroup.transform.localPosition.y, 0), 100);
                }
                break;
        }
    }
	
	//响应的按键函数
    private void on_click(EventData e)
    {
        // e.Name is the string given to each EventData in init.
        switch (e.Name)
        {
            case "Doubtful"://查阅阵法
                // Adds the lineup view without hiding this panel; heroChanged deletes it again.
                C_LineUp line = new C_LineUp();
                _root.MVCManagerInc.add_control("C_LineUp", line);
                break;

			case "ZenSoul"://查阅符灵
				// The fightsoul module must be enabled before the level check below.
				if(!_root.Modules["fightsoul"].AsBool)
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
					return;
				}
				if(m_hero == null)
                {
					StringUtil.showSystemTip(11097);
					return;
				}
				
				// Each click flips the view: with oneKeyType 0 it shows souls (setting it to 1),
				// and with 1 it shows equipment (setting it to 0).
				if (SceneConfig.instance().checkSystemOpen(ModelLevel.Gem, true))
				{
					if(oneKeyType == 0)
						changeToSoulsView();
					else if(oneKeyType == 1)
						changeToEquipsView();
				}
                break;
			
		
			case "HeroInfo"://英雄信息
                HeroInfoClick();
                break;
			
			case "OneKeyEquip"://一键装备

				// The hero check and the choice of request code happen inside
				// oneKeyEquip_sendCode.
				oneKeyEquip_sendCode();
                break;

            case "FashionDress":
                intoFashionDress();
                break;

            case "Evolution":
                // intoEvolutionPanel calls methods on m_hero, so it must not be null.
                if (this.m_hero == null)
                {
                    StringUtil.showSystemTip(11097);
                    return;
                }
                // The panel opens only if the stars and the next-step checks inside pass.
                intoEvolutionPanel();
                break;
        }
    }


    //////////////////////////////////////////部分按钮响应函数///////////////////
    private void intoEvolutionPanel()
    {
        // A hero at position 0 passes regardless of stars; any other hero needs at least 4 stars.
        if (m_hero.getStars() < 4 && m_hero.getPosition()!=0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10628));
            return;
        }
        // An empty forward step means no next stage, so the panel stays closed.
        if (m_hero.getForwardstep() == string.Empty)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10191));
            return;
        }
        
        C_GeneralsAdvanced generalCtrl = new C_GeneralsAdvanced();
        _root.MVCManagerInc.add_control("C_GeneralsAdvanced", generalCtrl);
        // The hero is reloaded from heroService by back id rather than passing m_hero, and the
        // view is opened in mode 1.
        generalCtrl.Modeler.initView(this._root.heroService.loadDataByBackId(m_hero.getBackId()), 1);
        
        // Squad is hidden, not deleted, so it can be shown again afterwards.
        _root.MVCManagerInc.hide_control("C_Squad");
    }

    private void intoFashionDress()
    {
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.Fashion, true))
        {
            // Squad is deleted, unlike the evolution and hero panels, and fashion is told it was
            // entered in mode 1.
            this._root.MVCManagerInc.del_control("C_Squad");
            
            C_FashionDress Controler = new C_FashionDress();
            _root.MVCManagerInc.add_control("C_FashionDress", Controler);
            Controler.Modeler.setComeInType(1);
        }
	}

	private void oneKeyEquip_sendCode()
    {
        if (this.m_hero == null)
        {
            StringUtil.showSystemTip(11097);
            return;
        }
        if (oneKeyType == 0)
        {
            // The strengthen request is sent only when EquipStrength is open; checkSystemOpen is
            // given true here.
            if (SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength, true))
            {
                JSONNode info = new JSONClass();
                info["code"] = "18-7";
                info["data"] = new JSONClass();
                // _herobackId is the hero last shown by setSelectHero.
                info["data"]["user_hero_id"] = _herobackId;
                _root.NetProxyInc.send_to_socket_php(info, true);
            }
        }
        else if (oneKeyType == 1)
        {
            // Unlike the 18-7 branch, no system-open check is made here.
            JSONNode info = new JSONClass();
            info["code"] = "18-8";
            info["data"] = new JSONClass();
            info["data"]["user_hero_id"] = _herobackId;
            _root.NetProxyInc.send_to_socket_php(info, true);
        }
    }
	
	private void HeroInfoClick()
	{
        // The jiban panel (6) has no single hero to show.
        if (6 <= selectHeroIndex)
        {
            return;
        }
		
		// -1 marks an empty slot (set by initIcon), so the change-hero panel opens; an occupied
		// slot opens the info panel instead.
		if(HeroIdArr[selectHeroIndex] == -1)
		{
            //弹出替换英雄界面
            C_ChangeHero _heroC = new C_ChangeHero();
			_root.MVCManagerInc.add_control("C_ChangeHero", _heroC);	
			_root.MVCManagerInc.hide_control("C_Squad");	
		}
		else
		{
            //弹出英雄详细信息
			C_HeroInfo _heroInfoC = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo",_heroInfoC);
			// Mode 1 is passed, and the hero is reloaded by _herobackId.
			_heroInfoC.Modeler.SetInfo(_root.heroService.loadDataByBackId(_herobackId),1);
            Viewer.gameObject.SetActive(false);
		}
        // Sent after either branch.
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	public void EquipInfo(Goods good)
	{
        //防止为空后点击
		if("-1"==_herobackId)
		{
			// No hero is shown, so nothing opens and checkNextNode is not sent.
			return;
		}
		else if(good.getType()==11)	//如果是宝物显示宝物界面
		{
			// Type 11 is tested first, so a type-11 item with a suit id still opens the treasure
			// view.
			C_TreasureInfo _heroC = new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_TreasureInfo", _heroC);			
			_heroC.Modeler.setInfo(good,4);
		}
		else if(0 < good.getSuit_id())	//如果是套装显示套装界面
		{
			C_SuitEquipInfo _equipInfoC = new C_SuitEquipInfo();
			// The suit panel is registered under the same name, "C_EquipInfo", as the plain
			// equipment panel.
			_root.MVCManagerInc.add_control("C_EquipInfo",_equipInfoC);
			_equipInfoC.Modeler.SetInfo(good,2);
		}
		else							//否则显示装备界面	
		{
			C_EquipInfo _equipInfoC = new C_EquipInfo();
			_root.MVCManagerInc.add_control("C_EquipInfo",_equipInfoC);
			_equipInfoC.Modeler.SetInfo(good,2);
		}
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	//一键强化回调

    public void Php_18_7(EventData _v)
    {
        // Code 0 means success; any other code skips the refresh, but checkNextNode is still sent
        // below.
        int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code ==0)
        {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray,false);
            
			// Reloads the selected hero so the panel shows the new item data.
			setSelectHero(_root.heroService.loadDataByBackId(_herobackId));

            // Any bond that became active through the change is announced.
            checkNewJiBanProperty(m_hero);
		}
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }

    //替换装备回调
    private void Php_18_10(EventData _v)
    {
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code ==0)
        {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
            
            // initIcon runs before heroChanged so that HeroIdArr and the slot icons are current.
            initIcon();
            heroChanged(selectHeroIndex);
            initJibanIcon();

            checkNewJiBanProperty(m_hero);
		}
    }

    //卸下装备回调
    public void Php_18_11(EventData _v)
    {
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code ==0)
        {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
            
            initIcon();
			heroChanged(selectHeroIndex);

            checkNewJiBanProperty(m_hero);
		}
    }

    //羁绊英雄上阵 重新刷新
    private void Php_18_12(EventData _v)
    {
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code ==0)
        {
            // Title is hidden because the jiban panel is the active view.
            Viewer.Title.SetActive(false);
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10466));
            initJibanIcon();
            // Resets the fly index so this batch of notices is numbered from 0; each announced
            // bond increments it.
            flyTxtIndex = 0;
            foreach (Hero hero in _root.heroService.getAllLineUpHeros())
            {
                // Every lineup hero is checked, since a new jiban hero can satisfy bonds of any of
                // them.
                checkNewJiBanProperty(hero);
            }
        }
    }

    //卸下羁绊武将==初始化羁绊数值
    private void Php_18_13(EventData _v)
    {
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code ==0)
        {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10467));
            initJibanIcon();
            // Bonds that are no longer met are removed from each hero's jiBanInfo without any
            // notice.
            foreach (Hero hero in _root.heroService.getAllLineUpHeros())
            {
                checkNewJiBanProperty(hero);
            }
        }
    }

    //一键符灵回调
    private void Php_18_8(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode content = (_v.Data as JSONNode)["content"];
            _root.heroService.updateHeroList(content);
            _root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
			// Only the panel is redrawn; jiban icons and bond checks are not rerun here.
			setSelectHero(_root.heroService.loadDataByBackId(_herobackId));
		}
    }

    //点击更换装备icon响应函数
    public void initChangeEquip(int category)
    {
        // Nothing happens when no hero is shown.
        if ("-1" == _herobackId)
        {
            return;
        }
        else 
        {   
			selectEquipIndex = category;	
            C_ChangeEquip _changeC = new C_ChangeEquip();
            _root.MVCManagerInc.add_control("C_ChangeEquip", _changeC);
            // The change-equip panel receives the slot category; this viewer is hidden until
            // refresh.
            _changeC.Modeler.equipInit(category);
            Viewer.gameObject.SetActive(false);
        }
    }
	
	public void EquipInfoWash(string _id)
	{
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
        {
            // _id is parsed as an int and looked up in the bag; if no item is found, nothing
            // opens.
            Goods good = _root.BagDataInc.getGoodsById(System.Int32.Parse(_id));
            if (good != null)
            {
                if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
                {
                    C_EquipStrength EquipStrengthC = new C_EquipStrength();
                    _root.MVCManagerInc.add_control("C_EquipStrength", EquipStrengthC);
                    // Opens the strength panel on tab 1 for this item, with the mode arguments 2
                    // and 1.
                    EquipStrengthC.Modeler.setInfo(good, 2, 1);
                    EquipStrengthC.Modeler.chgeTabBtnStatus(1);
                    Viewer.gameObject.SetActive(false);
                }
            }
        }

	}
	
    //替换装备时候点击已经装备的装备的响应
    public void onEquipPutDown(string _equipId)
    {
        JSONNode info = new JSONClass();
        info["code"] = "18-11";
        info["data"] = new JSONClass();

        // user_hero_id is taken from the lineup hero whose position equals selectHeroIndex. If
        // none matches, the field is omitted; if several match, the last one wins.
        List<Hero> herolist = _root.heroService.getAllLineUpHeros();

        foreach (Hero hero in herolist)
        {
            if (selectHeroIndex == hero.getPosition())
            {
                info["data"]["user_hero_id"] = hero.getBackId();
            }
        }
        // Sent as "18-11"; Php_18_11 handles the reply.
        info["data"]["user_item_id"] = _equipId;

        _root.NetProxyInc.send_to_socket_php(info, true);
    }

    //点击英雄切换阵型 
    public void heroChanged(int _heroPostion)
    {
        // The public overload always scrolls.
        heroChanged(_heroPostion, true);
    }

    public void heroAdd(int _index)
    {
		// Selection goes to the first free slot, lineUpNum, whatever the argument.
		selectHeroIndex = lineUpNum;
        setSelectedBorder(selectHeroIndex);
		Viewer.PropertyPanel.gameObject.SetActive(true);
        // Scrolling to an icon means moving the scroll view by the negative of the icon parent's
        // local position.
        SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, Viewer.RoleIcons[selectHeroIndex].transform.parent.localPosition * -1.0f, 100);
        // A blank Hero clears the panel when its getLockon() returns -1.
        setSelectHero(new Hero());
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }
	


    //点击羁绊英雄事件 
    public void jibanAdd(int _index)
    {
        // Stores the jiban slot so a later HeroUp sends "18-12" for it, because that slot is above
        // 5.
        selectHeroIndex = _index;
        C_ChangeHero _heroC = new C_ChangeHero();
        _root.MVCManagerInc.add_control("C_ChangeHero", _heroC);
        _root.MVCManagerInc.hide_control("C_Squad");
    }

    //卸下羁绊英雄
    public void jibanPutdown(string heroid)
    {

        // heroid is sent unchanged; Php_18_13 handles the reply.
        JSONNode info = new JSONClass();
        info["code"] = "18-13";
        info["data"] = new JSONClass();
        info["data"]["user_hero_id"] = heroid;

        _root.NetProxyInc.send_to_socket_php(info, true);
    }

    private void heroChanged(int _heroPostion, bool scroll)
    {
        // Any open lineup view closes whenever the selection changes.
        _root.MVCManagerInc.del_control("C_LineUp");

        // Anything from 6 upward selects the jiban panel and hides the hero title and properties.
        if (6 <= _heroPostion)
        {
            selectHeroIndex = 6;
            setSelectedBorder(selectHeroIndex);
            Viewer.Title.SetActive(false);
            Viewer.PropertyPanel.gameObject.SetActive(false);
        }
        else
        {
            Viewer.Title.SetActive(true);
			Viewer.PropertyPanel.gameObject.SetActive(true);
            if (scroll)
            {
                SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, Viewer.RoleIcons[_heroPostion].transform.parent.localPosition * -1.0f, 100);
            }

            // An empty slot clears the panel and moves the selection to the first free slot. For
            // example, with lineUpNum 3, choosing position 5 selects 3.
            if (lineUpNum <= _heroPostion)
            {
                setSelectHero(new Hero());
                selectHeroIndex = lineUpNum;
                setSelectedBorder(selectHeroIndex);
            }
            else
            {
                // Returns the property panel to MainPanel at the origin before it is filled.
                Viewer.PropertyPanel.parent = Viewer.MainPanel.transform;
                Viewer.PropertyPanel.localPosition = new Vector3(0, 0, 0);

                // If no lineup hero has this position, the selection and the panel stay as they
                // were.
                for (int i = 0; i < lineUpNum; ++i)
                {
                    // The lineup list is fetched from heroService again on every pass.
                    if (_heroPostion == _root.heroService.getAllLineUpHeros()[i].getPosition())
                    {
                        setSelectHero(_root.heroService.getAllLineUpHeros()[i]);
                        selectHeroIndex = _heroPostion;
                        setSelectedBorder(selectHeroIndex);
                        break;
                    }
                }
            }
        }
    }

    //替换装备
    public void onEquipClick(Goods good)
    {

        JSONNode info = new JSONClass();
        info["code"] = "18-10";
        info["data"] = new JSONClass();
        // The hero is matched by position just as in onEquipPutDown.
        List<Hero> herolist = _root.heroService.getAllLineUpHeros();

		foreach (Hero hero in herolist) {
			if (selectHeroIndex == hero.getPosition())
			{
				info["data"]["user_hero_id"] = hero.getBackId();
			}
		}
		// Type 1 items are equipment, and the item they replace is in slot category-1; other types
		// use slot 6-category. For example, equipment category 3 replaces slot 2, and treasure
		// category 1 replaces slot 5.
		int type = good.getType();
		int index = good.getCategory();
        if (type == 1)
        {
            info["data"]["old_user_item_id"] = Viewer.Equips[index - 1].getId();
        }
        else
        {
            info["data"]["old_user_item_id"] = Viewer.Equips[6 - index].getId();
        }


        // Php_18_10 handles the reply.
        info["data"]["new_user_item_id"] = good.getBackId();
        _root.NetProxyInc.send_to_socket_php(info, true);
    }

    public void isShowTitle(bool isHide)
    {
        // Passing true shows the title.
        Viewer.Title.SetActive(isHide);
    }

    public void OnFetter()
    {
        // Scrolls to the fetter panel first; heroChanged(6) then switches without scrolling,
        // because 6 takes the branch that never scrolls.
        SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, Viewer.FetterPanel.localPosition * -1.0f, 100);
        heroChanged(6);
    }


	//更新上阵英雄阵容的
    private void HeroUp(string _backId)
    {
        JSONNode info = new JSONClass();
        info["code"] = "18-5";
		// Slots 6 and above are jiban slots, so they use the jiban request instead of the lineup
		// request.
		if(5 < selectHeroIndex)
			info["code"] = "18-12";
        info["data"] = new JSONClass();

        info["data"]["user_hero_id"] = _backId;
        // The position is sent as a string.
        info["data"]["position"] = selectHeroIndex + "";

        _root.NetProxyInc.send_to_socket_php(info, true);
    }
	
	//上阵成功回调
    private void Php_18_5(EventData _v)
    {	
	
		int code = (_v.Data as JSONNode)["code"].AsInt;

		if(code ==0)
        {
            // Clearing the cached bond ids means every bond still active counts as new below and
            // gets a fly notice.
            if (m_hero != null && m_hero.jiBanInfo != null)
            {
                m_hero.jiBanInfo.Clear();
            }
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
			// The reply's userinfo site is copied into UserInfo.
			_root.UserInfo["site"] = content["userinfo"]["site"];
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10466));
			// Same redraw order as init: initIcon, then initRoleIcon, which updates lineUpNum,
			// then the selection and the jiban icons.
			initIcon();				//初始化角色框框的开启
			initRoleIcon();			//初始化选中英雄的头像
			heroChanged(selectHeroIndex);
            initJibanIcon();

            // heroChanged can leave m_hero null when the selected slot is empty.
            if (m_hero != null)
            {
                checkNewJiBanProperty(m_hero);
            }
		}	
	}

    /*	
     * 
     * method
     * 
     */

    //角色方阵表情切换
    private void setSelectedBorder(int _heroPostion)
    {
        // Each icon receives the selected position and sets its own border from it.
        for (int i = iconList.Count, j = 0; j < i; j++)
        {
            iconList[j].SetSelectedBorder(_heroPostion);
        }
    }
	
	//设置点击选中的英雄后底部的信息
    private void setSelectHero(Hero hero)
    {
        // A lockon of -1 is treated as no hero, and the whole panel is blanked.
        if (-1 == hero.getLockon())
        {
            Viewer.BasePropertys[0].text = string.Empty;
            Viewer.BasePropertys[1].text = string.Empty;
            Viewer.BasePropertys[2].text = string.Empty;
            Viewer.BasePropertys[3].text = string.Empty;
            
            Viewer.HeroLevel.text = string.Empty;
            Viewer.HeroStrengthenLv.text = string.Empty;
            Viewer.HeroIntro.text = string.Empty;
            Viewer.HeroName.text = string.Empty;
            Viewer.QualityValue.text = string.Empty;

			// Setting m_hero to null here makes the buttons that need a hero show tip 11097.
			m_hero = null;
			for(int i = 0;i < Viewer.stars.Length;i++)
			{
				Viewer.stars[i].SetActive(false);
			}
			foreach (EquipInfo equip in Viewer.Equips)
			{
				equip.initData(null);
			}
			foreach (SoulInfo soul in Viewer.Souls)
            {
				soul.initData(null,"0");
			}
			// "-1" is the marker that EquipInfo and initChangeEquip test before acting.
			_herobackId = "-1";
			// Selection falls back to the first free slot.
			selectHeroIndex = lineUpNum;
            // As many red markers are turned off as the blank hero has equipInfos entries.
            for (int i = 0; i < hero.equipInfos.Length; ++i)
            {
                Viewer.EquipReds[i].SetActive(false);
            }
            
        }
        else
        {
			m_hero = hero;
			// The stats come from heroService's info for this back id, not from the Hero object.
			JSONNode heroInfo = _root.heroService.getHeroInfoById(hero.getBackId());

			//直接显示服务器返回的计算数值
			Viewer.BasePropertys[0].text = (string)heroInfo["HP"];
			Viewer.BasePropertys[1].text = (string)heroInfo["PHYADEF"];
			Viewer.BasePropertys[2].text = (string)heroInfo["MAGICDEF"];
			Viewer.BasePropertys[3].text = (string)heroInfo["ATK"];
			
			Viewer.QualityValue.text = (string)heroInfo["quality"];
            // For example, a forwardlevel of 3 shows "+3".
            Viewer.HeroLevel.text = "+" + heroInfo["forwardlevel"].Value;
            // Shows the hero's strength level over the cached player level, for example "…：30/45".
            Viewer.HeroStrengthenLv.text = string.Format(_root.getLanguageByCode(10143) + "：{0}/{1}", heroInfo["strengthlevel"].AsInt, Lv);

            Viewer.HeroIntro.text = (string)heroInfo["jiban"];
            Viewer.HeroName.text = HeroUtil.getTextColorBgStar(hero.getColor()) + (string)heroInfo["name"];
            initHeroBg(hero.getColor());
            initEquipRed(hero);

            // Shows one star object per star; with 3 stars, stars 0 to 2 are on and the rest are
            // off.
            int num = heroInfo["stars"].AsInt;

            for (int i = 0; i < Viewer.stars.Length; ++i)
             {
                if (i < num)
                {
                    Viewer.stars[i].SetActive(true);
                }
                else
                {
                    Viewer.stars[i].SetActive(false);
                }
            }

            // All slots are cleared first, so slots missing from the data below stay empty.
            foreach (EquipInfo equip in Viewer.Equips)
            {
                equip.initData(null);
            }

            foreach (SoulInfo soul in Viewer.Souls)
            {
                soul.initData(null, hero.getBackId());
            }	
   
            // Each entry holds the item id at index 1; the item is looked up in the bag and drawn
            // in slot category-1.
            if (null != heroInfo["equipdata"])
            {
                JSONArray equipData = heroInfo["equipdata"].AsArray;
                for (int i = equipData.Count, j = 0; j < i; j++)
                {
					Goods good = _root.BagDataInc.getGoodsById(equipData[j][1].AsInt);
                    int category = good.getCategory();
                    Viewer.Equips[category-1].initData(good);
                }
            }
            
            if (null != heroInfo["treasuredata"])
            {
                JSONArray equipData = heroInfo["treasuredata"].AsArray;
                for (int i = equipData.Count, j = 0; j < i; j++)
                {
					Goods good = _root.BagDataInc.getGoodsById(equipData[j][1].AsInt);
                    int category = good.getCategory();
                    // Treasure goes to slot 6-category, counting down from the last slot.
                    Viewer.Equips[6-category].initData(good);
                }
            }
			
            if (null != heroInfo["fightsouldata"])
            {
                JSONArray equipData = heroInfo["fightsouldata"].AsArray;
                // Kept for passSoulsInfo.
                soulInfo = equipData;
                for (int i = equipData.Count, j = 0; j < i; j++)
                {
                    Goods good = _root.BagDataInc.getGoodsById(equipData[j][1].AsInt);
                    // Ids not found in the bag are skipped. Souls are placed by array order j, not
                    // by category.
                    if (good == null)
                        continue;
                    int category = good.getCategory();
                    Viewer.Souls[j].initData(good, hero.getBackId());
                }
            }
			Viewer.Power.text = (string)_root.UserInfo["strength"];
			Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
            Viewer.Gold.text = (string)_root.UserInfo["gold"];
            Viewer.StarGrid.Reposition();
            // _herobackId and selectHeroIndex are set last, from the hero that was shown.
            _herobackId = hero.getBackId();
            selectHeroIndex = hero.getPosition();
            Viewer.JiBanScrollView.ResetPosition();
        }
    }

    //根据等级初始化icon
    private void initIcon()
    {
        //最大阵容数设置
        lineupmax = 1;

        int size = 3;
        if (Lv >= 2)
        {
            ++size;
            lineupmax = 2;
        }

        if (Lv >= 5)
        {
            lineupmax = 3;
            ++size;
        }

        if (Lv >= 12)
        {
            lineupmax = 4;
            ++size;
        }

        if (Lv >= 16)
        {
            lineupmax = 5;
            ++size;
        }

        if (Lv >= 25)
        {
            lineupmax = 6;
        }

        //阵容初始化
        int count = iconList.Count;
        // Only icons beyond the ones already in iconList are created; existing icons are never
        // removed.
        for (int i = 0; i < size; i++)
        {
            if (count <= i)
            {
                Transform trans = (Transform) Object.Instantiate(Viewer.IconCopyObj);
                trans.parent = Viewer.IconGroup;
                // Icons are placed 105 units apart starting at x = -192.
                trans.localPosition = new Vector3(-192 + i * 105, 373, 0);
                trans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                C_SquadIconItem icon = new C_SquadIconItem();
                icon.Build(trans.gameObject, transform, i);
                // Only when first created, the last icon gets state 3, and the one before it gets
                // state 4 while Lv is below 25.
                if (i == (size - 1))
                {
                    icon.SetInfo(null, 3);
                }                
                else if (i == (size - 2) && Lv < 25)
                {
                    icon.SetInfo(null, 4);
                }

                iconList.Add(icon);
                
            }
        }

        //可以上阵的改成白框
        for (int i = 0; i < 6; i++)
        {
            // The first six slots are reset each time, then marked 0 for each hero placed below.
            HeroIdArr[i] = -1;
        }
        List<Hero> list = _root.heroService.getAllLineUpHeros();
        int pos = 0;
        for (int i = 0, j = list.Count; i < j; i++)
        {
            Hero hero = list[i];
            pos = hero.getPosition();
            // Position -1 is skipped, and only positions below size-1 update an icon and
            // HeroIdArr.
            if (pos != -1)
            {
                if (pos < size - 1)
                {
                    HeroIdArr[pos] = 0;
                    C_SquadIconItem icon = iconList[pos];
                    icon.SetInfo(hero, 5);
                }
            }
        }
    }

    //根据品质/star，显示背景
    private void initHeroBg(int star)
    {
        // For example, color 3 selects heroBg[2].
        Viewer.HeroBg.spriteName = heroBg[star - 1];
    }

    private void initJibanIcon()
    {
        for (int i = 0; i < MAX_JIBAN_ICONS; ++i)
        {
            // Every slot is first reset to locked or unlocked with no hero.
            if (Lv < jibanActiveLevelsL[i])
            {
                Viewer.JibanIconsL[i].initIcon(true, null);
            }
            else
            {
                Viewer.JibanIconsL[i].initIcon(false, null);
            }
            if (Lv < jibanActiveLevelsR[i])
            {
                Viewer.JibanIconsR[i].initIcon(true, null);
            }
            else
            {
                Viewer.JibanIconsR[i].initIcon(false, null);
            }
        }
        // Odd positions go to the right column at (pos-7)/2 and even positions to the left at
        // (pos-6)/2; for example, position 11 goes to JibanIconsR[2] and position 8 to
        // JibanIconsL[1].
        List<Hero> jibanHeros = _root.heroService.getJibanList();
        {
            int pos;
            for (int i = 0; i < jibanHeros.Count; i++)
            {
                pos = jibanHeros[i].getPosition();
                if ((pos & 1) == 1)
                {
                    Viewer.JibanIconsR[(pos - 7) / 2].initIcon(false, jibanHeros[i]);
                }
                else
                {
                    Viewer.JibanIconsL[(pos - 6) / 2].initIcon(false, jibanHeros[i]);
                }
            }
        }

        // Text blocks from the previous call are destroyed before the new ones are built.
        clearJibanText();
        List<Hero> heros = _root.heroService.getAllLineUpHeros();
        int position = 0;
        // Uses lineUpNum from initRoleIcon, so the lineup list must hold at least that many
        // heroes.
        for (int i = 0; i < lineUpNum; ++i)
        {
            position = heros[i].getPosition();
            Transform bgTran = (Transform)Instantiate(Viewer.SquadJibanBg);
            bgTran.parent = Viewer.JibanTextTable.transform;
            // The block is named after the hero's position.
            bgTran.gameObject.name = position.ToString();
            bgTran.localScale = Vector3.one;
            bgTran.localPosition = Vector3.zero;

            Dictionary<string, JSONNode> jibanTextList = _root.heroService.getHeroJibanText(heros[i]);
            int n = 1;
            int activeNum = 0;
            foreach (KeyValuePair<string, JSONNode> data in jibanTextList)
            {
                Transform textTran = (Transform)Instantiate(Viewer.JibanTextItem);
                textTran.parent = bgTran;
                textTran.localScale = Vector3.one;
                // Rows stack 90 units apart: n = 1 sits at y = -80 and n = 2 at y = -170.
                textTran.localPosition = new Vector3(0, 10 + n * (-90), 0);
                SquadJibanTextItem jibanItem = textTran.GetComponent<SquadJibanTextItem>();
                jibanItem.init(data.Key, data.Value);
                // Counts the entries flagged active; the count goes to the title row.
                if (data.Value["active"].AsBool)
                {
                    ++activeNum;
                }
                ++n;
            }

            Transform nameTran = (Transform)Instantiate(Viewer.JibanNameItem);
            nameTran.parent = bgTran;
            nameTran.localScale = Vector3.one;
            nameTran.localPosition = Vector3.zero;
            SquadJibanTextItem jibanItem2 = nameTran.GetComponent<SquadJibanTextItem>();
            jibanItem2.SetComingType(0);
            jibanItem2.initJibanTitle(heros[i], activeNum);
            // Background height grows 80 per row; with 3 entries n ends at 4, giving 90 + 3×80 =
            // 330.
            bgTran.GetComponent<SquadJibanTextItem>().Bg.height = 90 + (n - 1) * 80;
            jibanTextItemList.Add(bgTran.GetComponent<SquadJibanTextItem>());
        }

        // Asks the table to lay out the new blocks.
        Viewer.JibanTextTable.repositionNow = true;
    }

    //清除羁绊文字
    private void clearJibanText()
    {
        // Destroys the game objects, then empties the list so a later call doesn't destroy them
        // again.
        for (int i = jibanTextItemList.Count, j = 0; j < i; j++)
        {
            Object.Destroy(jibanTextItemList[j].gameObject);
        }
        jibanTextItemList.Clear();
    }


	public void initEquipRed(Hero hero)
	{
		// The red markers change only when EquipStrength is open; otherwise they keep their
		// previous state.
		if(SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength, false))
		{
			for(int i=0;i<hero.equipInfos.Length;i++){
				bool has = hero.equipInfos[i].isHasSenior;
				Viewer.EquipReds[i].SetActive(has);
			}
		}
	}

    //初始化上阵武将icon
    private void initRoleIcon()
    {
        // The icon count from initIcon limits the placeholder below.
        int count = iconList.Count;
        //上阵武将icon
        lineUpNum = _root.heroService.getAllLineUpHeros().Count;


		if (0 < lineUpNum)
        {
			Hero hero;
            SceneConfig sc = SceneConfig.instance();
            // 增加绿,紫,橙星的底色
            for (int i = 0; i < lineUpNum; i++) 
            {
                hero = _root.heroService.getAllLineUpHeros()[i];

                //设为显示
				Viewer.RoleIcons[hero.getPosition()].transform.parent.gameObject.SetActive(true);
				// Textures are loaded under the "Squad" group, which Destroy releases.
				Viewer.RoleIcons[hero.getPosition()].mainTexture = (Texture)sc.LoadTexture("DialogHead/"+HeroIconUtil.getQuanjiangPicBySelf(hero,_root), "Squad");
                Viewer.RoleIcons[hero.getPosition()].MakePixelPerfect();

                //五星品质显示底图
                int star = hero.getStars();
				int position = hero.getPosition();
                // Above 4 stars the senior background is shown and the plain one is blanked;
                // otherwise the plain sprite is chosen by star count.
                if (4 < star)
                {
                    Viewer.SeniorHeroBg[position].gameObject.SetActive(true);
                    Viewer.LowHeroBg[position].spriteName = string.Empty;
                }
                else
                {
                    Viewer.SeniorHeroBg[position].gameObject.SetActive(false);
                    Viewer.LowHeroBg[position].spriteName = _root.getHeroIconBgSpriteByStars(star);
                }
                // initRole makes this auto-selection happen only on the first call.
                if (hero.getPosition() == 0 && initRole)
                {
                    initRole = false;
                    setSelectHero(hero);
                    setSelectedBorder(hero.getPosition());
                }
            }

			//显示已阵容英雄，最多5个
			if(lineUpNum < 6 && lineUpNum <(count - 2))
			{
				// Puts the "ren" placeholder in the first free slot when the lineup is below 6 and
				// below the icon count minus 2; for example, 5 icons allow it while lineUpNum < 3.
				Viewer.RoleIcons[lineUpNum].transform.parent.gameObject.SetActive(true);
				Viewer.RoleIcons[lineUpNum].mainTexture = (Texture)SceneConfig.instance().LoadTexture("DialogHead/ren", "Squad");
                Viewer.RoleIcons[lineUpNum].MakePixelPerfect();

                Viewer.SeniorHeroBg[lineUpNum].gameObject.SetActive(false);
                Viewer.LowHeroBg[lineUpNum].spriteName = string.Empty;
            }
			//大于等级后显示上阵英雄一人
			if(lineupmax ==6 && lineUpNum <lineupmax)
			{
				// At lineupmax 6 the placeholder is also drawn while any slot is free, so both
				// blocks may write the same slot.
				Viewer.RoleIcons[lineUpNum].transform.parent.gameObject.SetActive(true);
				Viewer.RoleIcons[lineUpNum].mainTexture = (Texture)SceneConfig.instance().LoadTexture("DialogHead/ren", "Squad");
                Viewer.RoleIcons[lineUpNum].MakePixelPerfect();

                Viewer.SeniorHeroBg[lineUpNum].gameObject.SetActive(false);
                Viewer.LowHeroBg[lineUpNum].spriteName = string.Empty;
            }

			// Asks the grid to reposition the icons it now shows.
			Viewer.Grid.repositionNow = true;
        }
        else
        {
            // With no lineup heroes only a tip is shown; no icon is changed.
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10470));
        }		
    }
	
	//显示tips界面
	private void showTipsPanel(int type, string title, string content)
	{
        // The tip panel is created under the NGUI root, not under this viewer.
        Transform trans = (Transform)Object.Instantiate(Viewer.TipsPanel);
        trans.parent = SceneConfig.instance().NGUIRoot;
        trans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trans.localPosition = new Vector3(0, 0, 0);
        TipPanel tipPanel = trans.GetComponent<TipPanel>();
        tipPanel.init(title,content);
        tipPanel.setType(type);				
	}

    //删除
    public void Destroy()
    {
		// Removes the same seven names that init registered.
		EventCenter.instance().remove(this, "Php_18_7");
		EventCenter.instance().remove(this, "Php_18_5");
		EventCenter.instance().remove(this, "Php_18_10");
		EventCenter.instance().remove(this, "Php_18_11");
		EventCenter.instance().remove(this, "Php_18_12");
		EventCenter.instance().remove(this, "Php_18_13");
        EventCenter.instance().remove(this, "Php_18_8");
		
		cleanControls();
        // Releases the textures that initRoleIcon loaded under "Squad".
        SceneConfig.instance().ReleaseTexture("Squad");
    }

    private void cleanControls()
    {
    }
	
	/*
	 * 
	 * 一键符灵Ui，指针及协议发送 
	 * 
	 */	
	//切换到符灵
	public void changeToSoulsView(int _index = -1)
	{
		// Sets oneKeyType to 1, so OneKeyEquip now sends "18-8".
		Viewer.SoulOrEquip.text = _root.getLanguageByCode(10537);
		Viewer.SoulOrEquipPic.spriteName = "equipment_n";
		Viewer.EquipT.gameObject.SetActive(false); 
		Viewer.FightSoulT.gameObject.SetActive(true);
		oneKeyType = 1;
	}
	
	//切换到装备
	public void changeToEquipsView()
	{
		// Sets oneKeyType to 0, so OneKeyEquip now sends "18-7".
		Viewer.SoulOrEquip.text = _root.getLanguageByCode(10538);
		Viewer.SoulOrEquipPic.spriteName = "zhanhun_n";
		Viewer.FightSoulT.gameObject.SetActive(false);
		Viewer.EquipT.gameObject.SetActive(true);
		oneKeyType = 0;
	}
	
	//设置点击的符灵id和符灵index
	public void setOldSoulId(int _id, int _index)
	{
		// Stored for saveSoulIdAndHeroId.
		clickSoulId = _id;
		clickSoulIndex = _index;
	}

    //保存当前的英雄backid id和符灵
	public int[] saveSoulIdAndHeroId()
	{
		int[] temp_id = new int[3];
        // When no hero is shown, _herobackId holds "-1", which parses to -1.
        temp_id[0] = System.Int32.Parse(_herobackId);
		temp_id[1] = clickSoulId;
		temp_id[2] = clickSoulIndex;
		return temp_id;
	}

    public JSONArray passSoulsInfo()
    {
        // The fightsouldata array from the last hero shown that had one.
        return soulInfo;
    }

    public int passHeroIndex()
    {
        // May be 6 when the jiban panel is selected.
        return selectHeroIndex;
    }


    //测试代码
	private void on_TestBtn_click()
	{
        // Asks heroService to refresh the heroes' equipment data.
        _root.heroService.refreshHeroEquipInfo();
	}

    //初始化上阵英雄羁绊信息
    private void initLineUpHeroJiBanInfo()
    {
        List<Hero> heros = _root.heroService.getAllLineUpHeros();
        foreach (Hero hero in heros)
        {
            // Fills each lineup hero's bond data before any check runs.
            _root.heroService.initJiBanInfo(hero);
        }
    }

    //只保留id列表中的数字、逗号和负号
    private static string toIdList(string ids)
    {
        // Null or empty input is returned as it is.
        if (string.IsNullOrEmpty(ids))
        {
            return ids;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char ch in ids)
        {
            // For example, "12, 15;x" becomes "12,15".
            if ((ch >= '0' && ch <= '9') || ch == ',' || ch == '-')
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }

    /// <summary> 检查是否有新羁绊开启 </summary>
    private void checkNewJiBanProperty(Hero hero)
    {
        // The heroes considered when evaluating each bond condition.
        List<Hero> jibanHeros = _root.heroService.getAllHerosPositionGreaterThanZero();
        string profitIds = hero.getProfitIds();
        // Both id lists pass through toIdList, so only digits, commas and minus signs reach the IN
        // clauses; rows come newest id first.
        string sql = "SELECT * FROM sg_profit WHERE id IN(" + toIdList(profitIds) + ") AND switch IN (" + toIdList(StringUtil.getVersionControlIds()) + ") ORDER BY id desc";
        string str;
        string[][] strs;
        int length;
        int activedNum;
        int jibanId;

        //查询羁绊关系表

        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        // Created on first use, so a hero cached with no bonds starts with an empty list.
        if (null == hero.jiBanInfo)
        {
            hero.jiBanInfo = new List<int>();
        }
        // For each bond row, the condition is split into entries and isJiBan's results are summed;
        // the bond is met when the sum equals the entry count. For example, three entries each
        // returning 1 give 3 == 3.
        while (q.Step())
        {
            jibanId = q.GetInteger("id");
            str = q.GetString("condition");
            strs = StringUtil.str2Array(str);

            length = strs.Length;
            activedNum = 0;

            for (int i = 0; i < length; ++i)
            {
                activedNum += _root.heroService.isJiBan(strs[i], jibanHeros, hero);
            }
            if (activedNum == length)
            {
                // Only bonds not yet recorded are announced and stored, so a met bond isn't
                // announced twice.
                if (!hero.jiBanInfo.Contains(jibanId))
                {
                    //显示提示并保存
                    string color = HeroUtil.getTextColorBgStar(hero.getColor());
                    showActivedJiBanText(color + StringUtil.formatString(11107, hero.getName(), q.GetString("name")), flyTxtIndex);
                    hero.jiBanInfo.Add(jibanId);
                    ++flyTxtIndex;
                }
            }
            else if (hero.jiBanInfo.Contains(jibanId))
            {
                // Removing a bond that is no longer met lets it be announced again once it is met
                // later.
                hero.jiBanInfo.Remove(jibanId);
            }
        }
        // The query is released after the last row.
        q.Release();
    }

    //显示开启羁绊文字飘动
    private void showActivedJiBanText(string text, int index)
    {
        Transform tran = (Transform)Object.Instantiate(Viewer.FlyTempNoticeTrsf);
        tran.parent = Viewer.FlyParent;
        tran.localPosition = Vector3.zero;
        tran.localScale = Vector3.one;
        FlyTempNotice notice = tran.GetComponent<FlyTempNotice>();
        // The index passed to the notice is the running flyTxtIndex from checkNewJiBanProperty.
        notice.setInfo(text, index);
    }
}
