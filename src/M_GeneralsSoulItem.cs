/*
 * Fills one fragment row in the generals screen from a Goods record: the name, the held count
 * against the amount needed to combine, the stars, and the nation and quality of the hero it
 * combines into. When the count reaches the need, the combine button shows, and pressing it hands
 * the fragment's back id to the M_Generals model. The icon button opens the drop source panel for
 * the fragment.
 */
using SimpleJSON;
using UnityEngine;

public class M_GeneralsSoulItem : ModelBase
{
    public V_GeneralsSoulItem Viewer;
    public C_GeneralsSoulItem Controller;
    private Goods goodinfo;

    public M_GeneralsSoulItem()
    {


    }

    public void init()
    {
        AddEventListener();
    }

    public void initData(Goods goods)
    {
        goodinfo = goods;
        int nums = goods.getCount();
        BagData bagData = _root.BagDataInc;

        Viewer.Name.text = HeroUtil.getTextColorBgStar(goods.getColor()) + goods.getName();//名字
        Viewer.Lv.text = "Lv. 1";//等级
        // Shows the held count over getCombineneeds; for example, 12 held of 30 reads 12/30.
        Viewer.ProgressNum.text = "[FF0000]" + nums + "/[6a3906]" + goods.getCombineneeds() + string.Empty;//合成进度
        Viewer.Icon.spriteName = goods.getSmallIcon();//头像
        Viewer.Icon.gameObject.GetComponent<UIButton>().normalSprite = goods.getSmallIcon();

        // An equal count already allows combining, so 30 of 30 shows the button.
        if (nums >= goods.getCombineneeds())
        {
            Viewer.UnableSignObj.SetActive(false);//不可合成
            Viewer.MixupBtnObj.SetActive(true);//合成按钮
        }
        else
        {
            Viewer.UnableSignObj.SetActive(true);//不可合成
            Viewer.MixupBtnObj.SetActive(false);//合成按钮
        }

        int stars = goods.getStars();//星级
        // Turns on the first star objects up to the star count; the rest keep their prefab state.
        for(int i=0;i<stars;i++)
        {
            Viewer.Stars[i].gameObject.SetActive(true);
        }

        // Nation and quality come from the sample record of the hero this fragment combines into.
        Hero hero = _root.heroService.LoadSampleById(goods.getCombineHeorId());
        Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(hero.getNation(), hero.getStars());;//兵种
        Viewer.QuanlityIcon.spriteName = HeroUtil.getIconBgByStar(hero.getColor());;//品阶

    }


    void AddEventListener()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroDrop")));
        Viewer.MixupBtn.onClick.Add(new EventDelegate(this, "on_combine_click", new EventData(this, null)));
    }


    void on_click(EventData e)
    {
        switch (e.Name)
        {

            case "HeroInfo":
                HeroInfoClick();
                break;
            case "HeroDrop":
                showHeroDropPanel();
                break;
        }
    }

    void on_combine_click()
    {

        //MVC通信
        M_Generals model_1 = (_root.MVCManagerInc.get_model("C_Generals") as M_Generals) as M_Generals;
        // The generals list model does the combining; this row only passes the back id.
        model_1.onHeroCombineClick(goodinfo.getBackId());
    }

    //查看英雄信息
    void HeroInfoClick()
    {
        C_HeroInfo p = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", p);
        p.Modeler.SetInfo(_root.heroService.LoadSampleById(goodinfo.getCombineHeorId()), 3);

    }

    void showHeroDropPanel()
    {
        C_HeroPointDrop p = new C_HeroPointDrop();
        _root.MVCManagerInc.add_control("C_HeroPointDrop", p);//产出途径
        p.Modeler.setInfo(goodinfo);
    }

}
