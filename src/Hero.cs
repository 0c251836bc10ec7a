/*
 * Hero wraps two JSON nodes: static per-type data and per-instance backend data. Getters read
 * fields from them, and most backData getters fall back to a default when backData is null.
 * Position 0 in backData marks the main character, which changes how names resolve. setEquipInfo
 * rebuilds the six equipInfos slots from the equipment and treasure lists in backData, looking
 * each entry up in the bag through _root. It flags slots that have a better or fitting unequipped
 * item and counts them in isHasSeniorEquip. The evolution helpers parse the heroevolution string
 * into a de-duplicated list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero
{

    /// <summary>
    /// Set through setData or SampleData. Every static getter indexes it without a null check, so
    /// it must be set before any of them is called.
    /// </summary>
    private SimpleJSON.JSONNode data = null;  //静态数据
 
    /// <summary>
    /// May be null. Most getters then return a default such as -1, 0, 1, "1" or null. The coppers
    /// and exp getters, getEquipRefineData and all setters index it directly.
    /// </summary>
    private SimpleJSON.JSONNode backData = null;  //动态数据


    private int lockon;  //是否锁定

    /// <summary>
    /// These start at -1 and change only through their properties; the class never computes them.
    /// </summary>
    private double hp = -1;		//血量
	private double att = -1;		//攻击
	private double wf = -1;		//物防
	private double ff = -1;		//法防
	
	//装备信息
	public Hero.HeroEquipInfo[] equipInfos = new Hero.HeroEquipInfo[6]; 
	
	
	/// <summary>
	/// Reset to 0 by setEquipInfo(). It goes up by one for each empty slot that has a candidate in
	/// the bag. It also goes up by one for each helper call that finds a higher-star free item.
	/// </summary>
	public int isHasSeniorEquip;
	
	/// <summary>
	/// Set only through setName. getOtherUserName and getRoleName return it when the position is 0,
	/// and it is null until setName is called.
	/// </summary>
	private string name = null;

	private float forwardlevel;
	private float strengthlevel;
	private float forwardcoppers;
	private float strengthcoppers;
	private float strengthexps;
	private float strengthexp;
	private float starlevel;
	private float position;
	
	/// <summary>
	/// May stay null, in which case getJiBanActivedCount reports 0.
	/// </summary>
	public List<int> jiBanInfo;
	
	/// <summary>
	/// Read once, when the field initializer runs; the bag and user info lookups go through it.
	/// </summary>
	private MainCore _root = SceneConfig.instance()._root;
	
    public Hero()
    {
  
    }
	
	public SimpleJSON.JSONNode SampleData
    {
        get { return data; }
        set { data = value; }
    }
	
	public SimpleJSON.JSONNode BackData
    {
        get { return backData; }
        set { backData = value; }
    }
	
	public int Lock
    {
        get { return lockon; }
        set { lockon = value; }
    }
	
	public int getNext_hero_id()
	{
		return data["next_hero_id"].AsInt;
	}
	
	public string getHeroevolution()
	{
		return (string)data["heroevolution"];
	}
	
	public double Hp
    {
        get { return hp; }
        set { hp = value; }
    }
	
	public int getType()
	{
		return data["type"].AsInt;
	}
	
	public double Att
    {
        get { return att; }
        set { att = value; }
    }
	
	public double Wf
    {
        get { return wf; }
        set { wf = value; }
    }
	
	public double Ff
    {
        get { return ff; }
        set { ff = value; }
    }
	
	public void setData(SimpleJSON.JSONNode _data)
	{
		data = _data;
	}
	
	public int getSellexp()
	{
		return data["sellexp"].AsInt;
	}
	
	public string getId()
	{
		return (string) data["id"];
	}
	
	public string getName()
	{
		// 如果是主角
		string name = (string) data["name"];
		// With null backData the position is -1, so the static name is kept.
		if (getPosition() == 0)
		{
			name = _root.UserInfo["nickname"].Value ;
		}
		return name;
	}
	
	public string getOtherUserName()
	{
		// This is the reverse of getName. Any non-zero position, including -1, reads the static
		// name. Position 0 returns the name set by setName.
		if(getPosition()!=0)
		{
			return data["name"].Value;
		}
		return name;
	}
	
	public string getRoleName()
	{
		// 如果是主角
		if (getPosition() == 0)
		{
			return name;
		}
		return string.Empty;
	}
	
	public void setName(string _name)
	{
		name = _name;
	}
	
	public float getQuality()
	{
		return data["quality"].AsFloat;
	}
	
	public int getHeroprofit()
	{
		return data["heroprofit"].AsInt;
	}
	
	public float getMagicaldefensegrow()
	{
		return data["magicaldefensegrow"].AsFloat;
	}
	
	public float getPhysicaldefensegrow()
	{
		return data["physicaldefensegrow"].AsFloat;
	}
	
	public float getMagicaldefensebase()
	{
		return data["magicaldefensebase"].AsFloat;	
	}
	
	public float getPhysicaldefensebase()
	{
		return data["physicaldefensebase"].AsFloat;
	}
	
	public float getAttackbase()
	{
		return data["attackbase"].AsFloat;
	}
	
	public int getSellcopper()
	{
		return data["sellcopper"].AsInt;
	}
	
	public string getIntro()
	{
		return (string) data["intro"];
	}
	
	public float getCommand()
	{
		return data["command"].AsFloat;
	}
	
	public float getForce()
	{
		return data["force"].AsFloat;
	}
	
	public float getWisdom()
	{
		return data["wisdom"].AsFloat;
	}
	
	public string getHeadpic()
	{
		return (string) data["headpic"];
	}
	
	public string getTalentstep()
	{
		return (string) data["talentstep"];
	}
	
	public string getQuanjiangpic2()
	{
		return (string)data["quanjiangpic2"];
	}
	
	public void setQuanjiangpic2(string pic)
	{
		// A null pic is ignored. Otherwise the value is written into data itself, so later
		// getQuanjiangpic2 calls see it.
		if (pic != null)
		{
			data["quanjiangpic2"].Value = pic;
		}
	}
	
	public int getColor()
	{
		return data["color"].AsInt;
	}
	
	public float getHealthfactor1()
	{
		return data["healthfactor1"].AsFloat;
	}
	
	public float getHealthfactor2()
   {
		return data["healthfactor2"].AsFloat;
   }
	
	public string getProfitIds()
	{
		return (string) data["profit_ids"];
	}
	
	public int getStars()
	{
		return data["stars"].AsInt;
	}
	
	public string getNormalskill()
	{
		return (string) data["normal_skill_id"];
	}
	
	public string getAngryskill()
	{
		return (string) data["angry_skill_id"];
	}
	
	public string getRampageskill()
	{
		// "0" means no skill here and is mapped to null.
		if (data["joint_skill_id"].Value != "0")
		{
			return (string) data["joint_skill_id"];
		}
		return null;
	}
	
	public string getHeroIcon()
	{
		return (string) data["headpic"];
	}	
	
	public string getZhanJiangPic()
	{
		return (string) data["zhanjiangpic"];
	}
	
	public string getForwardstep()
	{
		return (string) data["forwardstep"];
	}
	
	public int getNation()
	{
		return data["nation"].AsInt;
	}
	
	/*------------------------------------backData-------------------------*/
	
	public int getPosition()
	{
		// Returns -1 without backData. That sends getName to the static name and makes
		// setEquipInfo return early.
		if (null != backData)
			return backData["position"].AsInt;
		return -1;
	}
	
	public int getStarlevel()
	{
		if (null != backData)
			return backData["starlevel"].AsInt;
		return 0;
	}
	
	// 增加获取宿命data
	public SimpleJSON.JSONNode getDestinydata()
	{
		if (null != backData)
			return backData["destinydata"];
		return null;
	}
	
	// 增加获取装备data
	public SimpleJSON.JSONNode getEquipdata()
	{
		if (null != backData)
			return backData["equipdata"];
		return null;		
	}
	
	// 增加获取宝物data
	public SimpleJSON.JSONNode getTreasuredata()
	{
		if (null != backData)
			return backData["treasuredata"];
		return null;	
	}
	
	// 增加获取魂魄data
	public SimpleJSON.JSONNode getFightsouldata()
	{
		if (null != backData)
			return backData["fightsouldata"];
		return null;	
	}
	
	// 增加获取装扮data
	public SimpleJSON.JSONNode getDressdata()
	{
		if (null != backData)
			return backData["dressdata"];
		return null;	
	}
	
	public void setDressdata(SimpleJSON.JSONNode data)
	{
		if(data != null)
		{
			// Stores the dressdata child of the given node, not the node itself. backData must
			// already be set.
			backData["dressdata"] = data["dressdata"];
		}
	}
	
	
	// 增加获取命格等级
	public string getFateLevel()
	{
		if(backData != null )
		{
			return backData["fate_id"].Value;
		}
		// With no backData the level defaults to "1", while getFateExp returns null.
		return "1";			
	}
	
	public string getFateExp()
	{
		if(backData != null)
		{
			return backData["fateexp"].Value;
		}
		return null;
	}
	
	// 加点信息
	public string[][] getHeroGrowData()
	{
		// If growth data exists, it is converted to a string matrix. Otherwise a 4x3 default is
		// built: the first cell of each row gets a fixed value (1, 4, 5, 9) and the other cells
		// get "0". For example, row 1 becomes {"4","0","0"}.
		if (null != backData && backData["herogrowdata"].Count > 0)
		{
			return StringUtil.jsonArr2Str(backData["herogrowdata"].AsArray);
		}
		else
		{
			string[][] heroGrowData = new string[4][];
			for(int i = 0; i < 4; i++)
			{
				heroGrowData[i] = new string[3];
				for(int j = 0; j < 3; j ++)
				{
					// Cell 0 is left null here and filled by the four assignments after the loops.
					if(j != 0)
					{
					heroGrowData[i][j] = "0";
					}
				}
			}
			heroGrowData[0][0] = "1";
			heroGrowData[1][0] = "4";
			heroGrowData[2][0] = "5";
			heroGrowData[3][0] = "9";
			return heroGrowData;
		}
	}
	
	public SimpleJSON.JSONArray getHerogrowdata()
	{
		if (null != backData && backData["herogrowdata"].Count > 0)
		{
			return backData["herogrowdata"].AsArray;
		}
		else
		{
			return null;
		}
	}

	public bool isHasHeroGrowData()
	{
		if (backData != null && backData["herogrowdata"].Count > 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public int getForwardlevel()
	{
		if (null != backData)
			return backData["forwardlevel"].AsInt;
		return 0;
	}
	
	public void setForwardlevel(int level)
	{
		// The value is stored as a string node; getForwardlevel reads it back through AsInt.
		backData["forwardlevel"] = ((SimpleJSON.JSONNode)level.ToString());
	}
	
	public int getStrengthlevel()
	{
		if (null != backData)
			return backData["strengthlevel"].AsInt;
		// With no backData the level defaults to 1, not 0.
		return 1;
	}
	
	public int getForwardcoppers()
	{
		return backData["forwardcoppers"].AsInt;
	}
	
	public int getLockon()
	{
		if (null != backData)
			return backData["lockon"].AsInt;
		return -1;
	}
	
	public string getBackId()
	{
		if (null != backData)
			return backData["id"].AsInt + "";
		// Goes through AsInt, so the result is the numeric form of the id.
		return "-1";
	}
	
	public int getStrengthcoppers()
	{
		return backData["strengthcoppers"].AsInt;
	}
	
	public int getStrengthexps()
	{
		return backData["strengthexps"].AsInt;
	}
	
	public int getStrengthexp()
	{
		return backData["strengthexp"].AsInt;
	}
	
	public string[][] getEquipRefineData()
	{
		return StringUtil.jsonArr2Str(backData["equiprefinedata"].AsArray);
	}
	
	public void setLevel(int _newLevel)
	{
		backData["strengthlevel"] = ((SimpleJSON.JSONNode)_newLevel.ToString());
	}
	
	public void setBackData(SimpleJSON.JSONNode _backData)
	{
		this.backData = _backData;
	}
	
	// 佩戴装备
	public void setEquipInfo()
	{
		int position = getPosition();
		// Positions outside 0-5, including -1 for missing backData, leave equipInfos and
		// isHasSeniorEquip unchanged.
		if (position < 0 || position >= 6)
			return;
            
		int[] equipStatus = new int[6] {0, 0, 0, 0, 0, 0}; //0:默认;1:已装备
        // Clears all six slots first, so slots with no matching item end up empty.
        resetEquipInfo();    
		isHasSeniorEquip = 0;
		if (getEquipdata() != null)
		{
			SimpleJSON.JSONArray equips = getEquipdata().AsArray;
			// Index 1 of each entry is used as a bag goods id. Entries whose goods are missing or
			// are not type 1 are skipped.
			foreach (SimpleJSON.JSONNode equip in equips)
			{
				Goods goods = _root.BagDataInc.getGoodsById(equip[1].AsInt);
				if (null != goods)
				{
					int category = goods.getCategory();
					int type = goods.getType();
					if (type == 1) //装备
					{
						// Categories 1-4 fill slots 0-3; any other category is ignored.
						switch (category)
						{
						case 1: //武器
							equipInfos[0] = setEquipInfo(equipInfos[0], goods, type);
							equipStatus[0] = 1;
							break;
						case 2:
							equipInfos[1] = setEquipInfo(equipInfos[1], goods, type);
							equipStatus[1] = 1;
							break;
						case 3:
							equipInfos[2] = setEquipInfo(equipInfos[2], goods, type);
							equipStatus[2] = 1;
							break;
						case 4:
							equipInfos[3] = setEquipInfo(equipInfos[3], goods, type);
							equipStatus[3] = 1;
							break;
						}
					}
				}
			}
		}
		//判断有没有 能升级的装备
		for (int i = 0; i < equipStatus.Length; i++)
		{
			// This runs over all six slots before treasures are read. An empty slot i is flagged
			// if the bag holds an unequipped item of category i+1; for example, slot 2 checks
			// category 3.
			if (equipStatus[i] == 0)
			{
				if (_root.BagDataInc.getUnEquipsByCategory(i + 1).Count > 0)
				{
					equipInfos[i].isHasSenior = true;
					isHasSeniorEquip ++;
				}
			}
		}
		
		if (getTreasuredata() != null)
		{
			SimpleJSON.JSONArray treasures = getTreasuredata().AsArray;
			foreach (SimpleJSON.JSONNode treasure in treasures)
			{
				Goods goods = _root.BagDataInc.getGoodsById(treasure[1].AsInt);
				if (null != goods)
				{
					int category = goods.getCategory();
					int type = goods.getType();
					// Treasure category 1 fills slot 5 and category 2 fills slot 4.
					if (type == 11) //宝物
					{
						switch (category)
						{
						case 1:
							equipInfos[5] = setEquipInfo(equipInfos[5], goods, type);
							equipStatus[5] = 1;
							break;
						case 2:
							equipInfos[4] = setEquipInfo(equipInfos[4], goods,type);
							equipStatus[4] = 1;
							break;
						}
					}
				}
			}
		}
		for (int i = 4; i < 6; i++)
		{
			if (equipStatus[i] == 0)
			{
				// Same crossed mapping as above: slot 4 checks treasure category 2, and slot 5
				// checks category 1.
				if (i == 4)
				{
					if (_root.BagDataInc.getNotExpUnTreasureByCategory(2).Count > 0)
					{
						equipInfos[i].isHasSenior = true;
						isHasSeniorEquip ++;
					}
				}
				else if (i == 5)
				{
					if (_root.BagDataInc.getNotExpUnTreasureByCategory(1).Count > 0)
					{
						equipInfos[i].isHasSenior = true;
						isHasSeniorEquip ++;
					}
				}
			}
		}
	}
	/// <summary>
	/// Copies the item id, back id and stars from the goods. It then scans bag goods of the same
	/// category and type for one with more stars and hero id 0; treasures (type 11) also need a
	/// levelup id other than "0". The first match sets isHasSenior and adds one to
	/// isHasSeniorEquip. The updated struct is returned, so the caller must store it back into the
	/// array.
	/// </summary>
	private HeroEquipInfo setEquipInfo(HeroEquipInfo equipInfo,Goods good,int type)
	{
		equipInfo.itemId = good.getItemId();
		equipInfo.backId = good.getBackId();
		equipInfo.star = good.getStars();
		int seniorNum = 0;
		List<Goods> goodList = _root.BagDataInc.getGoodsByCategoryAndType(good.getCategory(), type);
		foreach (Goods goods in goodList)
		{
			if (type == 1)
			{
				if (goods.getStars() > good.getStars() && goods.getHeroId() == 0)
				{
					seniorNum ++;
					isHasSeniorEquip ++;
					break;
				}
			}
			else if (type == 11)
			{
				if (goods.getStars() > good.getStars() && goods.getHeroId() == 0 && goods.getLevelupId() != "0")
				{
					seniorNum ++;
					isHasSeniorEquip ++;
					break;
				}
			}
			
		}
		
		equipInfo.isHasSenior = seniorNum > 0;
		
		return equipInfo;
	}
	
	private void resetEquipInfo()
	{
		// Writing through the array index changes the stored structs in place, so no copy needs to
		// be assigned back.
		for (int i = 0; i < 6; i++)
		{
			equipInfos[i].backId = null;
			equipInfos[i].itemId = 0;
			equipInfos[i].isHasSenior = false;
			equipInfos[i].star = 0;
		}
	}
	
	public int getJiBanActivedCount()
	{
		if (jiBanInfo != null)
		{
			return jiBanInfo.Count;
		}
		return 0;
	}
	
	//获得英雄的进化路线数组
	public ArrayList getHeroEvolutionList()
	{
		// Each element of the result is a string[] row parsed from heroevolution, with repeated
		// rows removed.
		string[][] heroEvolutionArray = StringUtil.str2Array(getHeroevolution());
		return StringUtil.RemoveRepeater(heroEvolutionArray);
	}
	
	//获得进化路线的长度
	public int getHeroEvolutionCount()
	{
		ArrayList heroEvolutionList = getHeroEvolutionList();
		return heroEvolutionList.Count;
	}
	
	//判断是否有下一阶的进化
	public bool isHasNextEvolution()
	{
		ArrayList heroEvolutionList = getHeroEvolutionList();
		// Returns true unless this hero's id equals column 1 of the last row. An empty list makes
		// the index -1, which ArrayList rejects with an exception.
		if (data["id"].Value != (heroEvolutionList[heroEvolutionList.Count-1] as string[])[1])
		{	//有下一阶的进化
			return true;
		}
		else  //没有下一阶的进化
		{
			return false;
		}
	}
	
	/// <summary>
	/// A value type: a copy read out of equipInfos does not write back unless it is assigned back
	/// into the array.
	/// </summary>
	public struct HeroEquipInfo
	{
		public int itemId;
		
		public string backId;
		
		public int star;
		
		public bool isHasSenior;
	} 
}
