/*
 * Works out which treasures could be combined from pieces in the bag. refreshData queries the
 * items those pieces combine into, plus four fixed item ids, and splits them into category 1
 * (maskList) and the rest (badgeList) with duplicate ids removed. The isHasCanCombine methods
 * check a treasure's combine_ids against bag counts, and the list-based checks need refreshData to
 * have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class TreasureCombineInfo
{
	private List<JSONNode> maskList;
	private List<JSONNode> badgeList;
	private MainCore _root;
	
	public TreasureCombineInfo ()
	{
		_root = SceneConfig.instance()._root;
	}
	
	public void refreshData ()
	{
		maskList = new List<JSONNode>();
		badgeList = new List<JSONNode>();
		List<Goods> list = _root.BagDataInc.getTreasurePiece();
		// With no pieces both lists stay empty, and the four fixed ids are not queried either.
		if(list != null && list.Count > 0){
			int len = list.Count;
			string[] idarr = new string[len];
			for(int i = 0;i < len;i++){
				idarr[i] = list[i].getItemId() + "";
			}
			string ids = string.Join(",",idarr);
			// Results are ordered by stars then id, and RemoveRepeater keeps the first entry of
			// each id, so this order survives.
			string sql = "SELECT id,category,icon1,name,icon2,stars FROM sg_item WHERE id IN( SELECT DISTINCT combine_id FROM sg_item WHERE id IN (" + ids + ")) OR id IN (501301,501302,502301,502302) ORDER BY stars,id";
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
			while(query.Step()){
				if(query.GetInteger("category") == 1){
					maskList.Add(query.GetOneData());
				}else{
					badgeList.Add(query.GetOneData());
				}
			}
			query.Release();
			maskList = RemoveRepeater(maskList);
			badgeList = RemoveRepeater(badgeList);
		}
	}

	/// <summary>
	/// Returns a copy of the list in its original order; removals are made on the copy, not
	/// on the input list.
	/// </summary>
	private List<JSONNode> RemoveRepeater(List<JSONNode> list)
	{
		List<JSONNode> newlist = new List<JSONNode>();
		foreach(JSONNode info in list){
			newlist.Add(info);
		}
		for(int i = 0; i < newlist.Count; i++) {
			for(int j = i + 1; j < newlist.Count; j++)
			if(newlist[j]["id"] == newlist[i]["id"]) {	
				newlist.RemoveAt(j);
				i = 0;
				j = 0;
			}
		}
		return newlist;
	}

	public bool isHasCanCombineByTreasureId (string id)
	{
		bool canCombine = false;
		List<Goods> piecelist;
		int canCombineNum = 0;
		JSONNode info = _root.getData("sg_treasure",id);
		// Each id in combine_ids is parsed with int.Parse, which throws on any entry that is not
		// an integer.
		string[] array = info["combine_ids"].Value.Split(',');
		foreach(string piecetId in array){
			piecelist = _root.BagDataInc.getGoodsByItemId(int.Parse(piecetId));
			// A piece counts only if the bag holds it and the first stack's count is above zero;
			// the first missing piece returns false.
			if(piecelist != null && piecelist.Count > 0 && piecelist[0].getCount() > 0){
				canCombineNum += 1;
			}else{
				return false;
			}
		}
		canCombine = canCombineNum == array.Length;
		return  canCombine;
	}

	public bool isHasCanCombineTreasure ()
	{
		// Masks are checked before badges, and the first combinable treasure ends the search.
		foreach(JSONNode info in maskList){
			if(isHasCanCombineByTreasureId(info["id"])){
				return true;
			}
		}
		foreach(JSONNode info in badgeList){
			if(isHasCanCombineByTreasureId(info["id"])){
				return true;
			}
		}
		return false;
	}

	public bool isHasCanCombineMask ()
	{
		foreach(JSONNode info in maskList){
			if(isHasCanCombineByTreasureId(info["id"])){
				return true;
			}
		}
		return false;
	}

	public bool isHasCanCombineBadge ()
	{
		foreach(JSONNode info in badgeList){
			if(isHasCanCombineByTreasureId(info["id"])){
				return true;
			}
		}
		return false;
	}
}
