/*
 * Drives one slot icon in a squad lineup row. init stores the slot index, subscribes to two event
 * names and wires four buttons. SetInfo then switches the slot between its add, locked, companion
 * and hero looks, and the click handlers forward to either the local squad model or a
 * M_ViewOtherSquad. A markTag of 2 from setMarkTag selects the viewed-squad path, so setMarkTag
 * and setIconInfo have to run before SetInfo and before any click for that path to apply.
 */
using UnityEngine;

public class M_SquadIconItem : ModelBase
{
    public V_SquadIconItem Viewer;
    public C_SquadIconItem Controler;

    private string heroId;
    private string backId;
    private int heroIndex;
    /// <summary>
    /// 2 marks a slot shown in a viewed squad. Any other value routes clicks and the icon choice to
    /// the local squad model.
    /// </summary>
    private int markTag;
    /// <summary>
    /// Holds -1 until setMarkTag supplies a level. getNextJiesuoLv uses it only when it is positive
    /// and otherwise reads the local user's level.
    /// </summary>
    private int userLv;
    /// <summary>
    /// Together with gender and heroId_icon, read only when markTag is 2, to give a dress-based
    /// head to the one hero whose id equals heroId_icon.
    /// </summary>
    private int dressId_icon=0;
    private int gender=0;
    private string heroId_icon;
    private M_ViewOtherSquad viewerModeler;


    #region "公共函数"
    public void init(int _index)
    {
        heroIndex = _index;
        userLv = -1;
        EventCenter.instance().asyn_add(this, "Php_17_1");
        EventCenter.instance().asyn_add(this, "Php_17_1_error");
        // Three buttons share on_click and are told apart by the name carried in EventData. The
        // unlock button has its own handler.
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "IconBtn")));
        Viewer.AddBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "AddBtn")));
        Viewer.XiaohuobanBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "XiaohuobanBtn")));
        Viewer.JiesuoBtn.onClick.Add(new EventDelegate(this, "on_jiesuo_click", new EventData(this, null)));
    }

    public void Destroy()
    {

    }

    #endregion

    #region "点击事件"

    public void on_click(EventData e)
    {
        switch (e.Name)
        {
            case "IconBtn":

                // The hover frame marks the slot that is already selected, so clicking it again
                // does nothing.
                if (Viewer.HoverObj.activeSelf)
                {
                    return;
                }
                // A viewed squad reports the selection to its viewer model. Otherwise the local
                // squad model shows its title and switches hero.
                if (this.markTag == 2)
                {
                    this.viewerModeler.heroChanged(this.heroIndex);
                }
                else
                {
                    ((M_Squad)_root.MVCManagerInc.get_model("C_Squad")).isShowTitle(true);
                    ((M_Squad)_root.MVCManagerInc.get_model("C_Squad")).heroChanged(this.heroIndex);
                }
                break;

            case "AddBtn":
                // Only the local squad adds heroes. A viewed squad ignores this click.
                if (this.markTag != 2)
                {
                    ((M_Squad)_root.MVCManagerInc.get_model("C_Squad")).heroAdd(this.heroIndex);
                }
                break;

            case "XiaohuobanBtn":
                // Only a local slot whose backId is "-2" (stored by SetInfo state 3) opens the
                // local fetter view. Every other case, including every slot with markTag 2, calls
                // viewerModeler.
                if ("-2" == this.backId && this.markTag != 2)
                {
                    ((M_Squad)_root.MVCManagerInc.get_model("C_Squad")).isShowTitle(false);
                    ((M_Squad)_root.MVCManagerInc.get_model("C_Squad")).OnFetter();
                }
                else
                {
                    this.viewerModeler.OnFetter();
                }
                break;
        }
    }

    void on_jiesuo_click()
    {
        if (this.markTag == 2)
        {
            return;
        }
        // A viewed squad shows nothing. Otherwise a tip is built from language code 10629, with
        // the next unlock level placed into its placeholder.
        SceneConfig.instance().show_systemTips(string.Format(this._root.getLanguageByCode(10629), getNextJiesuoLv()));
    }

    /// <summary>
    /// Returns the first threshold among 2, 5, 12 and 16 that lies above the level, and 25 once the
    /// level is 16 or more. Example: level 7 is not below 5 but is below 12, so the method returns
    /// 12.
    /// </summary>
    private int getNextJiesuoLv()
    {
        int level = (0 < this.userLv) ? this.userLv : this._root.UserInfo["level"].AsInt;
        if (level < 2)
            return 2;
        else if (level < 5)
            return 5;
        else if (level < 12)
            return 12;
        else if (level < 16)
            return 16;
        return 25;
    }

    #endregion

    #region "返回函数"

    /// <summary>
    /// state picks the look: 2 shows the add button, 3 the companion slot, 4 the lock with its
    /// unlock level, and 5 a hero. Other values change nothing. hero is read only in state 5, so
    /// the other states can receive null.
    /// </summary>
    public void SetInfo(Hero hero, int state)
    {
        if (state == 3)
        {
            Viewer.AddObj.SetActive(false);
            Viewer.Icon.gameObject.SetActive(false);
            Viewer.JiesuoBtn.gameObject.SetActive(false);
            Viewer.XiaohuobanObj.SetActive(true);
            // heroId "-1" and backId "-2" tag the companion slot, and the XiaohuobanBtn case in
            // on_click tests for backId "-2".
            this.heroId = "-1";
            this.backId = "-2";
        }
        else if (state == 4)
        {
            Viewer.AddObj.SetActive(false);
            Viewer.JiesuoIcon.spriteName = "suo";
            Viewer.Icon.gameObject.SetActive(false);
            Viewer.JiesuoBtn.gameObject.SetActive(true);
            Viewer.JiesuoLevel.text = getNextJiesuoLv() + this._root.getLanguageByCode(10525);
            // Only backId is reset here. heroId keeps whatever an earlier call stored.
            this.backId = "-1";
        }
        else if (state == 5)
        {
            this.heroId = hero.getId();
            this.backId = hero.getBackId();
            Viewer.AddObj.SetActive(false);
            Viewer.JiesuoBtn.gameObject.SetActive(false);
            Viewer.Icon.gameObject.SetActive(true);
            if (this.markTag != 2)
            {
                Viewer.Icon.spriteName = HeroIconUtil.getHeadPicBySelf(hero, this._root);
            }
            else
            {
                // The dress head needs both a matching hero id and a positive dressId_icon. Every
                // other hero uses its own head picture.
                if (hero.getId() == this.heroId_icon)
                {
                    if (this.dressId_icon > 0)
                    {
                        Viewer.Icon.spriteName = HeroIconUtil.getHeadPicByOther(this.dressId_icon, this.gender, this._root);
                    }
                    else
                    {
                        Viewer.Icon.spriteName = hero.getHeadpic();
                    }
                }
                else
                {
                    Viewer.Icon.spriteName = hero.getHeadpic();
                }
                foreach (UnityEngine.Renderer renderer in Viewer.EffectLayers)
                {
                    renderer.sortingOrder = 52;
                }
            }
            // getColor serves as the tier that picks both background sprites and the effect layer.
            int star = hero.getColor();
            Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(star);
            Viewer.IconBg2.gameObject.SetActive(true);
            Viewer.IconBg2.spriteName = HeroUtil.getIconBgByStar2(star);
            // All effect backgrounds are cleared first, so a reused slot keeps none from an
            // earlier hero.
            for (int i = 0; i < Viewer.EffectBgs.Length; i++)
            {
                Viewer.EffectBgs[i].SetActive(false);
            }
            // Tiers 6 and up light EffectBgs[star - 6]. Example: star 7 lights index 1, and star 8
            // lights index 2 plus index 0.
            if (star >= 6)
            {
                Viewer.EffectBgs[star - 6].SetActive(true);
                if (star == 8)
                    Viewer.EffectBgs[0].SetActive(true);
            }
        }
        else if (state == 2)
        {
            Viewer.AddObj.SetActive(true);
            Viewer.Icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// markTag decides which branch SetInfo and the clicks take, and _modeler is what the clicks
    /// call when markTag is 2.
    /// </summary>
    public void setMarkTag(int _markTag, int _userLv, M_ViewOtherSquad _modeler)
    {
        this.viewerModeler = _modeler;
        this.userLv = _userLv;
        this.markTag = _markTag;
    }

    public void setIconInfo(int dressId, int gender, string heroId)
    {
        this.dressId_icon = dressId;
        this.gender = gender;
        this.heroId_icon = heroId;
    }

    /// <summary>
    /// Every slot gets the same index, so only the slot whose heroIndex matches shows its frame.
    /// </summary>
    public void SetSelectedBorder(int _index)
    {
        if (_index == this.heroIndex)
        {
            Viewer.HoverObj.SetActive(true);
        }
        else
        {
            Viewer.HoverObj.SetActive(false);
        }
    }

    #endregion
}
