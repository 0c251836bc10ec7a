/*
 * Keeps the player's bag as a list of Goods built from server item batches, with static item and
 * dress rows read from a local SQLite database. Each server batch goes through analyseArrayDatas,
 * which applies its update, delete and insert entries, raises red-dot flags on the root and then
 * refreshes hero equipment and the combine table. Insert entries become Goods by loading a static
 * row by id, from the database first and then from itemInfoList. The many getters filter the same
 * goodsList by type, category, hero id and levels, and checkBagFull compares some of those counts
 * with the bag sizes in the root's user info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using SimpleJSON;

/// <summary>
/// 背包数据，
/// </summary>
public class BagData
{
    /// <summary>
    /// Root object giving access to the database connection, user info, red-dot flags, hero service
    /// and MVC manager; it must be set before any lookup or batch runs, since instance() does not
    /// assign it.
    /// </summary>
    public MainCore _root;
    public static BagData ins;
    /// <summary>
    /// Live bag contents; it is created only by init, so every query and batch before init has no
    /// list to work on.
    /// </summary>
    List<Goods> goodsList;//背包会根据使用情况减了与不够
    /// <summary>
    /// Fallback table of item rows searched by id when the database has no matching row.
    /// </summary>
    JSONArray itemInfoList;//作服务器数据后备

    /// <summary>
    /// Creates the shared BagData lazily on first call and returns the same object afterwards.
    /// </summary>
    public static BagData instance()
    {
        if (ins == null)
        {
            ins = new BagData();
        }
        return ins;
    }

    /// <summary>
    /// Wraps a value in single quotes and doubles any quote inside it, so "a'b" becomes 'a''b' and
    /// null becomes ''.
    /// </summary>
    private static string quoteSqlValue(string value)
    {
        return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
    }

    /// <summary>
    /// A null argument is replaced with an empty array, so the fallback searches in the id lookups
    /// find nothing instead of reading null.
    /// </summary>
    public void setItemInfoList(JSONArray _iteminfos)
    {
        if (_iteminfos != null)
        {
            itemInfoList = _iteminfos;
        }
        else
        {
            itemInfoList = new JSONArray();
        }
    }

    /// <summary>
    /// Reads the row from sg_item first; only when the query yields no row is itemInfoList scanned
    /// for the first entry whose "id" text equals _id. Returns null when neither source has it.
    /// </summary>
    public JSONNode getItemInfoById(string _id)
    {
        JSONNode item = null;
        if (item == null)
        {
            string sqlString = "SELECT * FROM sg_item WHERE id = " + quoteSqlValue(_id);
            SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sqlString);
            if (q.Step())
            {
                item =  q.GetOneData();
            }
            // The query is released whether or not a row was found.
            q.Release();
            q = null;
        }

        if (item == null)
        {
            for (int i = itemInfoList.Count, j = 0; j < i; j++)
            {
                string id = itemInfoList[j]["id"].Value;
                if (id == _id)
                {
                    item = itemInfoList[j];
                    break;
                }
            }
        }
        return item;
    }
    /// <summary>
    /// Same two-step lookup as getItemInfoById, but against sg_dress rows whose show column is '1';
    /// the fallback still scans the shared itemInfoList.
    /// </summary>
    public JSONNode getFashionInfoById(string _id)
    {
        JSONNode item = null;
        if (item == null)
        {
            string sqlString = "SELECT * FROM sg_dress WHERE show = '1' AND id = " + quoteSqlValue(_id);
            SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sqlString);
            if (q.Step())
            {
                item = q.GetOneData();
            }
            q.Release();
            q = null;
        }

        if (item == null)
        {
            for (int i = itemInfoList.Count, j = 0; j < i; j++)
            {
                string id = itemInfoList[j]["id"].Value;
                if (id == _id)
                {
                    item = itemInfoList[j];
                    break;
                }
            }
        }
        return item;
    }
    /// <summary>
    /// Returns every sg_dress row with show = '1' in one node; there is no fallback to itemInfoList
    /// here.
    /// </summary>
    public JSONNode getAllFashionJson()
    {
        JSONNode item = null;
        if (item == null)
        {
            string sqlString = "SELECT * FROM sg_dress WHERE show = '1'";
            SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sqlString);
            item = q.GetAllData();
            q.Release();
            q = null;
        }
        return item;
    }
    /// <summary>
    /// Converts each visible dress row into a FashionData in query order.
    /// </summary>
    public List<FashionData> getAllFashionData()
    {
        JSONNode json = getAllFashionJson();
        List<FashionData> data = new List<FashionData>();
        for (int i = 0; i < json.Count; i++)
        {
            data.Add(FashionDao.getFashionByJSON(json[i]));
        }
        return data;
    }
    /// <summary>
    /// Replaces the bag with a new empty list and applies the batch with isInit true, so the
    /// initial load raises no red dots.
    /// </summary>
    public void init(JSONArray items)
    {
        goodsList = new List<Goods>();
        analyseArrayDatas(items, true);
    }

    //by id  是静态数据
    public Goods LoadSampleById(string _id)
    {
        Goods good=null;
        JSONNode item = getItemInfoById(_id);
        if (item != null)
        {
            good = new Goods();
            good.setData(item);
        }
        return good;
    }
    /// <summary>
    /// Entries are applied in array order and any action other than update, delete or insert is
    /// skipped. The hero and combine refresh at the end runs once per batch, even for an empty one.
    /// </summary>
    public void analyseArrayDatas(JSONArray items, bool isInit = false)
    {
        int isize = items.Count;
        for (int i = 0; i < isize; i++)
        {
            string action = (string)items[i]["action"];
            if (action == "update")
            {
                updateGoods(items[i]);
            }
            else if (action == "delete")
            {
                deleteGoods(items[i]);
            }
            else if (action == "insert")
            {
                Goods temp;
                // When the item_id field renders as empty, the entry is looked up by its pet_id
                // instead.
                if (items[i]["item_id"].ToString() == string.Empty)
                {
                    temp = LoadSampleById((string)items[i]["pet_id"]);
                }
                else
                {
                    temp = LoadSampleById((string)items[i]["item_id"]);
                }
                // An insert whose id has no static row is dropped silently and raises no red dot.
                if (temp != null)
                {
                    addGoods(temp, items[i]);

                    //红点，为了增强装备的时候不弹出红点，这里做一次判断
                    if (!isInit)//不是init的时候开启红点
                    {
                        // Red-dot target by type: 1 or 14 flags equip; 5 flags equip or pet once
                        // the count reaches the combine need; the listed prop types flag props.
                        // Because 14 is caught by the first test, the fashion branch is reached
                        // only if that test changes.
                        int type = items[i]["type"].AsInt;
                        if (type == 1 || type == 14)
                        {
                            _root.RedModeulesInfo["equip"].AsInt = 1;
                        }
                        else if (type == 5)
                        {
                            // For example, a piece with count 10 and combine need 10 raises the
                            // flag; category 0 pieces go to equip, the rest to pet, matching
                            // getEquipPiece and getPetPiece.
                            if (temp.getCount() >= temp.getCombineneeds())
                            {
                                if (temp.getCategory() == 0)
                                {
                                    _root.RedModeulesInfo["equip"].AsInt = 1;
                                }
                                else
                                {
                                    _root.RedModeulesInfo["pet"].AsInt = 1;
                                }
                            }
                        }
                        else if (type == 3 || type == 4 || type == 8 || type == 9 || type == 10 || type == 11 || type == 15)
                        {
                            _root.RedModeulesInfo["props"].AsInt = 1;
                        }
                        else if (type == 14)//服饰
                        {
                            _root.RedModeulesInfo["fashion"].AsInt = 1; ;
                        }
                    }
                }
            }
        }
        _root.heroService.refreshHeroEquipInfo();
        _root.combineInfo.refreshData();//刷新装备合成表数据
    }

   
    /// <summary>
    /// 检查背包是否满 
    /// </summary>
    /// <returns>BagType 分别为</returns>
    public int checkBagFull()
    {
        return checkBagFull(false);
    }
    /// <summary>
    /// Checks the categories in a fixed order and returns the first one whose count is strictly
    /// greater than its size, so a count equal to the size is not full. Returns -1 when none
    /// exceeds. With _bool true, the tips panel is also shown for that category.
    /// </summary>
    public int checkBagFull(bool _bool)
    {
        int _retType = -1;//10(hero),1(equip),3(prop),11(treasure),12(fightsoul)
        // Sizes come from the "bagsize" node of the root user info; a missing key reads as 0, so
        // any item of that kind makes the category count as full.
        JSONNode bagJson = _root.UserInfo["bagsize"];
        int _heroBagSize = bagJson["heroes"].AsInt;
        int _equipBagSize = bagJson["equips"].AsInt;
        int _propBagSize = bagJson["props"].AsInt;
        int _treasureBagSize = bagJson["treasures"].AsInt;
        int _fightsoulBagSize = bagJson["fightsouls"].AsInt;
        int _petBagSize = bagJson["pets"].AsInt;
        int _fashionBagSize = bagJson["dresses"].AsInt;
        int _equip_pieceBagSize = bagJson["equipsps"].AsInt;

        if (_root.heroService.getAllHeros().Count > _heroBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.HERO);
            return BagType.HERO;
        }
        // Only equipment not worn by a hero counts, so with size 100 and 101 unused equips the
        // result is EQUIP.
        if (getUnusedGoodsByType(1).Count > _equipBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.EQUIP);
            return BagType.EQUIP;
        }
        if (getProp().Count > _propBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.PROP);
            return BagType.PROP;
        }
        if (getUnusedGoodsByType(11).Count > _treasureBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.TREASURE);
            return BagType.TREASURE;
        }
        if (getWarSoul().Count > _fightsoulBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.GEM);
            return BagType.GEM;
        }
        // Pets are counted from the root pet list, not from goodsList.
        if (getUnUsedPet().Count > _petBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.ARTIFACT);
            return BagType.ARTIFACT;
        }
        if (getUnusedGoodsByType(14).Count > _fashionBagSize)//服饰
        {
            if (_bool)
                showBagFullTips(BagType.FASHION);
            return BagType.FASHION;
        }
        //装备碎片
        if (getEquipPiece().Count > _equip_pieceBagSize)
        {
            if (_bool)
                showBagFullTips(BagType.EQUIP_PICES);
            return BagType.EQUIP_PICES;
        }

        return _retType;
    }
    /// <summary>
    /// Creates the tips controller, registers it with the MVC manager under its name, and only then
    /// passes the category type to its Modeler.
    /// </summary>
    public void showBagFullTips(int comingType)
    {
        C_BagFullTips c = new C_BagFullTips();
        _root.MVCManagerInc.add_control("C_BagFullTips", c);
        c.Modeler.setInfo(comingType);
    }

    /// <summary>
    /// Unknown ids are ignored. After the server fields and bonus are refreshed, the description
    /// becomes the language text plus the hero name when hero_id is positive and matches a line-up
    /// hero. It becomes Goods.NoneStr when hero_id is zero or less, and is left as it was when no
    /// line-up hero matches.
    /// </summary>
    private void updateGoods(JSONNode item)
    {
        Goods temp = getGoodsById(item["id"].AsInt);
        if (temp != null)
        {
            temp.setBackData(item);
            HeroUtil.calculate_equip_bouns(temp);
            int _id = item["hero_id"].AsInt;
			if (_id > 0)
			{
				List<Hero> _lineUp = _root.heroService.getAllLineUpHeros();
				foreach (Hero hero in _lineUp)
				{
					if (hero.getId() == _id.ToString())
						temp.setDes(_root.getLanguageByCode(10034)+hero.getName());
				}
			}else
			{
				temp.setDes(Goods.NoneStr);
			}
        }
    }

    /// <summary>
    /// Removes the goods returned by getGoodsById; entries with unknown ids change nothing.
    /// </summary>
    private void deleteGoods(JSONNode item)
    {
        Goods temp = getGoodsById(item["id"].AsInt);
        if (temp != null)
        {
            goodsList.Remove(temp);
        }
    }

    /// <summary>
    /// Unlike updateGoods, a goods with no hero keeps whatever description it already had rather
    /// than getting NoneStr. The goods is appended after its data is set.
    /// </summary>
    private void addGoods(Goods good, JSONNode item)
    {
        good.setBackData(item);
        HeroUtil.calculate_equip_bouns(good);
        int _id = item["hero_id"].AsInt;
        if (0 < _id)
        { 
            List<Hero> _lineUp = _root.heroService.getAllLineUpHeros();
            foreach (Hero hero in _lineUp)
            {
                if (hero.getId() == _id.ToString())
                    good.setDes(_root.getLanguageByCode(10034)+hero.getName());
            }
        }
        goodsList.Add(good);
    }

    //get Goods by id
    public Goods getGoodsById(int id)
    {
        // The scan does not stop at a match, so if two entries share an id the later one is
        // returned; null when none matches.
        int count = goodsList.Count;
        Goods good = null;
        for (int i = 0; i < count; i++)
        {
            if (id == goodsList[i].getId())
            {
                good = goodsList[i];
            }
        }
        return good;
    }


    //根据itemid得到good，数量可能有多个  
    public List<Goods> getGoodsByItemId(int item_id)
    {
        return getGoodsByItemId(item_id, false);
    }
    //根据itemid得到good，数量可能有多个 ,_euqiped可以直接排除不能用的了
    public List<Goods> getGoodsByItemId(int item_id, bool _euqiped)
    {
        // With _euqiped true, only goods not on a hero and with strength and forward levels both 0
        // are returned; otherwise every goods with that item id is.
        int count = goodsList.Count;
        List<Goods> goodsOfItemId = new List<Goods>();
        for (int i = 0; i < count; i++)
        {
            if (item_id == goodsList[i].getItemId())
            {
                if (_euqiped)
                {
                    if (goodsList[i].getHeroId() == 0 && goodsList[i].getStrengthlevel() == 0 && goodsList[i].getForwardlevel() == 0)
                        goodsOfItemId.Add(goodsList[i]);
                }
                else
                    goodsOfItemId.Add(goodsList[i]);
            }
        }
        return goodsOfItemId;
    }
    //get good by category ,not count hero_id(used)
    public List<Goods> getEquipsByCategory(int category)
    {
        // Includes type-1 goods whether or not a hero wears them.
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (goods.getType() == 1 && category == goods.getCategory())
            {
                temp.Add(goods);
            }
        }
        return temp;

    }
    public List<Goods> getUnEquipsByCategory(int category)
    {
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (goods.getType() == 1 && category == goods.getCategory() && goods.getHeroId() == 0)
            {
                temp.Add(goods);
            }
        }
        return temp;

    }
    /// <summary>
    /// Returns unused type-11 goods of the category. With isExp false, goods whose levelup id is
    /// the text "0" are left out.
    /// </summary>
    public List<Goods> getUnuserTreasureByCategory(int category, bool isExp = true)
    {
        List<Goods> temp = new List<Goods>();
        List<Goods> goodsByType = getGoodsByType(11);
        int count = goodsByType.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsByType[i];
            if (goods.getHeroId() == 0 && goods.getCategory() == category)
            {
                if (!isExp)
                {
                    if (goods.getLevelupId() != "0")
                    {
                        temp.Add(goods);
                    }
                }
                else
                {
                    temp.Add(goods);
                }
            }
        }
        return temp;

    }
    public List<Goods> getGoodsByCategoryAndType(int category, int type)
    {
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (category == goods.getCategory() && type == goods.getType())
            {
                temp.Add(goods);
            }
        }
        return temp;

    }
    public JSONNode getEquipInfo(Goods good)
    {

        // Returns null for null goods; otherwise numeric fields are stored as strings, and
        // currentProperty holds the goods' bonus.
        JSONNode equipinfo = null;

        if (good != null)
        {
            equipinfo = new JSONClass();
            equipinfo["id"] = good.getBackId();
            equipinfo["quality"] = good.getQuality() + "";
            equipinfo["equipname"] = good.getName();
            equipinfo["intro"] = good.getIntro();
            equipinfo["stars"] = good.getStars() + "";
            equipinfo["currentProperty"] = good.getBouns();
            equipinfo["category"] = good.getCategory().ToString();
            equipinfo["type"] = good.getType().ToString();
        }
        return equipinfo;

    }
    public List<Goods> getGoodsByType(int _type)
    {
        List<Goods> goodsOfType = new List<Goods>();
        int count = goodsList.Count;

        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (_type == goods.getType())
            {
                goodsOfType.Add(goods);
            }
        }
        return goodsOfType;

    }
    public List<Goods> getUnusedGoodsByType(int _type)
    {
        List<Goods> goodsOfType = new List<Goods>();
        int count = goodsList.Count;

        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (_type == goods.getType() && goods.getHeroId() == 0)
            {
                goodsOfType.Add(goods);
            }
        }
        return goodsOfType;

    }
    //得到经验宝物
    public List<Goods> getTreasure(int category, bool isExpType = true)//藏宝阁
    {
        // A positive category returns type-11 goods of that category, worn ones included, skipping
        // levelup id "0" when isExpType is false. A category of 0 or less returns every type-11
        // goods.
        if (0 < category)
        {
            List<Goods> goodsOfType = new List<Goods>();
            int count = goodsList.Count;

            for (int i = 0; i < count; i++)
            {
                Goods goods = goodsList[i];
                if (goods.getType() == 11 && category == goods.getCategory())
                {
                    if (!isExpType)
                    {
                        if (goods.getLevelupId() == "0")
                        {
                            continue;
                        }
                    }
                    goodsOfType.Add(goods);
                }
            }
            return goodsOfType;
        }
        else
        {
            return getGoodsByType(11);
        }

    }

    public List<Goods> getNotExpUnTreasureByCategory(int category = -1)
    {
        List<Goods> goodsOfType = new List<Goods>();
        int count = goodsList.Count;

        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            // The levelup id is parsed as an integer, so every type-11 goods tested must hold
            // numeric text. The default category -1 matches only goods whose category is -1.
            if (goods.getType() == 11 && int.Parse(goods.getLevelupId()) > 0 && category == goods.getCategory() && goods.getHeroId() == 0)
            {
                goodsOfType.Add(goods);
            }
        }
        return goodsOfType;
    }
    public List<Goods> getTreasurePiece()
    {
        return getGoodsByType(12);
    }
    public List<Goods> getEquip()
    {

        return getGoodsByType(1);
    }
    public List<Goods> getEquipPiece()
    {
        List<Goods> temp = new List<Goods>();
        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (5 == goods.getType() && goods.getCategory() == 0)
            {
                temp.Add(goods);
            }
        }
        return temp;

    }
    /// <summary>
    /// Type 1 is limited to goods not on a hero; every other type returns all goods of that type.
    /// </summary>
    public List<Goods> getSellGoods(int _type)
    {
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (_type == goods.getType())
            {
                if (_type == 1)
                {
                    if (goods.getHeroId() == 0)
                    {
                        temp.Add(goods);
                    }
                }
                else
                {
                    temp.Add(goods);
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// Unlike getProp, types 0 and 15 are not sellable here, and props whose sell copper is 0 are
    /// excluded.
    /// </summary>
    public List<Goods> getSellProps()
    {
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (goods.getType() == 3 || goods.getType() == 4 || goods.getType() == 8 || goods.getType() == 9 || goods.getType() == 10)
            {
                if (goods.getSellcoppper() != 0)
                {
                    temp.Add(goods);
                }
            }
        }
        return temp;
    }

    public List<Goods> getSellTreasures()
    {
        List<Goods> temp = new List<Goods>();

        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (goods.getHeroId() == 0 && goods.getType() == 11)
            {
                // These four item ids are always sellable when unused; any other unused type-11
                // goods needs fewer than 4 stars.
                if (goods.getItemId() == 501001 || goods.getItemId() == 502001 || goods.getItemId() == 501002 || goods.getItemId() == 502002)
                {
                    temp.Add(goods);
                }
                else
                {
                    if (goods.getStars() < 4)
                    {
                        temp.Add(goods);
                    }
                }

            }
        }
        return temp;
    }

    /// <summary>
    /// Looks up the goods' sg_treasure row by its numeric item id and returns the row only when its
    /// refine column is 1; otherwise null.
    /// </summary>
    public JSONNode HasRefine(Goods good)
    {
        JSONNode temp = null;


        string sqlString = "SELECT * FROM sg_treasure WHERE id = " + good.getItemId();
        SQLiteQuery q = new SQLiteQuery(_root.ConnDBInc.DB, sqlString);
        if (q.Step())
        {
            int _refine = q.GetInteger("refine");
            if (_refine == 1)
            {
                temp = q.GetOneData();
            }
          
        }
        q.Release();
        q = null;
        return temp;
    }

    /// <summary>
    /// strengthid must parse as an integer and name a goods in the bag, whose category sets the
    /// filter. Candidates are unused type-11 goods of that category other than the target itself.
    /// In auto mode the four listed ids or fewer than 5 stars qualify; otherwise fewer than 7
    /// stars. Returns null rather than an empty list when none qualify.
    /// </summary>
    public List<Goods> getStrengthAddedTreasure(string strengthid, bool auto)
    {

        List<Goods> temp = new List<Goods>();
        Goods good = getGoodsById(int.Parse(strengthid));
        int category = good.getCategory();

        foreach (Goods goods in goodsList)
        {
            if (category == goods.getCategory() && goods.getType() == 11 && goods.getBackId() != strengthid && goods.getHeroId() == 0)
            {
                if (auto)
                {
                    if (goods.getItemId() == 501001 || goods.getItemId() == 502001 || goods.getItemId() == 501002 || goods.getItemId() == 502002)
                    {
                        temp.Add(goods);
                    }
                    else
                        if (goods.getStars() < 5)
                            temp.Add(goods);
                }
                else
                {
                    if (goods.getStars() < 7)
                        temp.Add(goods);
                }
            }
        }
        if (temp.Count == 0)
        {
            return null;
        }
        return temp;
    }
    /// <summary>
    /// 得到背包里面的所有宠物（包括未使用的）
    /// </summary>
    /// <returns></returns>
    public List<Goods> getPet()
    {
        // Counts type-3 goods of category 1, worn or not.
        List<Goods> temp = new List<Goods>();
        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            if (3 == goods.getType() && goods.getCategory() == 1)
            {
                temp.Add(goods);
            }
        }
        return temp;
    }
    /// <summary>
    /// 得到背包中未使用的宠物
    /// </summary>
    /// <returns></returns>
    public List<JSONNode> getUnUsedPet()
    {
        // A negative position marks a pet in the root pet list as unused.
        List<JSONNode> t = new List<JSONNode>();

        foreach (JSONNode good in _root.PetListInfo)
        {
            if (good["position"].AsInt < 0)
            {
                t.Add(good);
            }
        }

        return t;

    }

    public List<Goods> getPetPiece()
    {
        List<Goods> temp = new List<Goods>();
        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            // Type-5 goods with any non-zero category, the complement of getEquipPiece.
            if (5 == goods.getType() && goods.getCategory() != 0)
            {
                temp.Add(goods);
            }
        }
        return temp;
    }
    public List<Goods> getFashion()
    {
        return getGoodsByType(14);
    }
    public List<Goods> getMuhon()
    {
        return getGoodsByType(7);
    }
    public List<Goods> getWarSoul()
    {
        return getGoodsByType(13);
    }
    public List<Goods> getProp()
    {
        List<Goods> temp = new List<Goods>();
        int count = goodsList.Count;
        for (int i = 0; i < count; i++)
        {
            Goods goods = goodsList[i];
            // Types 0, 3, 4, 8, 9, 10 and 15 count as props; this is the count checkBagFull
            // compares with the prop bag size.
            if (goods.getType() == 3 || goods.getType() == 0 || goods.getType() == 4 || goods.getType() == 8 || goods.getType() == 9 || goods.getType() == 10 || goods.getType() == 15)
            {
                temp.Add(goods);
            }
        }
        return temp;
    }
    //成长礼包
    public bool isGrowUpGift(int itemId)
    {
        bool flag = false;
        // The range is inclusive, so 12001 and 12013 are true and 12014 is false.
        if (12001 <= itemId && itemId <= 12013)
        {
            flag = true;
        }
        return flag;
    }
}
