/*
 * Fills and runs the soul detail panel. setInfoA shows an owned soul from the Goods stored by
 * getGoodsInfo, so getGoodsInfo must be called first. setInfoB shows a preview from loose values
 * at level zero, with the upgrade control hidden. Both show the soul level against a cap derived
 * from the player level, and both resolve the ability string through the sg_affix table in the
 * local SQLite database. The buttons close the panel by removing C_SoulInfo, open UpgradeFightSoul
 * for this soul, or open the soul list for a swap.
 */
using System;
using SimpleJSON;
using UnityEngine;
public class M_SoulInfo : ModelBase
{
    public V_SoulInfo Viewer;
    public C_SoulInfo Controler;
    private Goods goodsInfo;
    public M_SoulInfo()
    {
    }

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.CloseViewBtn.onClick.Add(new EventDelegate(this, "on_CloseViewBtn_click", new EventData(this, null)));
        Viewer.UpgradeBtn.onClick.Add(new EventDelegate(this, "on_UpgradeBtn_click", new EventData(this, null)));
        Viewer.CloseViewBtn2.onClick.Add(new EventDelegate(this, "on_CloseViewBtn2_click", new EventData(this, null)));
        Viewer.EquipedSoulUpgrade.onClick.Add(new EventDelegate(this, "on_EquipedSoulUpgrade_click", new EventData(this, null)));
        Viewer.EquipedSoulChange.onClick.Add(new EventDelegate(this, "on_EquipedSoulChange_click", new EventData(this, null)));
    }
	
    public void Destroy()
    {

    }
	
    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_CloseViewBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_UpgradeBtn_click(EventData e)
    {
        // UpgradeFightSoul is added first so the object found on the next line exists; this path
        // passes mode 0 and position -1.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);//进入UpgradeFightSoul
		
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setSoulInfo(goodsInfo,0,-1);
    }

    public void on_CloseViewBtn2_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_EquipedSoulUpgrade_click(EventData e)
    {
        //得到战灵位置position, 0-战士，1-游侠，2-术士
		int position = (_root.MVCManagerInc.get_model("C_Squad") as M_Squad).passHeroIndex();
		
        // As in on_UpgradeBtn_click the screen is created before setSoulInfo, but here it gets
        // mode 3 and the slot index from the squad instead of 0 and -1.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);//进入UpgradeFightSoul
        (_root.MVCManagerInc.get_model("C_UpgradeFightSoul") as M_UpgradeFightSoul).setSoulInfo(goodsInfo,3,position);

    }
    public void on_EquipedSoulChange_click(EventData e)
    {
        C_SoulList _tempSoulList = new C_SoulList();
        // The list is opened before this panel is removed.
        _root.MVCManagerInc.add_control("C_SoulList", _tempSoulList);

        _root.MVCManagerInc.del_control("C_SoulInfo");
    }
	

    public void setInfoA()
    {
        Goods thisGoodsInfo = goodsInfo;
        SimpleJSON.JSONNode _tempUserInfo = _root.UserInfo;
        int _tempLevel = _tempUserInfo["level"].AsInt;
        Viewer.SoulName.text = thisGoodsInfo.getName();
        setColor(thisGoodsInfo.getColor());
        Viewer.SoulType.text = thisGoodsInfo.getIntro();
        string arg1 = thisGoodsInfo.getStrengthlevel().ToString();
        // The cap grows by 5 every 10 player levels: a level-23 player gets (23/10+1)*5 = (2+1)*5
        // = 15, so a level-7 soul reads 7/15.
        string arg2 = ((_tempLevel / 10 + 1) * 5).ToString();
        Viewer.SoulLevel.text = arg1 + "/" + arg2;

        int tmeStar = thisGoodsInfo.getStars();
        setStarShow(tmeStar);

        Viewer.SoulPic.spriteName = thisGoodsInfo.getSmallIcon();
        string ability = thisGoodsInfo.getAbilitydata();
        // A soul with no ability shows its sell experience, behind the text for language code
        // 10161, and skips the affix lookup.
        if (ability == String.Empty)
        {
            Viewer.SoulTypeName.text = _root.getLanguageByCode(10161) + ":[ff00ff] +" + thisGoodsInfo.getSellexp().ToString();
            return;//  none
        }
        
        // The ability is pipe-separated: element 0 is an affix id, 1 a base value, 2 a per-level
        // gain; fewer than three parts makes the int.Parse line below throw.
        string[] abilityArray = ability.Split(new char[]{'|'});

        SimpleJSON.JSONNode content;
        string name = string.Empty;
        string num = abilityArray[0];
        int affixId;
        // A non-numeric id leaves affixId at 0; if no row matches, name stays empty, and if
        // several match the last one read wins.
        int.TryParse(num, out affixId);
        string sql = "SELECT * FROM sg_affix WHERE A =" + affixId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            content = q.GetOneData();
            name = (string)content["B"];
        }
        q.Release();
        // Bonus is base plus level times gain, e.g. "3|10|2" on a level-4 soul gives 10 + 4*2 =
        // 18.
        int _tempDes = int.Parse(abilityArray[1]) + int.Parse(arg1) * int.Parse(abilityArray[2]);
        Viewer.SoulTypeName.text = name + ":[ff00ff] +" + _tempDes;
    }

    public void setInfoB(string name,string intro,int star,string ability,
                         string _sellExp,string _sprite,int color)
    {
        SimpleJSON.JSONNode _tempUserInfo = _root.UserInfo;
        int _tempLevel = _tempUserInfo["level"].AsInt;

        Viewer.SoulName.text = name;
        setColor(color);
        Viewer.SoulType.text = intro;

        string arg2 = ((_tempLevel / 10 + 1) * 5).ToString();
        Viewer.SoulPic.spriteName = _sprite;
        // A preview has no strength level, so the count is fixed at 0 against the same cap as
        // setInfoA.
        Viewer.SoulLevel.text = "0/" + arg2;
        int _tempStars = star;
        setStarShow(_tempStars);
        // Hides the upgrade and first close controls and shows the second close control.
        Viewer.UpgradeT.active = false;
        Viewer.CloseT1.active = false;
        Viewer.CloseT2.active = true;
        if (ability == String.Empty)
        {
            Viewer.SoulTypeName.text = _root.getLanguageByCode(10161) + ":[ff00ff] +" + _sellExp;
            return ;
        }

        string[] abilityArray = ability.Split(new char[] { '|' });
        SimpleJSON.JSONNode content;
        string name1 = string.Empty;
        string num = abilityArray[0];
        int affixId;
        int.TryParse(num, out affixId);
        string sql = "SELECT * FROM sg_affix WHERE A =" + affixId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            content = q.GetOneData();
            name1 = (string)content["B"];
        }
        q.Release();
        // Only the base value is shown, which matches the bonus formula at level 0.
        Viewer.SoulTypeName.text = name1 + ":[ff00ff] +" + abilityArray[1];
    }

    public void setColor(int _color)
    {
        Viewer.SoulBg.spriteName = HeroUtil.getSquadIconBgSpriteName(_color);
        Viewer.SoulName.color = HeroUtil.getTextColorBgStar2(_color);

    }

    public void setStarShow(int num)
    {
        // Odd counts light stars from indices 0 to 4 and even counts from indices 5 to 8; a count
        // outside 1 to 5 lights none, and no case switches a star off.
        switch (num)
        {
            case 1:
                Viewer.Stars[2].active = true;
                break;
            case 2:
                Viewer.Stars[6].active = true;
                Viewer.Stars[7].active = true;
                break;
            case 3:
                Viewer.Stars[1].active = true;
                Viewer.Stars[2].active = true;
                Viewer.Stars[3].active = true;
                break;
            case 4:
                Viewer.Stars[5].active = true;
                Viewer.Stars[6].active = true;
                Viewer.Stars[7].active = true;
                Viewer.Stars[8].active = true;
                break;
            case 5:
                Viewer.Stars[1].active = true;
                Viewer.Stars[2].active = true;
                Viewer.Stars[3].active = true;
                Viewer.Stars[4].active = true;
                Viewer.Stars[0].active = true;
                break;
        }
    }

    public void getGoodsInfo(Goods goods)
    {
        goodsInfo = goods;
    }

    public void EquipSoulPopup()
    {
        // Shows the second bottom bar instead of the first, sets the background's bottom anchor to
        // -127 and moves the panel down by 13.5 units.
        Viewer.BottomT1.active = false;
        Viewer.BottomT2.active = true;
        Viewer.BgRect.bottomAnchor.Set(0f,-127);
        Viewer.transform.localPosition = new Vector3(0f, -13.5f, 0f);
    }
}
