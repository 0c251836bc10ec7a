/*
 * Drives one soul icon cell whose click behaviour depends on the mode set by setInfo or
 * setBgAndName. In bag mode a click opens the soul info panel with the stored Goods. In preview
 * mode it opens the same panel with the loose name, intro, star, ability, sell-experience, sprite
 * and colour values kept in the fields. In upgrade mode a click toggles selection: it flips
 * SelectedBg and clickState and tells the UpgradeFightSoul model to add or drop the soul and its
 * experience. setSelect and setSelectCancel run those same steps from outside, and any other mode
 * ignores clicks.
 */
using UnityEngine;

public class M_Soul : ModelBase
{
    public V_Soul Viewer;
    public C_Soul Controler;
    private Goods thisGoods;
    private int InfoType;//1-预览界面，0-物品背包，2-进阶界面, 3-切换界面
    //后台没有返回时直接传入背景图片名、名称、描述
    private string soulName;
    private string soulIntro;
    private string soulSprite;
    private int soulStar;
    private string soulAbility;
    private string sellExp;
    private int clickState;		//控制升级进入下界面时是否已经选择0-未选择 1-已选择
    /// <summary>
    /// Starts as the instance made in init and is replaced by the C_Soul given to setInfo; this
    /// object is what the upgrade screen adds and removes.
    /// </summary>
    private C_Soul thisSoul;
    private int soulColor;
	
    public M_Soul()
    {
    }

    public void init()
    {
        Viewer.PicClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
        thisSoul = new C_Soul();
    }

    public void Destroy()
    {

    }

    public void setInfo(Goods goods, int kind,C_Soul _tempCSoul)
    {
        // The mode decides the on_click branch, and thisGoods is what the experience calls send in
        // upgrade mode.
        InfoType = kind;
        thisGoods = goods;
		thisSoul =_tempCSoul;
        soulStar = goods.getStars();
        soulColor =goods.getColor();
        soulStar = goods.getStars();
        Viewer.Level.text = goods.getStrengthlevel().ToString();
        Viewer.name.text = goods.getName();
        Viewer.Pic.spriteName = goods.getSmallIcon();
        setColor();
    }
	
    /// <summary>
    /// 切换战灵界面设置信息
    /// </summary>
    public void setBgAndName(string name, string sprite, string intro, int star, 
                                string ability, string _sellExp,int _color)
    {
        // Fixes the mode to preview and leaves thisGoods as it was, because this path receives no
        // Goods record.
        InfoType = 1;
        Viewer.name.text = name;
        Viewer.Pic.spriteName = sprite;
        soulSprite = sprite;
        soulName = name;
        soulIntro = intro;
        soulColor = _color;
        soulStar = star;
        soulAbility = ability;
        sellExp = _sellExp;
        setColor();
    }

    public void on_click(EventData e)
    {
        if (InfoType == 0)	//从物品背包到物品详细信息
        {
            C_SoulInfo con = new C_SoulInfo();
            _root.MVCManagerInc.add_control("C_SoulInfo", con);
            // SoulInfo is looked up after add_control, so C_SoulInfo must have created it; the
            // Goods go in before setInfoA, which reads them.
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().getGoodsInfo(thisGoods);
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoA();
        }

        else if (InfoType == 1)	//进入预览界面
        {
            C_SoulInfo con = new C_SoulInfo();
            _root.MVCManagerInc.add_control("C_SoulInfo", con);
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoB(soulName, soulIntro, soulStar, soulAbility,sellExp, soulSprite,soulColor);

        }
        else if (InfoType == 2)	//进入升级界面选择战灵
        {


            // 0 means unselected and 1 selected; each branch changes the highlight, clickState and
            // the upgrade model's list together.
            if (clickState == 0)
            {
                Viewer.SelectedBg.active = true;
                clickState = 1;
                provideExpAdd();
                GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().addSelectedSoul(thisSoul);
            }
            else if (clickState == 1)
            {
                Viewer.SelectedBg.active = false;
                clickState = 0;
                provideExpReduce();
                GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().removeSelectedSoul(thisSoul);
            }
        }
    }

    /// <summary>
    /// Does not check clickState, so call it only on an unselected cell, and setSelectCancel only
    /// on a selected one, or the soul and its experience are added or removed twice.
    /// </summary>
    public void setSelect()
    {
        Viewer.SelectedBg.active = true;
        clickState = 1;
        provideExpAdd();
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().addSelectedSoul(thisSoul);
    }

    public void setSelectCancel()
    {
        Viewer.SelectedBg.active = false;
        clickState = 0;
        provideExpReduce();
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().removeSelectedSoul(thisSoul);
    }

    public bool whetherSelected()
    {
        // Reads the highlight instead of clickState; every path here sets both together.
        if (Viewer.SelectedBg.active)
        {
            return true;
        }
        return false;
    }

    public void provideExpAdd()
    {
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setAddedExpInfo(thisGoods);
    }

    public void provideExpReduce()
    {
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setReducedExpInfo(thisGoods);
    }

    public int getSoulStar()
    {
        return soulStar;
    }

    public void setColor()
    {
        Viewer.SoulBg.spriteName = HeroUtil.getSquadIconBgSpriteName(soulColor);
        Viewer.name.color = HeroUtil.getTextColorBgStar2(soulColor);
    }
}
