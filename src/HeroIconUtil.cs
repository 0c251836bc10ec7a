/*
 * Resolves a hero's picture names from the fashion item it wears, falling back to a default. The
 * self variants take the first dress entry of the hero, look the goods up in the player's bag and
 * pass gender code 3. The other variants load a sample goods by item id and use the gender they
 * are given. splitFashionDataByGoods rewrites each picture field of the fashion info to the entry
 * for that gender, and the caller reads one field from the result.
 */
using UnityEngine;

public class HeroIconUtil {

	private const string PIKAQIU = "20101";
	private const string BOKEBI = "20201";
	
	private static MainCore _root;
	
	
	
	public static string getIcon1PicBySelf(Hero hero, MainCore root,string defaultPic)
	{
		// The fashion path needs BackData and at least one dress entry; otherwise the default is
		// returned. Only the first entry is used, and its element 1 is the goods id looked up in
		// the bag.
		if(hero.BackData != null && hero.getDressdata().Count > 0){
			_root = root;
			int dressid = hero.getDressdata()[0][1].AsInt;
			Goods goods = root.BagDataInc.getGoodsById(dressid);
			// Gender 3 tells splitFashionDataByGoods to use the logged-in player's gender.
			return splitFashionDataByGoods(goods, 3, root)["icon1"].Value;
		}

		return defaultPic ;
	}
	
	public static string getIcon2PicBySelf(Hero hero, MainCore root,string defaultPic)
	{
		if(hero.BackData != null && hero.getDressdata().Count > 0){
			_root = root;
			int dressid = hero.getDressdata()[0][1].AsInt;
			Goods goods = root.BagDataInc.getGoodsById(dressid);
			return splitFashionDataByGoods(goods, 3, root)["icon2"].Value;
		}

		return defaultPic ;
	}
	
	public static string getHeadPicBySelf(Hero hero, MainCore root)
	{
		if(hero.BackData != null && hero.getDressdata().Count > 0){
			_root = root;
			int dressid = hero.getDressdata()[0][1].AsInt;
			Goods goods = root.BagDataInc.getGoodsById(dressid);
			return splitFashionDataByGoods(goods, 3, root)["headpic"].Value;
		}

		return hero.getHeroIcon();
	}
	
	public static string getZhanjiangPicBySelf(Hero hero, MainCore root)
	{
		if(hero.BackData != null && hero.getDressdata().Count > 0){
			_root = root;
			int dressid = hero.getDressdata()[0][1].AsInt;
			Goods goods = root.BagDataInc.getGoodsById(dressid);
			return splitFashionDataByGoods(goods, 3 , root)["zhanjiangpic"].Value;
		}
		return hero.getZhanJiangPic();
	}
	
		public static string getQuanjiangPicBySelf(Hero hero, MainCore root)
	{
		if(hero.BackData != null && hero.getDressdata().Count > 0){
			_root = root;
			int dressid = hero.getDressdata()[0][1].AsInt;
			Goods goods = root.BagDataInc.getGoodsById(dressid);
			return splitFashionDataByGoods(goods, 3, root)["quanjiangpic"].Value;
		}
		return hero.getQuanjiangpic2();
	}
	
	public static string getQuanjiangPicByOther(int itemId,int gender, MainCore root)
	{
			// Item ids of zero or below skip the lookup and return null.
			if(itemId > 0){
				Goods goods = root.BagDataInc.LoadSampleById(itemId.ToString());
				// Only goods whose getBackId is non-null are split; any other goods returns null.
				if(goods.getBackId () != null){
					return splitFashionDataByGoods(goods, gender, root)["quanjiangpic"].Value;
				}
			}
		return null ;
	}
	
	
	public static string getZhanjiangPicByOther(int itemId,int gender, MainCore root)
	{
			if(itemId > 0){
				Goods goods = root.BagDataInc.LoadSampleById(itemId.ToString());
				if(goods.getBackId () != null){
					return splitFashionDataByGoods(goods, gender , root)["zhanjiangpic"].Value;
				}
			}
		return null;
	}
	
	
	
	public static string getHeadPicByOther(int itemId,int gender, MainCore root)
	{
			if(itemId > 0){
				Goods goods = root.BagDataInc.LoadSampleById(itemId.ToString());
				if(goods.getBackId () != null){
					return splitFashionDataByGoods(goods, gender , root)["headpic"].Value;
				}
			}
		return null;
	}
	
	
	
	
	

	/// <summary>
	/// This writes the values chosen for the gender into a copy of the shared fashion node, so the
	/// shared node keeps its unsplit strings.
	/// </summary>
	private static  SimpleJSON.JSONNode splitFashionDataByGoods(Goods goods, int gender, MainCore _root)
	{
		if(goods != null){
			string itemid = goods.getItemId().ToString();
			SimpleJSON.JSONNode fashionInfo = SimpleJSON.JSONNode.Parse(_root.BagDataInc.getFashionInfoById(itemid).ToString());
			
			// 3 is not a gender value here but a request to read the player's gender from
			// UserInfo.
			if(gender == 3 ){
				gender = _root.UserInfo["gender"].AsInt;
			}
			
			string icon1 = splitFashionJson(fashionInfo["icon1"].Value, gender);
			string icon2 = splitFashionJson(fashionInfo["icon2"].Value, gender);
			string zhanjiangpic = splitFashionJson(fashionInfo["zhanjiangpic"].Value, gender);
			string headpic = splitFashionJson(fashionInfo["headpic"].Value, gender);
			string quanjiangpic = splitFashionJson(fashionInfo["quanjiangpic"].Value, gender);
		
			fashionInfo["icon1"].Value = icon1;
			fashionInfo["icon2"].Value = icon2;
			fashionInfo["zhanjiangpic"].Value = zhanjiangpic;
			fashionInfo["headpic"].Value = headpic;
			fashionInfo["quanjiangpic"].Value = quanjiangpic;
			return fashionInfo;
		}
		return null;
	}
	
	private static string splitFashionJson(string oldStr ,int gender){
		int entryIndex;
		// Gender 0 takes the second comma-separated entry, and every other value takes the first.
		// Example: "a|x,b|y" with gender 0 gives "b|y" and then "y"; with gender 1 it gives "x".
		if(gender == 0){
			entryIndex = 1;
		}else{
			entryIndex = 0;
		}
		string input = oldStr.Split(",".ToCharArray())[entryIndex];
		// The text between the first and second pipe is returned. A string with no pipe, or with
		// fewer entries than the index needs, makes the indexing throw.
		string result = input.Split("|".ToCharArray())[1];
		return result;
	}
	
	
}
