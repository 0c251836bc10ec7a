using UnityEngine;
using SimpleJSON;

/// <summary>
/// Elite shop good.
/// {id,cost,category,level: "shopid|needlevel","needstars","name","rewarddata","type",count: "total_count|statistical_count"}
/// category:1=>通用，2=>体力专用，3=>灵力专用，4=>进度专用
/// </summary>
public class EliteShopGood 
{
	public JSONNode backData;
	/// <summary>
	/// 物品/武将
	/// </summary>
	public int itemType;
	Goods good;
	Hero hero;
	public bool isHasGood = false;
	public EliteShopGood(JSONNode backdata)
	{
		backData = backdata;
		itemType = getItemType();

		// Item type 3 uses the owned stack when there is one, else a sample record; type 4 loads a
		// hero sample. Other types leave both null.
		if(itemType == 3)
		{
			var goodsList = SceneConfig.instance()._root.BagDataInc.getGoodsByItemId(getItemId());
			if(goodsList.Count > 0)
			{
				good = goodsList[0];
				isHasGood = true;
			}
			else
			{
				isHasGood = false;
				good = SceneConfig.instance()._root.BagDataInc.LoadSampleById(getItemId()+"");
			}
		} 
		else if(itemType == 4)
		{
			isHasGood = false;
			Hero hero_inc = SceneConfig.instance()._root.heroService.LoadSampleById(getItemId()+"");
			hero = hero_inc;
		}

	}
	
	public string getName()
	{
		string name = null;
		if(itemType == 3)
		{
			name = good.getName();
		} 
		else if(itemType == 4)
		{
			name = hero.getName();
		}
		return name;
	}
	
	public int getStar()
	{
		int star = 0;
		if(itemType == 3)
		{
			star = good.getStars();
		} 
		else if(itemType == 4)
		{
			star = hero.getStars();
		}
		return star;
	}
	
	public int getColor()
	{
		int color = 0;
		if(itemType == 3)
		{
			color = good.getColor();
		} 
		else if(itemType == 4)
		{
			color = hero.getColor();
		}
		return color;
	}
	
	public int  getCount()
	{
		int count = -1;
		// -1 marks a non-item good, which has no stack count.
		if(itemType == 3)
		{
			count = good.getCount();
		}
		return count;
	}
	
	public int getCombineneeds()
	{
		int combineneed = -1;
		// Only type 3 reads good, since the other types do not load it in the constructor.
		if(itemType == 3)
		{
			combineneed = good.getCombineneeds();
		}
		return combineneed;
	}
	
	/// <summary>
	/// 1：不可合装备，2：可合成装备，3：道具，4：碎片
	/// </summary>
	/// <returns>The type.</returns>
	public int getType()
	{
		int type = 0;
		if(itemType == 3)
		{
			type = good.getType();
		} 
		else if(itemType == 4)
		{
			type = hero.getType();
		}
		return type;
	}
	/// <summary>
	/// 物品类型
	/// 1 金币//3 钻石4随机卡//5 道具//7 合成道具 9 副本扫荡卡11 秒CD卡12 抽紫将卡//13 招橙将卡//14 橙将碎片 //15 紫将碎片//16元宝//17 声望18 征收卡19 普通资源//35 普通碎片//36 普通元宝17 橙器碎片18 紫器碎片19 丹药
	/// </summary>
	/// <returns>The item type.</returns>
	public int getItemType()
	{
		// The item type is the first '|' field of rewarddata; int.Parse throws if it is missing or
		// not numeric.
		return int.Parse(getRewardData().Split(new char[]{'|'}) [0]);
	}
	
	public string getId()
	{
		if(backData != null)
		{
			return backData["id"].Value;
		}
		return null;
	}
	
	public int getItemId()
	{
		// The item id is the second '|' field of rewarddata.
		return int.Parse(getRewardData().Split(new char[]{'|'}) [1]);
	}
	
	public string getCost()
	{
		if(backData != null)
		{
			return backData["cost"].Value;
		}
		return null;
	}
	/// <summary>
	/// 商品总数
	/// </summary>
	/// <returns>The counts.</returns>
	public int getCounts()
	{
		if(backData != null)
		{
			return backData["counts"].AsInt;
		}
		return -1;
	}
	/// <summary>
	/// 分类1：商城，2：体力兑换商，3：灵力兑换商，4：进度兑换商
	/// </summary>
	/// <returns>The category.</returns>
	public int getCategory()
	{
		if(backData != null)
		{
			return backData["category"].AsInt;
		}
		return -1;
	}
	
	public int  getNeedLevel()
	{
		if(backData != null)
		{
			return backData["level"].AsInt;
		}
		return -1;
	}
	
	public int getNeedStar()
	{
		if(backData != null)
		{
			return backData["needstars"].AsInt;
		}
		return -1;
	}
	
	public string getRewardData()
	{
		if(backData != null)
		{
			return backData["rewarddata"].Value;
		}
		return null;
	}

	/// <summary>
	/// 已兑换数量
	/// </summary>
	/// <returns>The buy nums.</returns>
	public int getBuyNums()
	{
		if(backData != null)
		{
			return backData["buynums"].AsInt;
		}
		return -1;
	}
}
