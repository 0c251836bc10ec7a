/*
 * Wraps one item as two JSON nodes plus a few locally set strings and flags. data supplies
 * descriptive fields such as name, icons, stars, quality and drop points. backData supplies
 * per-instance fields such as id, count, owning hero and strength or forward progress. Getters
 * over data never check it for null, so setData must run before them; most getters over backData
 * return a default (0, -1 or "-1") when it was never set. The local setters for bonus text,
 * selection and index only store values for later reads.
 */
using UnityEngine;
using SimpleJSON;

public class Goods
{
    private JSONNode data = null;
    /// <summary>
    /// Stays null until setBackData runs; many getters below use that as the signal to return
    /// defaults or the local level fields.
    /// </summary>
    private JSONNode backData = null;
    private string des = null;
    private string bouns = null;
    private string nextBouns = null;
    private bool select = false;

    private string bouns2 = string.Empty;
    /// <summary>
    /// Returned by getStrengthlevel only when backData is null; once backData is set, this field
    /// and forwardlevel are ignored.
    /// </summary>
    private int strengthlevel = 0;
    private int forwardlevel = 0;
    private string index = string.Empty;


    public static string NoneStr   =  string.Empty;

    public void setData(JSONNode _data)
    {
        data = _data;
    }

    public void setBackData(JSONNode _backData)
    {
        backData = _backData;
    }

    public void setDes(string str)
    {
        des = str;
    }

    public string getDes()
    {
        return des;
    }
    
    /// <summary>
    /// Reads backData without a null check, so setBackData must run first; getBackId is the checked
    /// variant and returns "-1".
    /// </summary>
    public int getId()
    {
        return backData["id"].AsInt ;
    }

    public int getItemId()
    {
        return data["id"].AsInt ;
    }

    public string getIntro()
    {
        return data["intro"];
    }

    public int getSuit_id()
    {
        return data["suit_id"].AsInt;
    }

    public int getCombineneeds()
    {
        return data["combineneeds"].AsInt;
    }

    public int getSellcoppper()
    {
        return data["sellcopper"].AsInt;
    }

    public int getWash_id()
    {
        return data["wash_id"].AsInt;
    }

    public int getHeroId()
    {
        if (null != backData)
        {
            return backData["hero_id"].AsInt;
        }
        return -1;
    }

    /// <summary>
    /// Picks one entry from a '#'-separated list, using the root's VersionControl value as the
    /// index; a single entry is returned without indexing. Example: "101#202" with VersionControl 1
    /// yields "202", while "101" alone yields "101". An empty value yields an empty string.
    /// </summary>
    public string getDropIds()
    {
        if (data["drop_point_ids"].Value!=string.Empty)
        {
            string[] temp = data["drop_point_ids"].Value.Split(new char[]{'#'});
            if(temp.Length==1)
            {
                return temp[0];
            }
            return temp[SceneConfig.instance()._root.VersionControl];
        }
        return string.Empty ;
    }
    public int getType()
    {
        return data["type"].AsInt;
    }

    public int getCategory()
    {
        return data["category"].AsInt;
    }

    public string getStrength_fee_id()
    {
        return data["strength_fee_id"];
    }
    public string getTrun()
    {
        return data["turn"].Value;
    }

    public int getStrengthexps()
    {
        if (null != backData)
        {
            return backData["strengthexps"].AsInt;
        }
        return 0;
    }
    public int getStrengthexp()
    {
        if (null != backData)
        {
            return backData["strengthexp"].AsInt;
        }
        return 0;
    }

    /// <summary>
    /// Like getId, this needs backData to be set.
    /// </summary>
    public int getStrengthcoppers()
    {
        return backData["strengthcoppers"].AsInt;
    }

    public int getConsume_id()
    {
        return data["consume_id"].AsInt;
    }

    public int getStars()
    {
        return data["stars"].AsInt;
    }

    public int getQuality()
    {
        return data["quality"].AsInt;
    }

    public string getName()
    {
        return data["name"];
    }

    public string getSmallIcon()
    {
        return data["icon1"];
    }

    public string getBigIcon()
    {
        return data["icon2"];
    }

    public string getAbilitydata()
    {
        // SimpleJSON makes a missing key compare equal to null, so an absent field yields an empty
        // string rather than a lazy node.
        if (data["abilitydata"] == null)
        {
            return string.Empty;
        }
        else
        {
            return data["abilitydata"];
        }
    }

    public string getLevelupId()
    {
        return data["levelup_id"];
    }

    public int getSellexp()
    {
        return data["sellexp"].AsInt;
    }

    public int getStrengthlevel()
    {
        if (null != backData)
        {
            return backData["strengthlevel"].AsInt;
        }

        // Reached only without backData, returning the value from setStrengthLevel, or 0 if it was
        // never set.
        return strengthlevel;
    }

    public int getForwardlevel()
    {
        if (null != backData)
        {
            return backData["forwardlevel"].AsInt;
        }

        return forwardlevel;
    }

    public string getBackId()
    {
        if (null != backData)
        {
            return backData ["id"];
        }
        return "-1";
    }

    public int getCount()
    {
        if (null != backData)
        {
            return backData ["count"].AsInt;
        }
        return 0;
    }

    public string getWashdata()
    {
        // Empty is returned in three cases: no backData, the key missing, or the value empty.
        // getRefinedata follows the same rule.
        if (backData != null && backData["washdata"] != null && backData["washdata"] != string.Empty)
        {
            return backData["washdata"];
        }
        return string.Empty;
    }

    public string getRefinedata()
    {
        if (backData != null && backData["refinedata"] != null && backData["refinedata"] != string.Empty)
        {
            return backData["refinedata"];
        }
        return string.Empty;
    }

    public int getWashCount()
    {
        if (backData != null)
        {
            return backData["washcount"].AsInt;
        }
        return 0;
    }

    public void setBouns(string _str)
    {
        bouns = _str;
    }

    public string getBouns()
    {
        return bouns;
    }

    public void setBouns2(string _str)
    {
        bouns2 = _str;
    }

    public string getBouns2()
    {
        return bouns2;
    }

    public void setNextBouns(string _str)
    {
        nextBouns = _str;
    }

    public string getNextBouns()
    {
        return nextBouns;
    }

    public string getCombineHeorId()
    {
        return data["combine_id"];
    }

    public void setStrengthLevel(int _newLevel) {
        strengthlevel = _newLevel;
    }

    public void setForwardLevel(int _newLevel) {
        forwardlevel = _newLevel;
    }

    public void setSelected(bool isSelect)
    {
        select = isSelect;
    }

    public bool isSelected()
    {
        return select;
    }

    /// <summary>
    /// Null is ignored, so index keeps its last value and getIndex never returns null.
    /// </summary>
    public void setIndex(string index)
    {
        if (index != null) {
            this.index = index;
        }
    }

    public string getIndex()
    {
        return index;
    }

    public int getForwardExp()
    {
        // A missing or empty field yields 0.
        if (backData != null && backData["forwardexp"] != string.Empty) {
            return backData["forwardexp"].AsInt;
        }
        return 0;
    }

    public int getColor()
    {
        return data["color"].AsInt;
    }

    public string getRewardData()
    {
        return data["rewarddata"].Value;
    }
}
