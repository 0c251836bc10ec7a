/*
 * Runs the hero selling screen. SellInit loads unlocked heroes, keeps those off the lineup with
 * forward level 0, sorts them by stars and feeds them to a recycling scroll view whose rows are
 * pooled in itemList. Rows report selections through onSelectChange, which keeps selectIds and the
 * copper total in step. Selling asks for confirmation and sends a "18-3" request with the selected
 * ids. Php_18_3 applies the reply, clears the selection and rebuilds the list, and Destroy removes
 * the reply listener added in init.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_GeneralsSell: ModelBase
{
    public C_GeneralsSell Controler;
    public V_GoodsSell Viewer;

    /// <summary>
    /// Pool of row controllers. Rows are reused by index across rebuilds, and extra ones are hidden
    /// rather than removed.
    /// </summary>
    private List<C_HeroSelectItem> itemList;
    private List<string> selectIds;
    private Transform templateTrsf;
    private C_HeroSelectItem templateItem;
    /// <summary>
    /// Sum of sell copper over selectIds, recomputed in full by refrashSellNums.
    /// </summary>
    private int sellPrice;

    private List<Hero> m_heroList;
	public M_GeneralsSell()
	{

	}

    public void init()
    {
        // The lists are created only once, so a second init keeps the pooled rows and the current
        // selection.
        if (null == itemList)
        {
            itemList = new List<C_HeroSelectItem>();
            selectIds = new List<string>();
            sellPrice = 0;
        }
        EventCenter.instance().asyn_add(this, "Php_18_3");
        Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Return_Click", new EventData(this, null)));
        Viewer.StarSortBtn.onClick.Add(new EventDelegate(this, "on_StarSort_Click", new EventData(this, null)));
        SellInit();
    }
    void on_Return_Click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
    }
    void on_Sell_Click()
    {
        // With nothing selected, tip 10192 is shown and no confirmation opens.
        if (0 == selectIds.Count)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10192));
            return;
        }

        Transform instance = (GameObject.Instantiate(Viewer.TipsPanel) as Transform);
        instance.parent = SceneConfig.instance().NGUIRoot;
        instance.localScale = new Vector3(1, 1, 1);
        instance.localPosition = new Vector3(0, 0, 0);
        TipPanel tipPanel = instance.GetComponent<TipPanel>();
        tipPanel.confirm = new TipPanel.ConfirmCallBack(onSellConfirm);
        // The message joins language strings with the selected count and sellPrice, so both must
        // be current; onSelectChange keeps them that way.
        tipPanel.init(_root.getLanguageByCode(10059), string.Format("{0}{1}{2}{3}{4}{5}", _root.getLanguageByCode(10193), selectIds.Count, _root.getLanguageByCode(10194),_root.getLanguageByCode(10195), sellPrice,_root.getLanguageByCode(10014)));
    }
    void on_StarSort_Click()
    {
        Transform instance = GameObject.Instantiate(Viewer.SellByStar) as Transform;
        instance.parent = SceneConfig.instance().NGUIRoot;
        instance.localScale = new Vector3(1f,1f,1f);
        instance.localPosition = new Vector3(1f, 1f, 1f);

        SellEquipByStar equipStarSell = instance.GetComponent<SellEquipByStar>();
        equipStarSell.init(_root);
        equipStarSell.setMarkTag(2);
    }

    void onSellConfirm()
    {
        //发送出售
        JSONNode params1 = new JSONClass();
        params1["code"] = "18-3";
        params1["data"] = new JSONClass();
        JSONArray userhids = new JSONArray();
        // Ids keep their selection order in the JSON array.
        for (int i = 0, size = selectIds.Count; i < size; i++)
        {
            userhids[i] = selectIds[i];
        }
        params1["data"]["user_hero_ids"] = userhids;

        _root.NetProxyInc.send_to_socket_php(params1, true);
    }

    void SellInit()
    {
        // m_heroList is replaced here, so the scroll callbacks below read the new list.
        m_heroList = _root.heroService.getAllUnlockedHeros();
        m_heroList = heroListSort(m_heroList);
        
        int heroSize = m_heroList.Count;
        int itemSize = itemList.Count;

        Viewer.SVC.onInitDelegate = initTrsfItem;
        Viewer.SVC.onStopDelegate = disposeStopLoop;
        Viewer.SVC.InitItem();
        Viewer.StarSortBtn.gameObject.SetActive(true);

        // Pooled rows beyond the new hero count are hidden; for example, 10 pooled rows and 7
        // heroes hide rows 7 to 9.
        for (int i = heroSize; i < itemSize; i++)
        {
            itemList[i].setViewActive(false);
        }

        refrashSellNums();
    }

    /// <summary>
    /// Scroll view callback for one slot index. It reuses the pooled row at that index, or
    /// instantiates one under parent and adds it to the pool, so slot indexes and pool positions
    /// stay equal. Each shown row is then filled from m_heroList and given setValue(false).
    /// </summary>
    private void initTrsfItem(Transform parent, int index)
    {
        if (index < itemList.Count)
        {
            templateItem = itemList[index];
        }
        else
        {
            templateTrsf = GameObject.Instantiate(Viewer.HeroSellItem) as Transform;
            templateTrsf.parent = parent;
            templateTrsf.localPosition = Vector3.zero;
            templateTrsf.localScale = Vector3.one;

            templateItem = new C_HeroSelectItem();
            templateItem.Build(templateTrsf.gameObject, this.transform);

            itemList.Add(templateItem);
        }
        templateItem.Viewer.gameObject.SetActive(true);
        templateItem.Modeler.setInfo(m_heroList[index], index, 3);
        templateItem.Modeler.setValue(false);


    }

    /// <summary>
    /// Tells the scroll view to stop once index reaches the hero count.
    /// </summary>
    private bool disposeStopLoop(int index)
    {
        if (index >= m_heroList.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the total from scratch by loading each selected hero by back id; for example, two
    /// heroes worth 300 and 500 give 800.
    /// </summary>
    private void refrashSellNums()
    {
        sellPrice = 0;
        Viewer.SellNum.text = selectIds.Count.ToString();
        
        Hero bItem;
        foreach (string _id in selectIds)
        {
            bItem = _root.heroService.loadDataByBackId(_id);
            sellPrice += bItem.getSellcopper();
        }
        Viewer.SellMoney.text = sellPrice.ToString();
    }

    /// <summary>
    /// Adds the id when boo is true, otherwise removes one occurrence of it, then refreshes the
    /// count and price labels.
    /// </summary>
    public void onSelectChange(string _id, bool boo)
    {
        if (boo)
        {
            selectIds.Add(_id);
        }
        else
        {
            selectIds.Remove(_id);
        }
        refrashSellNums();
    }

    /// <summary>
    /// 依据选择结果框选英雄
    /// </summary>
    /// <param name="_status">各星级的英雄是否框选</param>
    public void onSellHeroByStarConfirm(bool[] _status)
    {
        // Every pooled row receives the per-star flags, hidden rows included.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].Modeler.setValueByStar(_status);
        }
    }

    void Php_18_3(EventData _v)
    {
        // On code 0 the hero list and purse are updated and a tip shows the copper gained. The
        // selection and scroll state are then reset before SellInit rebuilds the rows.
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {

            JSONNode content = (_v.Data as JSONNode)["content"];
            _root.heroService.updateHeroList(content);
            _root.RefreshPurse(content["purse"], false);

            string copper = content["rewards"]["resource"]["increment"]["copper"].Value;
            SceneConfig.instance().show_systemTips(string.Format("{0}{1}{2}", _root.getLanguageByCode(10196), copper, _root.getLanguageByCode(10014)));
            selectIds.Clear();
            Viewer.SVC.resetHasMoreData();
            Viewer.SVC.resetRecodeIndex();
            SellInit();
        }
    }

    /// <summary>
    /// Keeps only heroes with a negative position and forward level 0, then orders them by
    /// ascending stars with a swap sort. For example, stars 3,1,2 become 1,3,2 after the first pass
    /// and 1,2,3 after the second.
    /// </summary>
    public List<Hero> heroListSort(List<Hero> herolist) {
        List<Hero> templist = new List<Hero>();
        foreach (Hero item in herolist)
        {
            if (item.getPosition() < 0&&item.getForwardlevel()==0)
            {
                templist.Add(item);
            }
        }

        int size = templist.Count;
        for (int i = 0; i < size; i++) 
        {
            for (int j = i + 1; j < size; j++)
            {
                if (templist[i].getStars() > templist[j].getStars()) {//升序
                    Hero h = templist[j];
                    templist[j] = templist[i];
                    templist[i] = h;
                }
            }
        }

        return templist;
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_18_3");
    }
}
