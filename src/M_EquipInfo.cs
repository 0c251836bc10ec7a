/*
 * Fills and runs the equipment or treasure detail panel. init binds the close, confirm and four
 * action buttons plus any suit icons, and creates the list that SetInfo fills with suit pieces.
 * SetInfo shows strength, refine and bond rows for treasures, or suit pieces and suit bonuses for
 * equipment, and picks the visible buttons by markTag. The click handlers read the goods, back id,
 * category, type and markTag stored by SetInfo, hand off to squad, bag or upgrade panels, and
 * close this panel. setViewOthers must come before SetInfo to supply another player's level, and
 * before a markTag 7 close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_EquipInfo : ModelBase
{
    public V_EquipInfo Viewer;                  // viewer
    public C_EquipInfo Controler;           // controler
    private string backId;                  // back id
    private int category;
    private int euqipType;                  // type
    private int markTag;
    private string parentName;
    /// <summary>
    /// Grey color tag put in front of the names and bonus tiers of suit pieces that are not lit.
    /// </summary>
    private string Color_Gay = "[b5b5b5]";
    private Goods goodInfo;                 // goods message
    /// <summary>
    /// Created in init and filled four pieces per suit in SetInfo. A suit icon click reads the
    /// entry at its own button index.
    /// </summary>
    private List<Goods> suitEquipList;
    /// <summary>
    /// 0 until set. SetInfo then takes the logged-in user's level, unless setViewOthers supplied a
    /// level first.
    /// </summary>
    private int userLv = 0;
    /// <summary>
    /// Set only by setViewOthers; on_close_click shows it when markTag is 7.
    /// </summary>
    private M_ViewOtherSquad ViewOtherSquad = null;

    public M_EquipInfo()
    {

    }

	/* init model */
	public void init ()                                                         // model's init
	{
        // Close and confirm share on_close_click. The four action buttons share on_click and are
        // told apart by the name in each EventData.
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add (new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.ReplaceBtn.onClick.Add (new EventDelegate(this,"on_click", new EventData(this, "ReplaceBtn")));
        Viewer.UnloadBtn.onClick.Add (new EventDelegate(this,"on_click", new EventData(this, "UnloadBtn")));
        Viewer.StrengthBtn.onClick.Add (new EventDelegate(this,"on_click", new EventData(this, "StrengthBtn")));
        Viewer.WashBtn.onClick.Add (new EventDelegate(this,"on_click", new EventData(this, "WashBtn")));

        if (Viewer.SuitIconBtns != null && Viewer.SuitIconBtns.Length > 0)
        {
            for (int i = 0; i < Viewer.SuitIconBtns.Length; i++)
            {
                // Each suit icon carries its index as text, matching the position of its goods in
                // suitEquipList.
                Viewer.SuitIconBtns[i].onClick.Add(new EventDelegate(this, "on_SuitIconBtns_click", new EventData(this, i.ToString())));
            }
        }

        // Must exist before SetInfo runs, since the suit branch adds to it.
        suitEquipList = new List<Goods>();
	}

	public void Destroy()														// remove mvc
	{
		cleanControls ();
    }

    private void cleanControls()
    {
    }

    /// <summary>
    /// 关闭当前界面
    /// </summary>
    private void on_close_click()
    {
        // markTag 7 reopens the other-squad view, so setViewOthers must have supplied a model
        // first.
        if (markTag == 7)
        {
            ViewOtherSquad.Show();
        }
        // Both the treasure and equipment info controls are deleted, whichever one this panel came
        // from. The next-node check is then sent asynchronously.
        _root.MVCManagerInc.del_control(Constant.ModelName.C_TreasureInfo);
        _root.MVCManagerInc.del_control(Constant.ModelName.C_EquipInfo);
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

	private void on_click(EventData e)
	{
		switch(e.Name)
		{
			case "ReplaceBtn":
                // Type 1 uses the category as the slot; any other type adds 4, so category 2
                // becomes 6.
                if (euqipType == 1)
                {
                    M_Squad squadModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_Squad) as M_Squad;
                    squadModel.initChangeEquip(category);
                }
                else 
                {
                    M_Squad squadModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_Squad) as M_Squad;
                    squadModel.initChangeEquip(category + 4);
                }
				on_close_click();
				break;
			case "UnloadBtn":
                M_Squad squadMode = _root.MVCManagerInc.get_model(Constant.ModelName.C_Squad) as M_Squad;
                // Unload passes the stored back id to the squad model, then closes the panel.
                squadMode.onEquipPutDown(backId);
                on_close_click();
				break;
			case "StrengthBtn":
                if (markTag == 1)
                {
                    C_EquipStrength c_equipStrength = new C_EquipStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_EquipStrength, c_equipStrength);
                    // For markTag 1 the goods is looked up again in the bag by back id, so the
                    // strength panel gets the bag's record rather than the object passed to
                    // SetInfo.
                    c_equipStrength.Modeler.setInfo(_root.BagDataInc.getGoodsById(int.Parse(backId)), markTag, 0);
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_PeopleInfo);
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_EquipBag);
                }
                else if (markTag == 2)
                {
                    C_EquipStrength c_equipStrength = new C_EquipStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_EquipStrength, c_equipStrength);
                    c_equipStrength.Modeler.setInfo(_root.BagDataInc.getGoodsById(int.Parse(goodInfo.getBackId())), markTag, 0);
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_PeopleInfo);
                    // markTag 2 hides the squad panel instead of the equipment bag.
                    _root.MVCManagerInc.hide_control(Constant.ModelName.C_Squad);
                }
                else
                {
                    // Any other markTag treats the goods as a treasure and deletes the treasure
                    // info control.
                    C_TreasureStrength c_treasureStrength = new C_TreasureStrength();
                    _root.MVCManagerInc.add_control(Constant.ModelName.C_TreasureStrength, c_treasureStrength);
                    c_treasureStrength.Modeler.setInfo(goodInfo, markTag);
                    _root.MVCManagerInc.del_control(Constant.ModelName.C_TreasureInfo);
                }
                // Closes the panel whichever branch ran.
                on_close_click();
				break;
			case "WashBtn":
                // Tags above 2 go to treasure refining. The panel closes only if that system is
                // open; otherwise it stays.
                if (markTag > 2)
                {
                    if(SceneConfig.instance().checkSystemOpen(SystemType.TreasurePurify, true))
                    {
                        C_TreasureRefining c_treasureRefining = new C_TreasureRefining();
                        _root.MVCManagerInc.add_control(Constant.ModelName.C_TreasureRefining, c_treasureRefining);
						c_treasureRefining.Modeler.setInfo(goodInfo, markTag);
                        _root.MVCManagerInc.del_control(Constant.ModelName.C_TreasureInfo);
						on_close_click();
                    }
                }
                else
                {
                    // Equipment wash is gated separately. markTag 1 washes through the bag and 2
                    // through the squad; any other value at or below 2 closes without washing.
                    if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
                    {
                    if (markTag == 1)
                    {
                        M_EquipBag bagModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_EquipBag) as M_EquipBag;
                        bagModel.EquipInfoWash(backId);
                    }
                    else if (markTag == 2)
                    {
                        M_Squad squadModel = _root.MVCManagerInc.get_model(Constant.ModelName.C_Squad) as M_Squad;
                        squadModel.EquipInfoWash(backId);
                    }
                        on_close_click();
                    }
                }

				break;
		}
	}

    /// <summary>
    /// 显示装备信息
    /// </summary>
    public void SetInfo(Goods good, int _markTag)
    {
        markTag = _markTag;
        goodInfo = good;
        // A level given by setViewOthers wins. Otherwise the current user's level is read once and
        // kept for later calls.
        userLv = 0 < userLv ? userLv : _root.UserInfo["level"].AsInt;
        // Treasures show strength, refine and bond rows; all other goods show the strength cap and
        // suit data.
        if (good.getType() == GoodsType.TREASURE)
        {
            // 获取父宝物数据
            SimpleJSON.JSONNode fatherData = _root.getData("sg_treasure", good.getItemId().ToString());
            // Bond list of the parent treasure record. An empty string hides the bond group.
            string profit = (string)fatherData["profitdata"];

            Viewer.StrengthLv.text = string.Format(_root.getLanguageByCode(10143) + ":{0}", good.getStrengthlevel());
            Viewer.StrengthLv2.text = "+" + good.getStrengthlevel();

            Viewer.NextProperty.text = HeroUtil.calculate_treasure_unlock_bouns(goodInfo);


            int forwardLv = goodInfo.getForwardlevel();

            // Refine data is read only for a positive forward level; at 0 the label shows text
            // code 10434.
            if (0 < forwardLv)
            {
                // refine attr
                SimpleJSON.JSONNode currServer = _root.BagDataInc.HasRefine(goodInfo);

                string refineData = (string)currServer["refineabilitydata"];
                if (string.Empty != refineData)
                {
                    string[] refineDataArray = refineData.Split(new char[] { '|' });
                    // The data has the form "type|value". The value is multiplied by the forward
                    // level, so value 20 at level 3 shows 60 next to the bonus name for that type.
                    Viewer.RefineProperty.text = string.Format("{0}:    {1}", HeroUtil.getBounsNameByType(int.Parse(refineDataArray[0])), (int.Parse(refineDataArray[1]) * forwardLv));
                }
            }
            else
            {
                Viewer.RefineProperty.text = _root.getLanguageByCode(10434);
            }

             // 初始化羁绊
            if (string.Empty != profit)
            {
                string[][] profitArray = StringUtil.str2Array(profit);

                int arrayLen = profitArray.Length;
                SimpleJSON.JSONNode hasHave;
                Transform trans;
                for (int i = 0; i < arrayLen; i++)
                {
                    // Field 1 of each bond entry is the key into the sg_profit table; field 0 is
                    // the hero id.
                    hasHave = _root.getData("sg_profit", profitArray[i][1]);

                    // 如果版本控制不通过
                    if (hasHave["switch"].AsInt > _root.VersionControl)
                    {
                        continue;
                    }

                    trans = Instantiate(Viewer.TreasurejibanItem) as Transform;
                    trans.parent = Viewer.TreasurejibaGroup;
                    // Rows step down 152 units from -45, so the third row (i = 2) sits at -349.
                    trans.localPosition = new Vector3(330, -45 - (i * 152), 0);
                    trans.localScale = Vector3.one;
                    TreasureJibanItem comp = trans.gameObject.GetComponent<TreasureJibanItem>();
                    
                    // The row is created before this check, so an entry whose hero id is "1" keeps
                    // its placed row but is not initialised.
                    if ("1".Equals(profitArray[i][0]))
                    {
                        continue;
                    }
                    comp.init(hasHave, _root.heroService.LoadSampleById(profitArray[i][0]), _root);
                    Viewer.Table.repositionNow = true;
                }
            }
            else
            {
                Viewer.TreasurejibaGroup.gameObject.SetActive(false);
            }
        
        }
        else
        {
            // The cap shown is twice userLv. For example, strength 12 at level 30 shows "12/60".
            Viewer.StrengthLv.text = good.getStrengthlevel() + "/" + userLv * 2;
            Viewer.NextProperty.text = HeroUtil.calculate_equip_eachLv_add(goodInfo);
            if (0 < goodInfo.getSuit_id())
            {
                // 初始化套装信息
                SimpleJSON.JSONNode suitData = _root.heroService.getSuitEquipProperty(goodInfo);
                if (null != suitData)
                {
                    Viewer.SuitTitle.text = (string)suitData["title"];
                    int actived = suitData["actived"].AsInt;
                    string suitId = (string)suitData["suitids"];
                    // suitids must hold at least four comma-separated ids, one per suit slot.
                    string[] suitIdArray = suitId.Split(',');

                    for (int i = 0; i < 4; i++)
                    {
                        Goods tmpEquip = _root.BagDataInc.LoadSampleById(suitIdArray[i]);

                        suitEquipList.Add(tmpEquip);
                        Viewer.SuitIcon[i].spriteName = tmpEquip.getSmallIcon();
                        Viewer.SuitIconBg[i].spriteName = HeroUtil.getEquipIconBgSprite(tmpEquip.getColor());
                        Viewer.SuitName[i].text = _root.getTextColorByStars(tmpEquip.getColor()) + tmpEquip.getName();
                        // Slot i tests bit i+1 of actived, so slot 0 checks value 2 and slot 3
                        // checks 16. With actived 6, slots 0 and 1 are greyed and their effects
                        // turned off.
                        if ((1 << (i + 1) & actived) > 0)
                        {
                            Viewer.SuitEffect[i].SetActive(false);
                            Viewer.SuitGrays[i].ChangeGrey();
                            Viewer.SuitName[i].text = Color_Gay + tmpEquip.getName();
                        }
                        else
                        {
                            Viewer.SuitName[i].effectStyle = UILabel.Effect.Outline;
                        }
                    }

                    // hasEquipNum is parsed from a string and lights bonus tiers at 2, 3 and 4
                    // pieces. With 3, the first two tiers use the goods' star color and the third
                    // stays grey.
                    int hasEquipNum = int.Parse((string)suitData["hasEquipNum"]);

                    // 装备两件时候
                    if (2 <= hasEquipNum)
                    {
                        Viewer.SuitBouns[0].text = _root.getTextColorByStars(good.getColor()) + (string)suitData["bouns1"];
                        Viewer.SuitBouns[0].effectStyle = UILabel.Effect.Outline;
                    }
                    else
                    {
                        Viewer.SuitBouns[0].text = Color_Gay + (string)suitData["bouns1"];
                    }

                    // 装备三件时候
                    if (3 <= hasEquipNum)
                    {
                        Viewer.SuitBouns[1].text = _root.getTextColorByStars(good.getColor()) + (string)suitData["bouns2"];
                        Viewer.SuitBouns[1].effectStyle = UILabel.Effect.Outline;
                    }
                    else
                    {
                        Viewer.SuitBouns[1].text = Color_Gay + (string)suitData["bouns2"];
                    }

                    // 装备四件时候
                    if (4 <= hasEquipNum)
                    {
                        Viewer.SuitBouns[2].text = _root.getTextColorByStars(good.getColor()) + (string)suitData["bouns3"];
                        Viewer.SuitBouns[2].effectStyle = UILabel.Effect.Outline;
                    }
                    else
                    {
                        Viewer.SuitBouns[2].text = Color_Gay + (string)suitData["bouns3"];
                    }

                }
                else
                {
                    // Without suit data, only a system tip is shown and the suit widgets are left
                    // untouched.
                    SceneConfig.instance().show_systemTips("database bug, take weapon to fuck designer");
                }
            }
        }


        // 公共
        Viewer.Icon.spriteName = good.getSmallIcon();
        Viewer.Quality.text = good.getQuality () + "";

		// Runs only for goods whose back id is "-1", just before the current bonuses are computed
		// from the same goods.
		if ("-1".Equals (good.getBackId ()))
		{
			HeroUtil.calculate_equip_bouns (good);
		}

		Viewer.CurrentProperty.text = HeroUtil.calculate_equip_strength_wash_bouns (good);
		
		// viewer.EquipName
		int iColor = good.getColor ();
		Viewer.EquipName.text = _root.getTextColorByStars (iColor) + good.getName ();

        // viewer.IconBg
        Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(iColor);

        // These three values are read later by on_click for unload, replace and wash.
        backId = good.getBackId();
        category = good.getCategory();
        euqipType = good.getType();
        // Above 4, only Confirm shows. Tag 1 hides replace, unload and wash, and moves Strength
        // depending on whether the goods has a suit. Tag 3 hides replace and unload and places
        // Strength and Wash side by side. Tags 2 and 4 leave the buttons as they are.
        if (markTag > 4)
        {
            Viewer.ReplaceBtn.gameObject.SetActive(false);
            Viewer.UnloadBtn.gameObject.SetActive(false);
            Viewer.WashBtn.gameObject.SetActive(false);
            Viewer.StrengthBtn.gameObject.SetActive(false);
            Viewer.ConfirmBtn.gameObject.SetActive (true);
        }
        else if (markTag == 1)
        {
			Viewer.ReplaceBtn.gameObject.SetActive (false);
            Viewer.UnloadBtn.gameObject.SetActive(false);
            Viewer.WashBtn.gameObject.SetActive(false);
            // 如果是装备
            if (0 < goodInfo.getSuit_id())
            {
                Viewer.StrengthBtn.transform.localPosition = new Vector3(0, 100, 0);
            }
            else
            {
                Viewer.StrengthBtn.transform.localPosition = new Vector3(0, -236, 0);
            }

        }
        else if (markTag == 3)
        {
			Viewer.ReplaceBtn.gameObject.SetActive (false);
            Viewer.UnloadBtn.gameObject.SetActive(false);
            Viewer.StrengthBtn.transform.localPosition = new Vector3(-100, 48, 0);
            Viewer.WashBtn.transform.localPosition = new Vector3(100, 48, 0);
        }
    }

    public void setViewOthers(M_ViewOtherSquad _modeler, int _userLv)
    {
        // Call before SetInfo for the level to count, since SetInfo reads the user level only
        // while userLv is 0.
        ViewOtherSquad = _modeler;
        userLv = _userLv;
    }

    private void on_SuitIconBtns_click(EventData e)
    {
        // The index comes from the button's EventData. suitEquipList must already hold that many
        // pieces from SetInfo.
        int index = int.Parse(e.Name);
        C_PointDrop pointDropModel = new C_PointDrop();
        _root.MVCManagerInc.add_control(Constant.ModelName.C_PointDrop, pointDropModel);
        pointDropModel.Modeler.set_drop_ids(suitEquipList[index], _root.CopyListInfo);
    }

}
