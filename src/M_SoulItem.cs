/*
 * Drives one soul row in the bag or in the soul list. setInfo fills the row from a Goods,
 * including an equipped-on label and the ability bonus worked out as in M_SoulInfo. The row button
 * either equips the soul into the squad slot chosen in M_Squad via request 18-10, or opens
 * UpgradeFightSoul, depending on its label; setSoulListItem sets the equip label. Each row listens
 * for the 18-10 reply from init until Destroy, and only a row that sent the request reacts, by
 * closing the list and returning to the squad.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_SoulItem : ModelBase
{
    public V_SoulItem Viewer;
    public C_SoulItem Controler;
    private Goods goodsInfo;
    private int mark;   //1: 在SoulList界面绑定战灵
    public M_SoulItem()
    {
    }

    public void init()
    {
        Viewer.Upgrade.onClick.Add(new EventDelegate(this, "on_Upgrade_click", new EventData(this, null)));    
		Viewer.IconClick.onClick.Add(new EventDelegate(this, "on_Icon_click", new EventData(this, null)));
        // Every row registers for the 18-10 reply, so every row in a list hears it; mark lets only
        // the sender act, and Destroy must unregister it.
        EventCenter.instance().asyn_add(this, "Php_18_10");
    }
	
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_18_10");
    }	

    //在换战灵界面更换战灵
    public void requestEquip()
    {
        int[] tmpArray = new int[3];
        // As the request below uses them: element 0 is the hero id, 1 the item id of the soul
        // being replaced, 2 the slot position.
        tmpArray = GameObject.Find("C_Squad").GetComponent<M_Squad>().saveSoulIdAndHeroId();
        //得到队伍中已经绑定的所有战灵信息
        JSONArray tmpSoulsInfo = GameObject.Find("C_Squad").GetComponent<M_Squad>().passSoulsInfo();
        //得到要更换的战灵的类别信息
        int tmpCategory = this.goodsInfo.getCategory();
        // No two slots may hold souls of the same category, and the slot being replaced is
        // skipped: equipping a category-5 soul into slot 1 is refused if slot 0 or 2 holds
        // category 5, but allowed if only slot 1 does.
        for (int i = 0; i < tmpSoulsInfo.Count; i++)
        {
            JSONNode tmpNode = tmpSoulsInfo[i];
            if (tmpNode != null)
            {
                // Element 0 of each entry is the bound soul's item id, looked up in the bag data.
                JSONNode tmpObject = _root.BagDataInc.getItemInfoById(tmpNode[0].Value);
                //为空时表示没有绑定战灵
                if (tmpObject != null)
                {
                    int tmpCategory2 = tmpObject["category"].AsInt;
                    if ((tmpCategory2 == tmpCategory) && (i != tmpArray[2]))
                    {
                        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10162));
                        return;
                    }
                }
            }
        }
        //发送18-10请求穿上战灵
        JSONNode _tempSend = new JSONClass();
        _tempSend["code"] = "18-10";
        _tempSend["data"] = new JSONClass();
        _tempSend["data"]["user_hero_id"].AsInt = tmpArray[0];
        _tempSend["data"]["new_user_item_id"].AsInt = goodsInfo.getId();
        _tempSend["data"]["old_user_item_id"].AsInt = tmpArray[1];
        _tempSend["data"]["position"].AsInt = tmpArray[2];

        // The reply arrives later through Php_18_10 rather than here.
        _root.NetProxyInc.send_to_socket_php(_tempSend, true);
    }

    public void Php_18_10(EventData e)
    {
        // mark becomes 1 only in on_Upgrade_click right before requestEquip, so rows that sent
        // nothing, or opened upgrade instead, ignore the reply.
        if (mark == 1)
        {
            _root.MVCManagerInc.del_control("C_SoulList");            	
            if(_root.MVCManagerInc.get_model("C_Squad")!=null)
            {
                // Squad is rebuilt only when its model is still registered.
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);//返回Squad
            }
            // Puts back the panel depths that M_SoulList.setTopAndBottomShow raised to 25, 25 and
            // 26.
            GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth = 10;
            GameObject.Find("V_SystemNotice").GetComponent<UIPanel>().depth = 13;
            GameObject.Find("V_SystemNotice/Panel").GetComponent<UIPanel>().depth = 14;
        }
        else
        {
            return;
        }
    }

    public void setInfo(Goods goods)
    {
        goodsInfo = goods;
        Viewer.Level.text = goods.getStrengthlevel().ToString();
        Viewer.SoulName.text = goods.getName();
        Viewer.Star.text = goods.getStars().ToString();
        //已装备
        if (0 < goods.getHeroId())
        {
            // The label text comes from getDes, and it is only switched on here, never off.
            Viewer.EquippedOn.text = goods.getDes();
            Viewer.EquippedOn.transform.gameObject.active = true;
        }
        Viewer.Quality.text = goods.getQuality().ToString();
        Viewer.SoulPic.spriteName = goods.getSmallIcon();
        setColor(goods.getColor());
        string ability = goods.getAbilitydata();
        string strength = goods.getStrengthlevel().ToString();
        
        if (ability == String.Empty)
        {
            Viewer.Des.text = _root.getLanguageByCode(10161) + "+" + goods.getSellexp().ToString();
            return;//  none
        }

        string[] abilityArray= ability.Split(new char[]{'|'});
        SimpleJSON.JSONNode content;
        string name = string.Empty;
        string num = abilityArray[0];
        int affixId;
        int.TryParse(num, out affixId);
        string sql = "SELECT * FROM sg_affix WHERE A =" + affixId;
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (q.Step())
        {
            content = q.GetOneData();
            name = (string)content["B"];
        }
        q.Release();
        // Same rule as M_SoulInfo.setInfoA: base plus strength level times the per-level gain.
        int _tempDes = int.Parse(abilityArray[1]) + int.Parse(strength) * int.Parse(abilityArray[2]);
        Viewer.Des.text = name +  "+" + _tempDes;
    }

    public void on_Upgrade_click(EventData e)
    {
        // The action is chosen by comparing the button label with localised texts, so a label
        // matching neither code does nothing.
        if (Viewer.BtnType.text == _root.getLanguageByCode(10136))
        {
            mark = 1;
            requestEquip();
        }
        else if (Viewer.BtnType.text == _root.getLanguageByCode(10163))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);
            // Mode 0 and position -1 match the bag path used by M_SoulInfo.on_UpgradeBtn_click.
            GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setSoulInfo(goodsInfo, 0, -1);
        }
    }

    public void on_Icon_click(EventData e)
    {
        C_SoulInfo con = new C_SoulInfo();
        _root.MVCManagerInc.add_control("C_SoulInfo", con);
        GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().getGoodsInfo(goodsInfo);
        GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoA();
    }

    public void setColor(int _color)
    {
        Viewer.SoulBg.spriteName = HeroUtil.getSquadIconBgSpriteName(_color);
        Viewer.SoulName.color = HeroUtil.getTextColorBgStar2(_color);
    }

    public void setSoulListItem()
    {
        // Disabling the icon collider stops on_Icon_click firing in the list, and the label sends
        // on_Upgrade_click down the equip branch.
        Viewer.IconClick.GetComponent<BoxCollider>().enabled = false;
        Viewer.BtnType.text = _root.getLanguageByCode(10136);
    }
}
