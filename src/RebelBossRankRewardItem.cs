/*
 * One row of the reward ranking. It shows language text 10084 with $X$ replaced by rankblock, and
 * the third '|'-separated field of rewarddata.
 */
using UnityEngine;
using SimpleJSON;

public class RebelBossRankRewardItem : MonoBehaviour {
	
	public UILabel RankNum;
	
	public UILabel BattleValue;
	
	public UISprite BgPic;
	
	private MainCore _root;
	
	private void init()
	{
		_root = SceneConfig.instance()._root;
	}
	
	public void setInfo(JSONNode jsonData, int index)
	{
		init();
		RankNum.text = _root.getLanguageByCode ( 10084 ).Replace("$X$",jsonData["rankblock"].Value);
		
		BattleValue.text = jsonData["rewarddata"].Value.Split('|')[2];
	}
}
