/*
 * Runs a picker that lists heroes (markTag 1) or treasures (any other markTag) that the services
 * return for the id given to initData. Rows whose back id is already in the caller's id list start
 * ticked. init must run first, because it creates the lists that initData and onSelectChange use
 * and wires both buttons. Rows report selection changes through onSelectChange, which keeps
 * selectIds, the shown count and the experience total in step. Leaving by either button hands
 * selectIds to the strength model that markTag picks.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_StrengthChoose : ModelBase
{
    public V_StrengthChoose Viewer;
    public C_StrengthChoose Controler;
    private int markTag;
    private List<C_HeroSelectItem> itemList;
    private List<C_GoodSelectItem> treasureList;
    /// <summary>
    /// Experience total of the current selection. It is rebuilt from scratch on every change.
    /// </summary>
    private int cost;
    /// <summary>
    /// Ids are added and removed only through onSelectChange. This list is what both buttons
    /// return.
    /// </summary>
    private List<string> selectIds;

    #region "公共函数"
    public void init()
    {
        selectIds = new List<string>();
        itemList = new List<C_HeroSelectItem>();
        treasureList = new List<C_GoodSelectItem>();
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
        // Confirm and return share one handler, so leaving either way passes the current selection
        // back.
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
    }

    void on_BackBtn_click()
    {
        if (markTag == 1)
        {
            ((M_HeroStrength)_root.MVCManagerInc.get_model("C_HeroStrength")).onStrengthHeroChooseReturn(selectIds);
        }
        else
        {
            ((M_TreasureStrength)_root.MVCManagerInc.get_model("C_TreasureStrength")).onStrengthGoodsChooseReturn(selectIds);
        }
    }

    public void initData(string _id, List<string> ids, int _markTag)
    {
        this.markTag = _markTag;
        if (markTag == 1)
        {
            Viewer.Title.text = _root.getLanguageByCode(10472);
            Viewer.Des1.text = _root.getLanguageByCode(10473);
            List<Hero> list = _root.heroService.getStrengthAddedHeros(_id, false);
            // When the list is null, a tip is shown and the picker immediately returns through the
            // back handler with the current selection.
            if (list != null)
            {
                refrashHeroList(list, ids);
            }
            else
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10474));
                on_BackBtn_click();
            }
        }
        else
        {
            Viewer.Title.text = _root.getLanguageByCode(10475);
            Viewer.Des1.text = _root.getLanguageByCode(10476);
            // Treasures are sorted by goodsListSort in mode 1 before display. Heroes keep the
            // service's order.
            List<Goods> list = HeroUtil.goodsListSort(_root.BagDataInc.getStrengthAddedTreasure(_id, false), 1);
            if (list != null)
            {
                refrashTreasureList(list, ids);
            }
            else
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10477));
                on_BackBtn_click();
            }
        }
    }

    private void refrashTreasureList(List<Goods> list, List<string> ids)
    {
        int _len = list.Count;
        Transform obj;
        C_GoodSelectItem controler;
        // BagParam.bagType is a static field, so this value stays set for every later reader, not
        // only these rows.
        BagParam.bagType = 11;
        for (int i = 0; i < _len; i++)
        {
            obj = Instantiate(Viewer.GoodsItem) as Transform;
            obj.parent = Viewer.Grid.transform;
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            controler = new C_GoodSelectItem();
            controler.Build(obj.gameObject, this.transform);
            // Each treasure row gets its index and mode 3 (hero rows get 2). setValue receives
            // whether the row's back id is in ids.
            controler.Modeler.setInfo(list[i], i, 3);
            controler.Modeler.setValue(hasSelected(list[i].getBackId(), ids));
            treasureList.Add(controler);
        }
        // The grid lays out its children once, after all rows exist.
        Viewer.Grid.repositionNow = true;
    }

    private void refrashHeroList(List<Hero> list, List<string> ids)
    {
        int _len = list.Count;
        Transform obj;
        C_HeroSelectItem controler;
        for (int i = 0; i < _len; i++)
        {
            obj = Instantiate(Viewer.HeroItem) as Transform;
            obj.parent = Viewer.Grid.transform;
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            controler = new C_HeroSelectItem();
            controler.Build(obj.gameObject, this.transform);
            controler.Modeler.setInfo(list[i], i, 2);
            controler.Modeler.setValue(hasSelected(list[i].getBackId(), ids));
            itemList.Add(controler);
        }
        Viewer.Grid.repositionNow = true;
    }

    /// <summary>
    /// Compares strings one by one. An empty ids list leaves every row unticked.
    /// </summary>
    private bool hasSelected(string curId, List<string> ids)
    {
        foreach (string s in ids)
        {
            if (curId == s)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums over every selected id rather than adjusting the old total, so removals are exact.
    /// Example: two heroes with sellexp 100 and strengthexps 50 and 20 give a cost of 150 + 120 =
    /// 270.
    /// </summary>
    private void refrashAddNums()
    {
        cost = 0;
        foreach (string s in selectIds)
        {
            if (markTag == 1)
            {
                Hero hero = _root.heroService.loadDataByBackId(s);
                cost += hero.getSellexp() + hero.getStrengthexps();
            }
            else
            {
                // Treasure ids are parsed as integers for the bag lookup, so an id that is not
                // numeric makes int.Parse throw.
                Goods goods = _root.BagDataInc.getGoodsById(int.Parse(s));
                cost += goods.getSellexp() + goods.getStrengthexps();
            }
        }
        Viewer.SelectNum.text = selectIds.Count.ToString();
        Viewer.GetExp.text = cost.ToString();
    }

    public void onSelectChange(string heroid, bool boo)
    {
        if (boo)
        {
            // A repeated true adds the id again and counts its experience twice. Remove drops only
            // the first match.
            selectIds.Add(heroid);
        }
        else
        {
            selectIds.Remove(heroid);
        }
        refrashAddNums();
    }

    public int getSelectNum()
    {
        return selectIds.Count;
    }


    public void Destroy()
    {

    }
    #endregion
}
