/*
 * Applies one reward payload and then formats it for display. init pushes new heroes and items
 * into the hero service and the bag at once, and overwrites the user's currencies with the final
 * totals. The later getters turn the stored lists and resource node into uniform display nodes
 * built by getResource, and showPanel decides whether the reward needs a panel. Every getter reads
 * state that init stored, so init must run first.
 */
using System.Collections.Generic;
using SimpleJSON;

public class RewardData
{
    private MainCore _root;
    private JSONArray herolist = null;
    private JSONArray itemlist = null;
    private JSONArray petList = null;
    private JSONNode resource = null;
    
    public void init(MainCore root, JSONNode rewards)
    {
        _root = root;
        herolist = rewards["herolist"] as JSONArray;
        itemlist = rewards["itemlist"] as JSONArray;
        petList = rewards["petlist"] as JSONArray;

        // resource has three sub-nodes read in this class: final holds totals copied into
        // UserInfo, increment feeds showPanel and getRewardResourceInfo, and last feeds the
        // display lists.
        resource = rewards["resource"];
        if (null != herolist)
        {
            // Heroes and items take effect here, before anything is shown; petList is only kept
            // for display.
            _root.heroService.refreshHeroList(herolist);
        }
        if (null != itemlist)
        {
            _root.BagDataInc.analyseArrayDatas(itemlist,false) ;
        }
        setUserinfo();
    }
    public bool showPanel()
    {
        // Any hero, item or pet list gives true. Without lists, the result is true only when
        // resource exists, is non-empty and its increment has zero endurance and zero physical. A
        // reward of 5 physical alone gives false, and so does an absent resource.
        if(null == herolist && null == itemlist&& null==petList) {
            if (null != resource && resource != string.Empty) {
                JSONNode increment =resource["increment"];
                int endurance =increment["endurance"].AsInt;
                int physical = increment ["physical"].AsInt;
                if (endurance == 0 && physical == 0) {
                    return true;
                }
            }
            return false;
        }
        return true;
    }
    private void setUserinfo()
    {
        if (resource != null) {
            JSONNode final = resource["final"];
            JSONNode userInfo = _root.UserInfo;

            // Each present value replaces the user's field, because final holds totals and not
            // deltas: copper 1200 in final sets copper to 1200 whatever it was before. Absent keys
            // leave the old value.
            if (final["copper"] != null)
            {
                userInfo["copper"] = final["copper"];
            }
            if(final["gold"] != null)
            {
                userInfo["gold"] = final["gold"];
            }
            if(final["exp"] != null)
            {
                userInfo["exp"] = final["exp"];
            }
            if(final["herosoul"] != null)
            {
                userInfo["herosoul"] = final["herosoul"];
            }
            if(final["jadesoul"] != null)
            {
                userInfo["jadesoul"] = final["jadesoul"];
            }
            if(final["endurance"] != null)
            {
                userInfo["endurance"] = final["endurance"];
            }
            if(final["physical"] != null)
            {
                userInfo["physical"] = final["physical"];
            }
            if(final["reputation"] != null)
            {
                userInfo["reputation"] = final["reputation"];
            }
            if(final["fightgeste"] != null)
            {
                userInfo["fightgeste"] = final["fightgeste"];
            }        
            if(final["vip"] !=null)
            {
                userInfo["vip"] = final["vip"];
            }
            _root.UserInfo = userInfo;
            // Listeners receive the updated user info only after every field has been copied.
            EventCenter.instance().asyn_send(this, "RefreshUserInfo", userInfo);
        }
    }

    public JSONNode getRewardResourceInfo()
    {
        JSONNode resourceInfo = new JSONClass();

        if (resource != null) {
            // Without a resource node an empty object is returned, so callers can index the result
            // without a null check.
            resourceInfo = resource["increment"];
        }
        return resourceInfo;
    }

    /// <summary>
    /// Overload for currency entries, which have no definition node; info is left null.
    /// </summary>
    private JSONNode getResource(string type, int color, string icon, string iconbg, int stars, string name, string count)
    {
        return getResource(type, color, icon, iconbg, stars, name, count, null);
    }

    private JSONNode getResource(string type, int color, string icon, string iconbg, int stars, string name, string count, JSONNode mInfo)
    {
        JSONNode item = new JSONClass ();
        item ["type"] = type;
        item ["icon"] = icon;
        item ["iconbg"] = iconbg;
        item ["stars"].AsInt = stars;
        // The colour text from the root is prefixed to the name, and color is also stored as a
        // string.
        item ["name"] = _root.getTextColorByStars(color) + name;
        item ["count"] = count;
        item ["color"] = color.ToString();
        item["info"] = mInfo;
        return item;
    }

    public List<JSONNode> getRewardResource()
    {
        List<JSONNode> result = new List<JSONNode>();

        if (resource != null) {
            // Reads the last node, not increment. Each currency with a positive value adds one
            // entry with fixed colour 6, 5 stars and the props_6 background, in the order below.
            // Endurance and physical are never listed here.
            JSONNode increment = resource["last"];
            if (increment["copper"] != null && increment["copper"].AsInt > 0) {
                result.Add (getResource ("1", 6,"yinbi_xiao", "props_6", 5, _root.getLanguageByCode(10014), increment ["copper"]));
            }
            if (increment ["gold"] != null && increment ["gold"].AsInt > 0) {
                result.Add (getResource ("1", 6,"jinbi_xiao", "props_6", 5, _root.getLanguageByCode(10015), increment ["gold"]));
            }
            if (increment["herosoul"] != null && increment ["herosoul"].AsInt > 0) {
                result.Add (getResource ("1", 6,"jianghun", "props_6", 5, _root.getLanguageByCode(10017), increment ["herosoul"]));
            }
            if (increment["jadesoul"] != null && increment ["jadesoul"].AsInt > 0) {
                result.Add (getResource ("1", 6,"soul_jade", "props_6", 5, _root.getLanguageByCode(10018), increment ["jadesoul"]));
            }
            if (increment["prestige"] != null && increment ["prestige"].AsInt > 0) {
                result.Add (getResource ("1", 6,"shengwang", "props_6", 5, _root.getLanguageByCode(10041), increment ["prestige"]));
            }
            if (increment["reputation"] != null && increment ["reputation"].AsInt > 0) {
                result.Add (getResource ("1", 6,"weiming", "props_6", 5, _root.getLanguageByCode(11063), increment ["reputation"]));
            }
            if (increment["fightgeste"] != null && increment ["fightgeste"].AsInt > 0) {
                result.Add (getResource ("1", 6,"button_2_003", "props_6", 5, _root.getLanguageByCode(11062), increment ["fightgeste"]));
            }

            if (increment["vip"] != null && increment ["vip"].AsInt > 0) {
                result.Add (getResource ("1", 6,"vip", "props_6", 5, _root.getLanguageByCode(11095), increment ["vip"]));
            }
        }

        return result;
    }

    public List<JSONNode> getSpecialRewardResource()
    {
        List<JSONNode> result = new List<JSONNode>();

        if (resource != null) {
            JSONNode increment = resource["last"];
            // Physical gets its own entry carrying both the final total and the last gain, and
            // only when the gain is positive.
            if(increment["physical"] != null && increment["physical"].AsInt > 0){
                JSONNode spInfo = new JSONClass();
                spInfo["type"]= "1";
                spInfo["final"]= resource["final"]["physical"];
                spInfo["last"]= increment["physical"];

                result.Add(spInfo);
            }
        }

        return result;
    }

    public List<JSONNode> getRewardItems()
    {
        List<JSONNode> result = new List<JSONNode>();

        if (null != itemlist) {

            int len = itemlist.Count;
            JSONNode data = null;
            for (int i=0; i<len; i++) {
                // Unknown item ids are skipped, so the result can be shorter than itemlist. The
                // background comes from the item's stars, and the definition node is passed along
                // as info.
                data = _root.BagDataInc.getItemInfoById(itemlist[i]["item_id"].Value);
                if (null != data) {
                    int stars = data["stars"].AsInt;
                    string bg = HeroUtil.getEquipIconBgSprite(stars);
                    result.Add(getResource("3",data["color"].AsInt, (string)data["icon1"], bg, stars,(string)data ["name"], (string)itemlist [i] ["quantity"],data));
                }
            }
        }
        return result;
    }

    public List<JSONNode> getRewardHeros()
    {
        List<JSONNode> result = new List<JSONNode>();

        if (null != herolist) {
            string mSql;
            SQLiteQuery heroble = null;
            int len = herolist.Count;
            JSONNode data;
            for (int i=0; i<len; i++) {
                // hero_id goes through AsInt, so the query always holds a number; a missing id
                // becomes 0.
                mSql = "SELECT * FROM sg_hero WHERE id = " + herolist [i] ["hero_id"].AsInt;
                heroble = new SQLiteQuery (_root.ConnDBInc.DB, mSql);
                // Heroes with no matching row are skipped, and each query is released before the
                // next one is built.
                if (heroble.Step ()) {
                    data = heroble.GetOneData();
                    int stars = data["stars"].AsInt;
                    string bg = HeroUtil.getEquipIconBgSprite(stars);
                    result.Add(getResource("4",data["color"].AsInt, (string)data["headpic"], bg, stars,(string)data ["name"], (string)herolist [i] ["quantity"],data));
                }
                heroble.Release ();
            }
        }
        return result;
    }

    public List<JSONNode> getRewardPets()
    {
        List<JSONNode> result = new List<JSONNode>();

        if (null != petList) {
            string mSql;
            SQLiteQuery heroble = null;
            int len = petList.Count;
            JSONNode data;
            for (int i=0; i<len; i++) {
                mSql = "SELECT * FROM sg_pet WHERE id = " + petList [i] ["pet_id"].AsInt;
                heroble = new SQLiteQuery (_root.ConnDBInc.DB, mSql);
                if (heroble.Step ()) {
                    data = heroble.GetOneData();
                    int stars = data["stars"].AsInt;
                    string bg = HeroUtil.getEquipIconBgSprite(stars);
                    // Pets are always shown with a count of "1"; any quantity in the list is not
                    // read.
                    result.Add(getResource("5",data["color"].AsInt, (string)data["icon2"], bg, stars,(string)data ["name"], "1",data));
                }
                heroble.Release ();
            }
        }
        return result;
    }
}
