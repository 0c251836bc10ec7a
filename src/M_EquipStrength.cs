/*
 * Runs the equipment strengthen and refine (wash) screen for one item. init wires the view's
 * buttons to handlers and subscribes to the 13-4 and 13-15 server replies. Button handlers send
 * requests through NetProxyInc, and Php_13_4 and Php_13_15 apply the replies to the bag, purse and
 * heroes, then redraw. goodinfo is the shared state: setInfo must set it before either panel is
 * drawn, and each reply swaps in a fresh copy from the bag. The four refine stones live in
 * parallel arrays that calcRefineOwnCount fills. The single-click, hold-repeat and one-key refine
 * flows all read those arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class M_EquipStrength : ModelBase
{
    public V_EquipStrength Viewer;
    public C_EquipStrength Controler;

    private int[] washStoneCost = { 2, 1, 1 };
    private int[] washOtherCost = { 0, 3000, 5 };
    /// <summary>
    /// These arrays are indexed 0..3 in the same order as Viewer.WashBtns, RefineStones and
    /// WashBackBtns. refineOwnCounts and refineCostExps hold the owned count and the exp per stone
    /// for the item id in refineCostIds at the same index.
    /// </summary>
    private int[] refineOwnCounts = new int[4];
    private int[] refineCostIds = new int[] { 60021, 60022, 60023, 60024 };
    private int[] refineCostExps = new int[4];
    /// <summary>
    /// This is the full progress bar width. oldWidth stores the unfilled remainder (m_progressWidth
    /// minus the filled part), not the filled width, and is the start point of the next bar
    /// animation.
    /// </summary>
    private int m_progressWidth = 557;
    private int oldWidth = 557;

    private string parentName;
	
	private string backId;
	
	private int markTag;
	
	private Goods goodinfo;
    private int m_tabIndex = 0;

    private JSONNode m_levelUpData;
    private string[][] m_abilitydata;
    /// <summary>
    /// This is the exp value last shown, used as the start value of the next number animation.
    /// </summary>
    private int oldExp;
    private int m_maxExp;
    private int m_maxLv;
    private bool isPressing = false;
    /// <summary>
    /// pressTime2 counts how long the current press has lasted. pressTime counts toward the next
    /// repeat once the hold-repeat delay has passed.
    /// </summary>
    private float pressTime = 0;
    private float pressTime2 = 0;
    /// <summary>
    /// This is the last pressed wash button. Php_13_15 uses it to pick the stone exp for the "+exp"
    /// tip and the slot for the fly animation.
    /// </summary>
    private int m_btnIndex;
    private int m_oldBtnIndex;
    /// <summary>
    /// This is the target level for one-key refine, set through setRefineNeedLv and sent by
    /// oneKeyRefine.
    /// </summary>
    private int m_level;

    /// <summary>
    /// This pool of fly animations grows to four objects, which rsFlyToAnima then reuses
    /// round-robin via playIndex.
    /// </summary>
    private List<PicFlyToAnima> m_animaList = new List<PicFlyToAnima>(4);
    private bool isPlaying = false;
    private int playIndex = 0;
    /// <summary>
    /// This is true while a 13-15 request is outstanding, which blocks further wash clicks. Both
    /// Php_13_15 and Php_13_15_error clear it.
    /// </summary>
    private bool isSendingPhp = false;
    private JSONNode refineData;

    public M_EquipStrength()
    {
    }

    /// <summary>
    /// Handlers are bound by method name. A tab's index travels as the EventData name string and is
    /// parsed back, while a back button's index travels in Data as an int. Destroy removes the same
    /// three event names, and m_talenItemList must exist before ShowSkillTalenPanel runs.
    /// </summary>
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "CloseBtn")));
        Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "StrengthBtn")));
        Viewer.AutoStrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "AutoStrengthBtn")));

        for (int i = 0; i < Viewer.TabBtns.Length; i++)
        {
            Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtns_click", new EventData(this, i.ToString())));
        }
        for (int i = 0; i < 4; i++)
        {
            Viewer.WashBtns[i].onPress.Add(new EventDelegate(this, "on_WashBtns_press", new EventData(this, i.ToString())));
            Viewer.WashBtns[i].onRelease.Add(new EventDelegate(this, "on_WashBtns_release", new EventData(this, i.ToString())));
        }
        for (int i = 0; i < 4; i++)
        {
            Viewer.WashBackBtns[i].onClick.Add(new EventDelegate(this, "on_WashBackBtns_click", new EventData(this, null, i)));
        }

        Viewer.OneKeyRefineBtn.onClick.Add(new EventDelegate(this, "on_OneKeyRefineBtn_click", new EventData(this, null)));
        Viewer.SkillPreviewBtn.onClick.Add(new EventDelegate(this, "on_SkillPreviewBtn_click", new EventData(this, null)));
        Viewer.SkillPreviewClostBtn.onClick.Add(new EventDelegate(this, "on_SkillPreviewClostBtn_click", new EventData(this, null)));

        EventCenter.instance().asyn_add(this, "Php_13_4");
        EventCenter.instance().asyn_add(this, "Php_13_15");
        EventCenter.instance().asyn_add(this, "Php_13_15_error");

        m_talenItemList = new List<EquipTalentItem>();
    }

    private void on_click(EventData e)
	{
        // While the strengthen animation plays, close and both strengthen buttons are ignored, so
        // no second 13-4 request or close can start mid-animation.
        if (animationBoo) return;
		switch (e.Name)
		{
			case "CloseBtn":
				// markTag 1 returns to the bag and people-info screens, and any other value
				// returns to the squad screen. Either way this controller is then removed.
				if (markTag == 1)
				{
				    _root.MVCManagerInc.add_control("C_EquipBag", null);
				    _root.MVCManagerInc.add_control("C_PeopleInfo", new C_PeopleInfo() );
				}
				else
				{
					_root.MVCManagerInc.add_control("C_Squad", null);
				}
				_root.MVCManagerInc.del_control("C_EquipStrength");
				break;
			case "StrengthBtn":
                strength(0);  //普通强化
				break;
			case "AutoStrengthBtn":
                strength(1);  //自动强化
				break;
		}
	}

    //显示装备强化的面板，并且刷新数据
    private void showEquipStrengthPanel()
    {
        needToRefreshAttr();
        Viewer.Panels[0].SetActive(true);
        Viewer.Panels[1].SetActive(false);
    }

    /// <summary>
    /// Caches the item, its back id and markTag, then shows tab 0 (strengthen) or any other index
    /// as the wash panel. m_tabIndex is set last so a click on the already shown tab is ignored.
    /// SuccessAnimation calls this again with tab 0 to redraw everything.
    /// </summary>
    public void setInfo(Goods good, int _markTag, int tabIndex = 0)
	{
        //刷新资金显示
        setPurseInfo();

        markTag = _markTag;
        backId = good.getBackId();
		goodinfo = good;
		int q = good.getColor();
		Viewer.Name.text = _root.getTextColorByStars(q)+good.getName();
        // A suit id above zero shows the suit effect.
        if (0 < good.getSuit_id())
        {
            Viewer.SuitEffect.SetActive(true);
        }
        else
        {
            Viewer.SuitEffect.SetActive(false);
        }

		Viewer.Icon.spriteName = goodinfo.getSmallIcon();
        Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(q);
        if (tabIndex == 0)
        {
            showEquipStrengthPanel();
        }
        else
        {
            showEquipWashPanel();
        }
        m_tabIndex = tabIndex;
	}
    //刷新装备属性的那块地方
    private void needToRefreshAttr()
    {
        //计算最大强化等级
        int maxLevel = _root.UserInfo["level"].AsInt * 2;
        string color = "[4DFF20]";
        Viewer.StrengthLv[0].text = goodinfo.getStrengthlevel() + "/" + maxLevel;
        if (maxLevel < goodinfo.getStrengthlevel() + 1)
            color = "[ff0000]";
        Viewer.StrengthLv[1].text = color + (goodinfo.getStrengthlevel()+1) + "/" + maxLevel;

        Viewer.Bouns[0].text = (goodinfo.getBouns());
        Viewer.Bouns[1].text = (HeroUtil.calculate_equip_nextLvAttr(goodinfo, "[00ff00]"));
        // The cost is read from the sg_levelup row chosen by the item's fee id, in the column for
        // the next level. For example, at strength level 5 it reads "lv6".
        JSONNode root = _root.getData("sg_levelup", goodinfo.getStrength_fee_id());
        Viewer.StrengthCost.text = String.Format("{0}", root["lv" + (goodinfo.getStrengthlevel() + 1)].AsInt);
    }

    private void setPurseInfo()
    {
        Viewer.FightValue.text = _root.UserInfo["strength"].Value;
        Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
        Viewer.Gold.text = _root.UserInfo["gold"].Value;
    }

    private void showEquipWashPanel()
    {
        Viewer.Panels[0].SetActive(false);
        Viewer.Panels[1].SetActive(true);

        // Stone counts are refreshed first so the buttons match the bag before the panel is
        // filled.
        calcRefineOwnCount();

        // Config chain: the sg_equiprefine row for the item id gives levelup_id and abilitydata.
        // The sg_levelup row then gives maxlevel and the exp needed per level under "lvN".
        refineData = _root.getData("sg_equiprefine", goodinfo.getItemId().ToString());
        m_levelUpData = _root.getData("sg_levelup", refineData["levelup_id"].Value);
        m_abilitydata = StringUtil.str2Array(refineData["abilitydata"].Value);
        m_maxLv = (m_levelUpData["maxlevel"].AsInt);

        int curRefineLv = goodinfo.getForwardlevel();
        Viewer.Property_CurLv.text = calcEquipRefineProperty(m_abilitydata, curRefineLv);
        // At max level the next-level side is hidden and a max-level tip is shown instead.
        if (curRefineLv < m_maxLv)
        {
            Viewer.Property_NextLv.text = calcEquipRefineProperty(m_abilitydata, curRefineLv + 1);
        }
        else//满级
        {
            Viewer.RightRefineObj.SetActive(false);
            Viewer.MaxRefineLvTips.SetActive(true);
        }
        Viewer.CurrentWashLv.text = curRefineLv.ToString();
        // m_maxExp is the exp needed to reach the next refine level, the divisor of the progress
        // bar.
        m_maxExp = (m_levelUpData["lv" + (curRefineLv + 1)].AsInt);
        Viewer.WashLimtExp.text = (m_maxExp.ToString());

        setTaskProgress(goodinfo.getForwardExp());

        // The skill preview button is shown only when the refine row has non-empty talent data.
        if (refineData["talent"] != null && refineData["talent"].Value != string.Empty)
        {
            Viewer.SkillPreviewBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Zero exp resets the bar and number without animating. Otherwise the filled width is exp/max
    /// scaled to the bar and clamped. For example, 50 of 200 exp gives round(0.25*557)=139, so 418
    /// is stored as the unfilled remainder.
    /// </summary>
    private void setTaskProgress(int newExp)
    {
        if (newExp == 0)
        {
            Viewer.WashExpPipe.GetComponent<ProgressPicChgeAnima>().resetState(m_progressWidth);
            Viewer.WashExpTxt.GetComponent<NumberChangeAnima>().resetState("0");
            return;
        }
        int width = Mathf.RoundToInt((float)newExp / m_maxExp * m_progressWidth);
        if (width > m_progressWidth)
        {
            width = m_progressWidth;
        }
        width = m_progressWidth - width;
        Viewer.WashExpPipe.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth, width, false);
        Viewer.WashExpTxt.GetComponent<NumberChangeAnima>().setInfo(oldExp, newExp);
        oldWidth = width;
        oldExp = newExp;
    }

    /// <summary>
    /// Each abilitydata row is [attribute type, value per level], and the shown value is the
    /// per-level value times refineLv. Percent types are scaled by 0.01 with one decimal, e.g. 25
    /// at level 2 is 50, shown as "0.5%". Level 0 returns an empty string.
    /// </summary>
    private string calcEquipRefineProperty(string[][] abilitydata, int refineLv)
    {
        int i = abilitydata.Length;
        string returnStr = string.Empty;
        if (refineLv != 0)
        {
            float num;
            for (int j = 0; j < i; j++)
            {
                num = int.Parse(abilitydata[j][1]) * refineLv;
                if (HeroUtil.isPercentAttr(abilitydata[j][0]))
                {
                    num *= 0.01f;
                    returnStr += HeroUtil.getBounsNameByType(int.Parse(abilitydata[j][0])) + "：" + num.ToString("F1")+"%";
                }
                else
                {
                    returnStr += HeroUtil.getBounsNameByType(int.Parse(abilitydata[j][0])) + "：" + num + "\n";
                }
            }
        }
        return returnStr;
    }

    /// <summary>
    /// For each stone id, the first matching bag stack supplies the exp per stone and the owned
    /// count. With none owned, the exp comes from the sample item, the count is 0, the button's
    /// collider is disabled and the back button for getting stones is shown.
    /// </summary>
    private void calcRefineOwnCount()
    {
        int len = refineCostIds.Length;
        List<Goods> tempList;
        for (int i = 0; i < len; i++)
        {
            tempList = _root.BagDataInc.getGoodsByItemId(refineCostIds[i]);
            if (tempList != null && tempList.Count > 0)
            {
                refineCostExps[i] = tempList[0].getSellexp();
                refineOwnCounts[i] = tempList[0].getCount();
                Viewer.RefineStones[i].text = (tempList[0].getCount().ToString());
                Viewer.WashBtns[i].GetComponent<BoxCollider>().enabled = true;
                Viewer.WashBackBtns[i].gameObject.SetActive(false);
                Viewer.EffectObjs[i].SetActive(true);
            }
            else
            {
                Goods tempGoods = _root.BagDataInc.LoadSampleById(refineCostIds[i].ToString());
                refineCostExps[i] = tempGoods.getSellexp();
                refineOwnCounts[i] = 0;
                Viewer.RefineStones[i].text = "0";
                Viewer.WashBtns[i].GetComponent<BoxCollider>().enabled = false;
                Viewer.WashBackBtns[i].gameObject.SetActive(true);
                Viewer.EffectObjs[i].SetActive(false);
            }
        }
    }

    public void chgeTabBtnStatus(int index)
    {
        Viewer.TabBgChge.chgeButtonState(index);
    }


    /// <summary>
    /// On code 0 the bag, heroes and purse are refreshed and goodinfo is re-fetched by id, so the
    /// old object is no longer used. checkNextNode is sent whatever the code is.
    /// </summary>
    public void Php_13_4(EventData _v)
    {
         JSONNode _datas = _v.Data as JSONNode;
        int _reCode = _datas["code"].AsInt;
        if (0 == _reCode)
        {
            JSONNode _mapdata = _datas["content"];
            _root.BagDataInc.analyseArrayDatas(_mapdata["itemlist"] as JSONArray, false);
            _root.heroService.updateHeroList(_mapdata);
            _root.RefreshPurse(_mapdata["purse"], false);
            goodinfo = _root.BagDataInc.getGoodsById(goodinfo.getId());

            StrengthSuccessAnimation();
            setPurseInfo();
            needToRefreshAttr();
        }

        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }

    private int latestLevel = 0;
    private bool animationBoo = false;
    void strength(int auto)
    {
        // The level before the request is saved so SuccessAnimation can work out how many levels
        // the reply gained.
        latestLevel = goodinfo.getStrengthlevel();

        JSONNode _node = new JSONClass();
        _node["code"] = "13-4";
        _node["data"] = new JSONClass();
        _node["data"]["user_item_id"] = backId;
        _node["data"]["auto"] = "" + auto;

        _root.NetProxyInc.send_to_socket_php(_node, true);
    }

    void StrengthSuccessAnimation()
    {
        // animationBoo stays true until SuccessAnimation runs Viewer.TimeInvoke seconds later.
        animationBoo = true;
        Transform temp = Instantiate(Viewer.ChuiziAnimator) as Transform;
        temp.parent = Viewer.EquipIconObj;
        temp.localPosition = Vector3.zero;
        temp.localScale = Vector3.one;
        Invoke("SuccessAnimation", Viewer.TimeInvoke);
    }

    void SuccessAnimation()
    {
        Transform temp = (Instantiate(Viewer.SuccessAnimator)) as Transform;
        temp.parent = Viewer.SuccessPanleObj;
        temp.localPosition = Vector3.zero;
        temp.localScale = Vector3.one;
        int newLevel = goodinfo.getStrengthlevel();
        EquipStrengthSuccess tempLight = temp.GetComponent<EquipStrengthSuccess>();
        // The gain is the new level minus the saved one, e.g. 4 to 7 gives 3, with the flag true
        // because more than one level was gained.
        tempLight.init(newLevel - latestLevel, ((newLevel - latestLevel) > 1) ? true : false);
        latestLevel = newLevel;
        animationBoo = false;
        this.setInfo(goodinfo, markTag, 0);
    }

    /// <summary>
    /// 销毁飞行动画对象和技能预览项，并移除事件监听
    /// </summary>
    public void Destroy()
    {
        // Both lists are destroyed and set to null, so nothing that uses m_animaList or
        // m_talenItemList can run after Destroy.
        if (m_animaList != null)
        {
            foreach (PicFlyToAnima anima in m_animaList)
            {
                GameObject.Destroy(anima.gameObject);
            }
            m_animaList.Clear();
        }
        m_animaList = null;

        if (m_talenItemList != null)
        {
            foreach (EquipTalentItem skillItem in m_talenItemList)
            {
                GameObject.Destroy(skillItem.gameObject);
            }
            m_talenItemList.Clear();
        }
        m_talenItemList = null;

        EventCenter.instance().remove(this, "Php_13_4");
        EventCenter.instance().remove(this, "Php_13_15");
        EventCenter.instance().remove(this, "Php_13_15_error");

        cleanControls();
    }

    void cleanControls()
    {
    }

    private void on_TabBtns_click(EventData e)
    {
        // The tab index comes back from the button's name string. Re-clicking the current tab does
        // nothing, and the wash panel opens only if the refine system check passes.
        int index = int.Parse(e.Name);
        if (index == m_tabIndex)
        {
            return;
        }
        m_tabIndex = index;
        if (m_tabIndex == 0)
        {
            showEquipStrengthPanel();
        }
        else
        {
            if (SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
            {
                showEquipWashPanel();
            }
        }
    }

    /// <summary>
    /// This is the hold-to-repeat logic. After a press has lasted 0.5 s, a wash click fires every
    /// 0.2 s, so a 1.3 s hold fires at about 0.7, 0.9, 1.1 and 1.3 s. Each click still returns
    /// early while a request is outstanding.
    /// </summary>
    void Update()
    {
        if (isPressing)
        {
            pressTime2 += Time.deltaTime;
            if (pressTime2 >= 0.5f)//触发持续性操作
            {
                pressTime += Time.deltaTime;
                if (pressTime >= 0.2f)
                {
                    pressTime = 0;
                    on_WashBtns_click();
                }
            }
        }
    }

    #region 装备洗练
    public void Php_13_15_error(EventData e)
    {
        isSendingPhp = false;
    }

    public void Php_13_15(EventData e)
    {
        // The reply updates purse, bag and heroes, and goodinfo is re-fetched, before stones are
        // recounted and levels read, so those read the post-refine values.
        JSONNode _tempNode = (e.Data as JSONNode)["content"];
        _root.RefreshPurse(_tempNode["purse"], false);
        _root.BagDataInc.analyseArrayDatas(_tempNode["itemlist"] as JSONArray, false);
        goodinfo = _root.BagDataInc.getGoodsById(goodinfo.getId());
        _root.heroService.refreshHeroList(_tempNode["herolist"] as JSONArray);

        int levelUp = _tempNode["levelup"].AsInt;
        calcRefineOwnCount();
        // On a level-up the level effect plays and the current, next and max-exp texts are rebuilt
        // as in showEquipWashPanel. Otherwise a "+exp" tip shows the exp of the stone at
        // m_btnIndex.
        if (levelUp == 1)
        {
            //装备等级提升
            StartCoroutine(playLevelUpEffect());
            int curRefineLv = goodinfo.getForwardlevel();
            Viewer.Property_CurLv.text = calcEquipRefineProperty(m_abilitydata, curRefineLv);
            if (curRefineLv < m_maxLv)
            {
                Viewer.Property_NextLv.text = calcEquipRefineProperty(m_abilitydata, curRefineLv + 1);
            }
            else//满级
            {
                Viewer.RightRefineObj.SetActive(false);
                Viewer.MaxRefineLvTips.SetActive(true);
            }
            Viewer.CurrentWashLv.text = curRefineLv.ToString();
            m_maxExp = (m_levelUpData["lv" + (curRefineLv + 1)].AsInt);
            Viewer.WashLimtExp.text = (m_maxExp.ToString());
        }
        else
        {
            showValueAddTips("[00ff00]+" + refineCostExps[m_btnIndex]);
        }
        // isPlaying keeps a second exp flash coroutine from starting while one is running.
        if (!isPlaying)
        {
            StartCoroutine(playAddExpEffect());
        }
        
        rsFlyToAnima(m_btnIndex);//开始播放飞行动画
        setTaskProgress(goodinfo.getForwardExp());

        isSendingPhp = false;
    }

    IEnumerator playLevelUpEffect()
    {
        // Stopping the hold and disabling the pressed button for 0.5 s keeps stones from being
        // spent during the level-up flash.
        isPressing = false;
        Viewer.WashBtns[m_btnIndex].GetComponent<BoxCollider>().enabled = false;
        Viewer.LevelUpEffectObj.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Viewer.LevelUpEffectObj.SetActive(false);
        Viewer.WashBtns[m_btnIndex].GetComponent<BoxCollider>().enabled = true;
    }

    IEnumerator playAddExpEffect()
    {
        isPlaying = true;
        Viewer.ExpEffectObj.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Viewer.ExpEffectObj.SetActive(false);
        isPlaying = false;
    }

    /// <summary>
    /// Mode "0" refines with one stone whose item id is varStr. Mode "1" is one-key refine to the
    /// level in varStr, with an empty item_id.
    /// </summary>
    private void send_to_Php_13_15(string mode, string varStr)
    {
        JSONClass _node = new JSONClass();
        _node["code"] = "13-15";
        _node["data"]["user_item_id"] = goodinfo.getBackId();
        _node["data"]["mode"] = mode;
        if (mode == "0")
        {
            _node["data"]["item_id"] = varStr;
        }
        else if (mode == "1")
        {
            _node["data"]["item_id"] = string.Empty;
            _node["data"]["level"] = varStr;
        }
        _root.NetProxyInc.send_to_socket_php(_node, true);
    }

    private void on_WashBtns_click()
    {
        if (isSendingPhp) return;
        // The flag is set before the count check and cleared again if no stone of that kind is
        // owned, in which case tip 11104 is shown.
        isSendingPhp = true;
        if (refineOwnCounts[m_btnIndex] <= 0)
        {
            StringUtil.showSystemTip(11104);
            isSendingPhp = false;
            return;
        }
        send_to_Php_13_15("0", refineCostIds[m_btnIndex].ToString());
    }

    private void on_WashBtns_press(EventData e)
    {
        // The press records which button is held and restarts both timers for Update.
        m_btnIndex = int.Parse(e.Name);
        pressTime = 0;
        pressTime2 = 0;
        isPressing = true;
    }

    private void on_WashBtns_release(EventData e)
    {
        // A tap released before 0.2 s counts as one click. A release between 0.2 and 0.5 s sends
        // nothing, and longer holds are already served by Update.
        if (isPressing && pressTime2 > 0 && pressTime2 < 0.2f)
        {
            on_WashBtns_click();
        }
        isPressing = false;
    }

    private void rsFlyToAnima(int index)
    {
        PicFlyToAnima anima;
        Transform temp = null;
        // The first four calls each create an animation under the button's parent. After that,
        // slot playIndex is re-aimed and playIndex wraps 0..3. Each flight goes from the button at
        // scale 0.76 to (-55, MarkPos.y) at scale 0.33.
        if (m_animaList.Count < 4)
        {
            //这时候实例化
            temp = Instantiate(Viewer.AnimaTrsf) as Transform;
            temp.localPosition = Vector3.zero;
            temp.localScale = Vector3.one;
            temp.parent = Viewer.WashBtns[index].transform.parent;
            anima = temp.GetComponent<PicFlyToAnima>();
            anima.initAnima(Viewer.WashBtns[index].transform.localPosition, new Vector3(0.76f, 0.76f, 0.76f), new Vector3(-55, Viewer.MarkPos.localPosition.y, 0f), new Vector3(0.33f, 0.33f, 0.33f));
            anima.setPicName(Viewer.WashBtns[index].GetComponent<UISprite>().spriteName);
            m_animaList.Add(anima);
        }
        else
        {
            anima = m_animaList[playIndex];
            anima.transform.parent = Viewer.WashBtns[index].transform.parent;
            anima.initAnima(Viewer.WashBtns[index].transform.localPosition, new Vector3(0.76f, 0.76f, 0.76f), new Vector3(-55, Viewer.MarkPos.localPosition.y, 0f), new Vector3(0.33f, 0.33f, 0.33f));
            anima.setPicName(Viewer.WashBtns[index].GetComponent<UISprite>().spriteName);

            playIndex++;
            if (playIndex == 4)
            {
                playIndex = 0;
            }
        }
        
        anima.playAnima();
    }

    private void showValueAddTips(string text)
    {
        // Spawns a floating text notice under FlyParent with the given colored text.
        Transform temp = Instantiate(Viewer.FlyTempNoticeTrsf) as Transform;
        temp.parent = Viewer.FlyParent;
        temp.localPosition = Vector3.zero;
        temp.localScale = Vector3.one;
        FlyTempNotice notice = temp.GetComponent<FlyTempNotice>();
        notice.setInfo(text, 0);
    }

    private void on_WashBackBtns_click(EventData e)
    {
        // Opens the drop-source popup for the stone at this index. If the bag has no such goods,
        // the sample item is used for both the goods and its count.
        int index = (int)e.Data;
        C_GoodPointDrop gOtherCtrler = new C_GoodPointDrop();
        _root.MVCManagerInc.add_control("C_GoodPointDrop", gOtherCtrler);
        Goods refineGood = _root.BagDataInc.getGoodsById(refineCostIds[index]);
        if (refineGood == null)
        {
            refineGood = _root.BagDataInc.LoadSampleById(refineCostIds[index].ToString());
        }
        gOtherCtrler.Modeler.setInfo(refineGood, refineGood.getCount());
    }
    #endregion

    #region 一键洗练
    private void on_OneKeyRefineBtn_click()
    {
        int expAdd;
        // Walks the stones in order 0..3, subtracting what each whole stack would give. For
        // example, with 500 needed and stacks giving 300 then 250, 200 is left after the first and
        // the second covers it. If all four fall short, tip 11104 is shown and no dialog opens.
        int needExp = m_maxExp - goodinfo.getForwardExp();
        bool boo = false;
        for (int i = 0; i < 4; i++)
        {
            if (!boo)
            {
                expAdd = refineOwnCounts[i] * refineCostExps[i];
                if (needExp > expAdd)
                {
                    needExp -= expAdd;
                    boo = false;
                }
                else
                {
                    boo = true;
                    break;
                }
            }
        }

        if (!boo)
        {
            StringUtil.showSystemTip(11104);
            return;
        }

        C_EquipRefine_OneKey oneKeyCtrler = new C_EquipRefine_OneKey();
        _root.MVCManagerInc.add_control("C_EquipRefine_OneKey", oneKeyCtrler);
        // The dialog gets the level table, counts and exps. Its confirm calls oneKeyRefine, which
        // sends m_level as set through setRefineNeedLv.
        oneKeyCtrler.Modeler.setInfo(goodinfo, m_levelUpData, refineOwnCounts, refineCostExps);
        oneKeyCtrler.Modeler.onConfirmClick = oneKeyRefine;
    }

    public void setRefineNeedLv(int level)
    {
        m_level = level;
    }
    private void oneKeyRefine()
    {
        send_to_Php_13_15("1", m_level.ToString());
    }
    #endregion

    #region 技能预览
    private void on_SkillPreviewBtn_click()
    {
        Viewer.SkillPreviewPanel.SetActive(true);
        ShowSkillTalenPanel();
    }

    private void on_SkillPreviewClostBtn_click()
    {
        Viewer.SkillPreviewPanel.SetActive(false);
    }

    private List<EquipTalentItem> m_talenItemList;
    private void ShowSkillTalenPanel()
    {
        Color gold = new Color(1f, 1f, 0f);
        Color unEquip = new Color(0.627451f, 0.627451f, 0.627451f);
        // Each talent row is [required refine level, sg_talent id]. A talent is gold once the
        // current refine level reaches the required level, and grey before that.
        string[][] skillTalenData = StringUtil.str2Array(refineData["talent"].Value);
        int talenCount = skillTalenData.Length;
        int curRefineLv = goodinfo.getForwardlevel();
        EquipTalentItem temp;
        // Items are built only on the first opening. Later openings only recolor, reading
        // m_talenItemList by the same row index.
        if (m_talenItemList.Count <= 0)
        {
            Transform itemTrans;
            Transform parentTrans = Viewer.SkillPreGrid.transform;
            JSONNode talentRoot;
            // Language text 11108 is a format string filled with the talent's name, intro and
            // required level.
            string tipsText = _root.getLanguageByCode(11108);
            for (int i = 0; i < talenCount; i++)
            {
                itemTrans = Instantiate(Viewer.SkillPreviewItem) as Transform;
                itemTrans.parent = parentTrans;
                temp = itemTrans.GetComponent<EquipTalentItem>();
                m_talenItemList.Add(temp);
                itemTrans.localPosition = Vector3.zero;
                itemTrans.localScale = Vector3.one;
                talentRoot = _root.getData("sg_talent", skillTalenData[i][1]);
                temp.setInfo(string.Format(tipsText, talentRoot["name"].Value, talentRoot["intro"].Value, skillTalenData[i][0]));
                if (int.Parse(skillTalenData[i][0]) <= curRefineLv)
                {
                    temp.setColor(gold);
                }
                else
                {
                    temp.setColor(unEquip);
                }
            }
        }
        else
        {
            for (int i = 0; i < talenCount; i++)
            {
                temp = m_talenItemList[i];
                if (int.Parse(skillTalenData[i][0]) <= curRefineLv)
                {
                    temp.setColor(gold);
                }
                else
                {
                    temp.setColor(unEquip);
                }
            }
        }
        Viewer.CurrentRefineLv.text = curRefineLv.ToString();
        // Repositioning is delayed 0.1 s so the grid lays out newly added items before the scroll
        // view resets.
        StartCoroutine(resetPosition());
    }

    IEnumerator resetPosition()
    {
        yield return new WaitForSeconds(0.1f);
        Viewer.SkillPreGrid.Reposition();
        Viewer.SkillPreScrollView.ResetPosition();
    }
    #endregion
}
