/*
 * Drives one entry in an equipment or item bag list. SetInfo fills the entry's view from a Goods
 * record and picks which of the four action buttons to show by markTag. The click handlers then
 * use that same markTag to open other panels or call bag and squad models. init binds the icon
 * click and must run once Viewer is assigned; SetInfo with boo true binds the action buttons, each
 * tagged with its index. Every handler acts on the goods, markTag, back id, fashion data and jump
 * id that SetInfo last stored.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_EquipBagItem : ModelBase
{
    public V_EquipBagItem Viewer;											// viewer
    public C_EquipBagItem Controler;										// controler
    /// <summary>
    /// Goods back id, copied at the end of SetInfo and passed to the bag model for wash and
    /// combine.
    /// </summary>
    private string backId;
    private int category;
    /// <summary>
    /// Chooses every branch in SetInfo and in both click handlers; the values 1 to 6 lead to
    /// different panels and button sets.
    /// </summary>
    private int markTag;
	/// <summary>
	/// Jump target for the button at index 3. -1 means no target, and on_btns_click jumps only when
	/// the value differs from -1. It is filled from the goods' turn string in SetInfo.
	/// </summary>
	private int m_turnId = -1;
    private Goods goodInfo;

    /// <summary>
    /// Set only in the markTag 6 branch of SetInfo and handed by ref to the fashion strength panel.
    /// </summary>
    private FashionData m_FashionData;

    public M_EquipBagItem()
    {

    }

    /// <summary>
    /// Call only after Viewer is assigned, since OnAwake reads its icon button.
    /// </summary>
    public void init()															// model's init
    {
        OnAwake(); // nothing calls OnAwake, and at Awake the view is not yet set
    }

    void OnAwake()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_icon_click", new EventData(this, null)));
    }

    public void Destroy()														// remove mvc
    {
    }

    public void Awake()
    {
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    private void on_icon_click()
    {
        // Opens a detail view by markTag: 1 opens equipment info (suit or plain), 4 treasure info,
        // 3 prop tips, and 5 runs the bag's drop check. A click with 2 or 6 does nothing.
        switch (markTag)
        {
            case 1:
                // A positive suit id picks the suit variant. Both variants are registered under
                // the same C_EquipInfo name.
                if (0 < goodInfo.getSuit_id())
                {
                    C_SuitEquipInfo C_SuitEquipInfo = new C_SuitEquipInfo();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_EquipInfo, C_SuitEquipInfo);
                    C_SuitEquipInfo.Modeler.SetInfo(goodInfo, 1);
                }
                else
                {
                    C_EquipInfo c_equipinfo = new C_EquipInfo();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_EquipInfo, c_equipinfo);
                    c_equipinfo.Modeler.SetInfo(goodInfo, 1);
                }
                break;
            case 2:
            case 6:
                break;
            case 4:
                C_TreasureInfo treasureInfo = new C_TreasureInfo();
                _root.MVCManagerInc.add_control(Constant.ModelName.C_TreasureInfo, treasureInfo);
                treasureInfo.Modeler.setInfo(goodInfo, 3);
                break;
            case 3:
                C_PropItemTips propTips = new C_PropItemTips();
                _root.MVCManagerInc.add_control(Constant.ModelName.C_PropItemTips, propTips);
                propTips.Modeler.setGoodInfo(goodInfo);
                break;
            case 5:
                M_EquipBag bagModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_EquipBag) as M_EquipBag;
                bagModel.check_drop(goodInfo);
                break;
        }

    }

    /// <summary>
    /// 对话框按钮相应
    /// </summary>
    public void on_btns_click(EventData e)
    {
        // e.Name holds the button index as text, "0" to "3", set when SetInfo bound the buttons
        // with boo true. What each index does depends on markTag.
        switch (e.Name)
        {
            case "0":
                if (markTag == 1)
                {//装备强化
                    C_EquipStrength c_equipStrength = new C_EquipStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_EquipStrength, c_equipStrength);
                    c_equipStrength.Modeler.setInfo(goodInfo, markTag, 0);
                    // The bag and people-info panels are hidden, not deleted, while the strength
                    // panel is open.
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_EquipBag);
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_PeopleInfo);
                }
                else if (markTag == 4)
                {//宝物强化
                    C_TreasureStrength c_treasureStrength = new C_TreasureStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_TreasureStrength, c_treasureStrength);
                    c_treasureStrength.Modeler.setInfo(goodInfo, 3);
                }
                else if (markTag == 5)
                {
                    M_EquipBag bagModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_EquipBag) as M_EquipBag;
                    bagModel.check_drop(goodInfo);
                }
                else if (markTag == 6)
                {
                    // On this path the bag control is deleted, whereas the markTag 1 path only
                    // hides it.
                    _root.MVCManagerInc.del_control(Constant.ModelName.C_EquipBag);
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_PeopleInfo);
                    C_FashionStrength c_fashionrstrength = new C_FashionStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_FashionStrength, c_fashionrstrength);
                    // m_FashionData is filled only for markTag 6, the only tag that reaches this
                    // line.
                    c_fashionrstrength.Modeler.setStrengthInfo(ref m_FashionData);
                }
                break;
            case "1":
                if (markTag == 1)
                {//装备洗练
                    // checkSystemOpen gates the wash; when it returns false, nothing else happens.
                    if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
                    {
                        M_EquipBag bagModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_EquipBag) as M_EquipBag;
                        bagModel.EquipInfoWash(backId);
                    }
                }
                else if (markTag == 5)
                {
                    M_EquipBag bagModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_EquipBag) as M_EquipBag;
                    bagModel.onEquipSpCombine(backId);
                }
                break;
            case "2":
                if (markTag == 2)
                {
                    M_Squad squadModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_Squad) as M_Squad;
                    // The squad model gets the goods first, then the change-equip panel is closed.
                    squadModel.onEquipClick(goodInfo);
                    M_ChangeEquip changeEquipModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_ChangeEquip) as M_ChangeEquip;

                    changeEquipModel.on_Close_click();
                }
                else if (markTag == 3)
                {
                    M_Bag bag = _root.MVCManagerInc.get_model(Constant.ModelName.C_Bag) as M_Bag;
                    bag.onGoodsUse(goodInfo);
                }
                break;
            case "3":
                if (markTag == 4)
                {//宝物精炼
                    if (SceneConfig.instance().checkSystemOpen(SystemType.TreasurePurify, true))
                    {
                        C_TreasureRefining c_treasureRefining = new C_TreasureRefining();
                        _root.MVCManagerInc.add_control(Constant.ModelName.C_TreasureRefining, c_treasureRefining);
                        c_treasureRefining.Modeler.setInfo(goodInfo, 3);
                        // The bag control is deleted only after the refining panel has been added
                        // and given the goods.
                        _root.MVCManagerInc.del_control(Constant.ModelName.C_Bag);
                    }
                }
                else if (markTag == 3 && goodInfo.getType() == GoodsType.MULTIOPEN)
                {
					// 跳转
					if(m_turnId != -1)
					{
						// Reached only if SetInfo found a non-empty turn string on a MULTIOPEN
						// goods and stored its id.
						_root.turnSwitchUtil.jumpToOtherModel(m_turnId);
					}
                }
                break;
        }
        // Sent after every button press, whichever case ran, including names that match no case.
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    /// <summary>
    /// 根据不同情况显示信息
    /// </summary>
    public void SetInfo(Goods good, bool boo, int _markTag)
    {
        // goodInfo and markTag are stored first, because the branches below and all later clicks
        // read them.
        goodInfo = good;
        markTag = _markTag;
        category = good.getCategory();
        int type = good.getType();

		// type 标签
		Viewer.Type.text = HeroUtil.getGoodTypeLabelByType (type, good.getCategory ());

		// name;
        int iColor = good.getColor();
        // Star color prefix, then the name. The markTag 6 branch later replaces this with the
        // fashion name.
        Viewer.Name.text = _root.getTextColorByStars(iColor) +good.getName();

        // iconBg
        Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(iColor);

		// The refine label shows only when the view has one and the goods carries refine data; it
		// shows the forward level through text code 11106.
		if (null != Viewer.RefineLv && good.getRefinedata() != string.Empty) 
		{
			Viewer.RefineLv.gameObject.SetActive (true);
			Viewer.RefineLv.text = StringUtil.formatString(11106, good.getForwardlevel());
		}
		
		// Equipment-like tags. Tag 1 keeps buttons 0 and 1, tag 2 keeps only 2, and tag 4 keeps 0
		// and 3.
		if (markTag == 1 || markTag == 2 || markTag == 4)
		{ 
			Viewer.Des.text = good.getDes();
			Viewer.Star.text = good.getStars() + "";
			Viewer.Level.text = good.getStrengthlevel() + "";
			Viewer.Bouns.text = HeroUtil.calculate_equip_strength_wash_bouns(good);
			Viewer.Quality.text = good.getQuality() + "";

			if (markTag == 1)
			{
				Viewer.Btns[2].gameObject.SetActive(false);
				Viewer.Btns[3].gameObject.SetActive(false);
			}
			else if (markTag == 2)
			{
				Viewer.Btns[0].gameObject.SetActive(false);
				Viewer.Btns[1].gameObject.SetActive(false);
				Viewer.Btns[3].gameObject.SetActive(false);
			}
			else
			{
				Viewer.Btns[2].gameObject.SetActive(false);
                Viewer.Btns[1].gameObject.SetActive(false);
			}

            if (0 < good.getSuit_id())
            {
                // 打开特效
                Viewer.SuitEffect.SetActive(true);
            }
            else
            {
                Viewer.SuitEffect.SetActive(false);
            }

            if (goodInfo.getType() == GoodsType.TREASURE)
            {
                // Shows "+N" only for a positive forward level: level 3 gives "+3" and 0 gives an
                // empty label.
                Viewer.ForwardLv.text = 0 < goodInfo.getForwardlevel() ? "+" + goodInfo.getForwardlevel().ToString() : string.Empty;
            }
		}
		else if (markTag == 5 || markTag == 3)
		{
			int goodNum = good.getCount ();

			if (5 == markTag)
			{
				// markTag 5 also shows the needed count. For example, 7 owned of 10 gives the
				// 10142 text followed by "7/10".
				Viewer.Num.text = _root.getLanguageByCode (10142) + goodNum + "/" + good.getCombineneeds ();
			} 
			else
			{
				Viewer.Num.text = _root.getLanguageByCode (10142) + goodNum;
			}

			Viewer.Des.text = good.getIntro ();

			// For both tags, owning at least the combine need hides the not-collected marker and
			// shows button 1; 7 of 10 shows the marker instead. markTag 3 hides both again below.
			if (goodNum >= good.getCombineneeds())
			{
				Viewer.NotClooected.SetActive (false);

				Viewer.Btns [1].gameObject.SetActive (true);
			}
			else
			{
				Viewer.NotClooected.SetActive (true);

				Viewer.Btns [1].gameObject.SetActive (false);
			}

            if (good.getType() == GoodsType.MULTIOPEN)
            {
                Viewer.Btns[2].gameObject.SetActive(false);
            }

			if (markTag == 3)
			{//直接使用
				// markTag 3 keeps only button 2 for direct use, unless the goods is MULTIOPEN,
				// which hid it above.
				Viewer.Btns [0].gameObject.SetActive (false);
                Viewer.Btns [1].gameObject.SetActive (false);
				Viewer.NotClooected.SetActive (false);
			}
			else
			{//查看掉落
				// markTag 5 hides button 2, leaving button 0 and, when enough are owned, button 1.
				Viewer.Btns [2].gameObject.SetActive (false);
			}


			// 任务道具跳转按钮
            if (good.getType() == GoodsType.MULTIOPEN && good.getTrun() != string.Empty)
			{
				Viewer.Btns [3].gameObject.SetActive (true);
				
				// 获取BtnLabel
				string[] TaoluArr = good.getTrun().Split(new Char[]{'|'});
				// The turn string is split on '|': field 2 is the button label and field 1 the
				// jump id. For example, "a|12|b" gives id 12 and label "b". A string with fewer
				// than three fields throws here.
				Viewer.GoToBtnText.text = (TaoluArr[2]);				// btn_label
				m_turnId = int.Parse(TaoluArr[1]);						// turn_id
			}
			else
			{
				Viewer.Btns [3].gameObject.SetActive (false);
			}
		}

        // For fashion goods, name, icons and bonus text come from FashionDao, only button 0 stays,
        // and the description is hidden.
        if (markTag == 6)
        {
            FashionData fasData = FashionDao.getFashionByGoods(good);
            m_FashionData = fasData;
            Viewer.Name.text = _root.getTextColorByStars(good.getColor()) + fasData.getFashionName();
            Viewer.Icon.spriteName = fasData.getSmallIcon();
            Viewer.IconB.normalSprite = fasData.getSmallIcon();
            Viewer.Des.gameObject.SetActive(false);
            Viewer.Star.text = good.getStars() + "";
            Viewer.Level.text = good.getStrengthlevel() + "";
            Viewer.Bouns.text = fasData.getBoundAttr();
            Viewer.Quality.text = good.getQuality() + "";
            Viewer.Btns[0].gameObject.SetActive(true);
            Viewer.Btns[1].gameObject.SetActive(false);
            Viewer.Btns[2].gameObject.SetActive(false);
            Viewer.Btns[3].gameObject.SetActive(false);
            if (0 < good.getSuit_id())
            {
                // 打开特效
                Viewer.SuitEffect.SetActive(true);
            }
            else
            {
                Viewer.SuitEffect.SetActive(false);
            }
        }

        // Goods types other than 1, 5 and 14 take their icon from the item atlas; those three keep
        // whatever atlas the view already has.
        if (type != 1 && type != 5 && type != 14)
        {
            Viewer.Icon.atlas = Viewer.ItemIconAtlas;
        }

        // Skipped for markTag 6 so the fashion icon set above is kept.
        if (markTag != 6)
        {
            Viewer.Icon.spriteName = good.getSmallIcon();
            Viewer.IconB.normalSprite = good.getSmallIcon();
        }
		if (boo)
		{
			int cnt = 0;
			foreach(MVCEventTrigger trigger in Viewer.Btns)
			{
				// Each binding passes the button's position in Btns as its name, which is the
				// value on_btns_click switches on.
				trigger.onClick.Add(new EventDelegate(this, "on_btns_click", new EventData(this, cnt.ToString())));
				cnt ++;
			}
		}
		// backId is stored last, so only clicks after SetInfo has run see it.
		backId = good.getBackId();
	}
}
