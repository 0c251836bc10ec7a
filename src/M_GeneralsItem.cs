/*
 * Drives one row of the generals list. initData copies a hero's name, levels, icons and lock state
 * into the row and keeps its back id. The row's buttons open the hero info, strength, fashion or
 * advancement screens, and each reloads the hero from the hero service by that back id rather than
 * reusing the stored object. Opening strength or advancement removes the generals list and hides
 * the people info panel. init must run once to wire the buttons.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_GeneralsItem : ModelBase
{
    public V_GeneralsItem Viewer;
    public C_GeneralsItem Controller;
    /// <summary>
    /// Key the click handlers use to fetch the hero's current data from the hero service.
    /// </summary>
    private string herobackId;
    private Hero heroInfo;
    /// <summary>
    /// Row position set by setItemIndex and passed on to the hero info screen.
    /// </summary>
    private int m_itemIndex = 0;

    public M_GeneralsItem()
    {
        
        
    }

    public void init()
    {
        AddEventListener();
    }

    public void initData(Hero _hero)
    {
        heroInfo = _hero;
        herobackId= heroInfo.getBackId();
        Viewer.Name.text = heroInfo.getName();
        Viewer.FateLv.text = heroInfo.getFateLevel();//天命
        // Above 2 stars the name takes the star color; lower star counts stay white.
        if(heroInfo.getStars()>2)
        {
            Viewer.Name.color = HeroUtil.getTextColorBgStar2(heroInfo.getColor());
        }
        else
        {
            Viewer.Name.color = Color.white;
        }

        Viewer.Lv.text = "Lv." + heroInfo.getStrengthlevel();//等级
        Viewer.Profession.spriteName = HeroUtil.getNationSpriteName(heroInfo.getNation(), heroInfo.getStars());
        //进阶
        Viewer.ForwardLv.text = "+" + heroInfo.getForwardlevel();
        
        //头像
		string spriteName = HeroIconUtil.getHeadPicBySelf(heroInfo, _root);
		Viewer.Icon.spriteName = spriteName;
		Viewer.Icon.gameObject.GetComponent<UIButton>().normalSprite = spriteName;

        //定位
        Viewer.QuanlityIcon.spriteName = HeroUtil.getIconBgByStar(heroInfo.getColor());
        Viewer.Quanlity.text = string.Empty+heroInfo.getQuality();

        int position = heroInfo.getPosition();
        // The lead hero (position 0) gets the fashion button in place of the strength button.
        if(position==0)
        {
            Viewer.StrengthBtnObj.SetActive(false);
            Viewer.FashionClothBtnObj.SetActive(true);
        }
        else
        {
            Viewer.StrengthBtnObj.SetActive(true);
            Viewer.FashionClothBtnObj.SetActive(false);
        }

        // A negative position hides the on-stage label; other positions leave it as the prefab set
        // it.
        if(position<0)
        {
            Viewer.OnStageLabelObj.SetActive(false);
        }

        Viewer.LockObj.SetActive((heroInfo.getLockon()==1));
    }


    void AddEventListener()
    {
        // Both buttons share on_click and are told apart by the name carried in their EventData.
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroInfo")));
        Viewer.LvUpBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "LevelUp")));
        Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_strength_click", new EventData(this, null)));
        Viewer.FashionClothBtn.onClick.Add(new EventDelegate(this, "on_fashionCloth_click", new EventData(this, null)));
    }


    void on_click(EventData e)
    {
        switch (e.Name)
        {

            case "HeroInfo":
                HeroInfoClick();
                break;
            case "LevelUp":
                LevelUp();
                break;
        }
    }


    //进入强化系统
    void on_strength_click()
    {
        C_HeroStrength p = new C_HeroStrength();
        _root.MVCManagerInc.add_control("C_HeroStrength", p);

        p.Modeler.setInfo(_root.heroService.loadDataByBackId(herobackId), 2);
        //check node
        EventCenter.instance().asyn_send(this, "checkNextNode", null);//调用新手引导

        _root.MVCManagerInc.del_control("C_Generals");
        _root.MVCManagerInc.hide_control("C_PeopleInfo");
        
    }

    void on_fashionCloth_click()
    {
        // The module flag is checked first, showing tip 11091 when it is off; then checkSystemOpen
        // decides whether the fashion screen opens.
        if (!_root.Modules["dress"].AsBool)
        {
            StringUtil.showSystemTip(11091);
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.Fashion, true))
        {
            _root.MVCManagerInc.hide_control("C_PeopleInfo");
            _root.MVCManagerInc.del_control("C_Generals");
            C_FashionDress fashionDressControl = new C_FashionDress();
            _root.MVCManagerInc.add_control("C_FashionDress", fashionDressControl);
            fashionDressControl.Modeler.setComeInType(0);
        }
    }

    //查看英雄信息
    void HeroInfoClick()
    {
        C_HeroInfo p = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", p); 
        p.Modeler.SetInfo(_root.heroService.loadDataByBackId(herobackId),2);
        p.Modeler.setItemIndex(m_itemIndex);

    }

    //进阶
    void LevelUp()
    {
        // Heroes with no forward steps get tip 10191, and so do non-lead heroes under 4 stars.
        if (String.IsNullOrEmpty(heroInfo.getForwardstep()))
        {
            StringUtil.showSystemTip(10191);
            return;
        }
        if (heroInfo.getStars() < 4 && heroInfo.getPosition() != 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10191));
            return;
        }
        C_GeneralsAdvanced p = new C_GeneralsAdvanced();
        _root.MVCManagerInc.add_control("C_GeneralsAdvanced", p);

        // Tag 2 makes the advancement screen's return button go back to the generals list.
        p.Modeler.initView(_root.heroService.loadDataByBackId(herobackId),2);//2打开进阶（武将界面）
        _root.MVCManagerInc.del_control("C_Generals");
        _root.MVCManagerInc.hide_control("C_PeopleInfo");
        //check node
        EventCenter.instance().asyn_send(this, "checkNextNode", null);//调用新手引导
    }

    public void setItemIndex(int index)
    {
        m_itemIndex = index;
    }

    /// <summary>
    /// Lets the list change the lock marker without rebuilding the row.
    /// </summary>
    public void setItemLockState(bool isLock)
    {
        Viewer.LockObj.SetActive(isLock);
    }

    public void Destroy()
    {

    }

}
