/*
 * Fills one reward cell from an id and a count and opens a details window when its icon is
 * clicked. setInfo slides the cell to x = 110*index and takes its name, icon and border either
 * from two fixed ids or from the bag's item info. It also sets itemType, which icon_on_click uses
 * to choose the window. The _id, _name, _intro, _icon and _stars fields carry setInfo's results to
 * the click handler.
 */
using UnityEngine;
using SimpleJSON;

public class M_FirstRechargeItem : ModelBase
{   
    public V_FirstRechargeItem Viewer;
    public C_FirstRechargeItem Controler;
    /// <summary>
    /// isCanClick is not read in this class.
    /// </summary>
    private bool isCanClick = false;

    private string _id;
    /// <summary>
    /// Stays 0 until the bag lookup sets it, and 0 makes clicks do nothing. 1 opens prop tips, 2
    /// hero info, 3 equipment info and 4 treasure info.
    /// </summary>
    private int itemType = 0;
    private int _stars;
    private string _name;
    private string _count;
    private string _icon;
    private string _intro;
    private string _iconBorder;

    public void init()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "icon_on_click", new EventData(this, null)));
    }
    
    public void setInfo(int index, string type,string id,string count)
    {
        // For example, index 2 slides the cell to x = 220 over 0.15 s.
        TweenPosition tweenPosition = TweenPosition.Begin(Viewer.gameObject, 0.15f,
                                                          new Vector3(110 * index, 0, 0));
        _id = id;
        _count = count;

        // Ids "1" and "0" use fixed text, sprites and stars and keep itemType 0, so their icons
        // open nothing. Id "1" also blanks the count.
        if (_id == "1")
        {
            _name = _root.getLanguageByCode(10355);
            _count = string.Empty;
            _iconBorder = "props_6";
            _icon = "jinbi_da";
            _intro = string.Empty;
            _stars = 5;
        }
        else if (_id == "0")
        {
            _name = _root.getLanguageByCode(10014);
            _count = count;
            _iconBorder = "props_6";
            _icon = "yinbi_da";
            _intro = string.Empty;
            _stars = 3;
        }
        else
        {
            // If the bag has no info for the id, the name, icon and border keep their previous
            // values, null on first use.
            JSONNode json = _root.BagDataInc.getItemInfoById(_id);
            if (json != null)
            {
                // color sets both the name's colour prefix and the icon background; stars is kept
                // for the tips window.
                int color = json["color"].AsInt;
                _stars = json["stars"].AsInt;
                _name = _root.getTextColorByStars(color) + json["name"].Value;
                
                _icon = json["icon1"].Value;
                _iconBorder = HeroUtil.getIconBgByStar(color);
                _intro = json["intro"].Value;
                int goodsType = json["type"].AsInt;
                //英雄碎片要单独对待
                if (goodsType == 7)
                {
                    itemType = 2;
                    // The id is replaced by combine_id, so a click opens that hero's info and not
                    // the shard's.
                    _id = json["combine_id"].Value;
                    Viewer.Icon.atlas = Viewer.Atlas[0];
                }
                //宝物
                else if (goodsType == 11)
                {
                    itemType = 4;
                }
                else if (goodsType == 1)
                {
                    // Equipment is drawn from atlas 1.
                    itemType = 3;
                    Viewer.Icon.atlas = Viewer.Atlas[1];
                }
                //能点击的道具
                else
                {
                    itemType = 1;
                }
            }
        }
        Viewer.Name.text = _name;
        Viewer.Count.text = _count;
        Viewer.Icon.spriteName = _icon;
        Viewer.IconBorder.spriteName = _iconBorder;
    }

    private void icon_on_click()
    {
        // Type 1 rebuilds an item JSON from the stored fields, with stars converted to a string,
        // for the tips window.
        if (itemType == 1)
        {
            JSONNode jsonNode = new JSONClass();
            jsonNode["id"] = _id;
            jsonNode["name"]= _name;
            jsonNode["intro"] = _intro;
            jsonNode["icon1"] = _icon;
            jsonNode["stars"] = _stars.ToString();

            C_PropItemTips c_prop = new C_PropItemTips();
            _root.MVCManagerInc.add_control("C_PropItemTips", c_prop);
            c_prop.Modeler.setInfo(jsonNode);
        }
        else if (itemType == 2)
        {
            C_HeroInfo controler = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo", controler);
            Hero hero = _root.heroService.LoadSampleById(_id);
            controler.Modeler.SetInfo(hero, 3);
        }
        else if (itemType == 3)
        {
            Goods goods = _root.BagDataInc.LoadSampleById(_id) as Goods;
            // Equipment with a suit id above 0 opens the suit window, otherwise the plain one;
            // both are registered under the name C_EquipInfo.
            if (goods.getSuit_id() > 0)
            {
                C_SuitEquipInfo controler = new C_SuitEquipInfo();
                _root.MVCManagerInc.add_control("C_EquipInfo", controler);
                controler.Modeler.SetInfo(goods, 6);
            }
            else
            {
                C_EquipInfo controler = new C_EquipInfo();
                _root.MVCManagerInc.add_control("C_EquipInfo", controler);
                controler.Modeler.SetInfo(goods, 6);
            }

        }
        else if (itemType == 4) //宝物
        {
            Goods goods = _root.BagDataInc.LoadSampleById(_id) as Goods;
            C_TreasureInfo controler = new C_TreasureInfo();
            _root.MVCManagerInc.add_control("C_TreasureInfo", controler);
            controler.Modeler.setInfo(goods, -1);
        }
    }
}
