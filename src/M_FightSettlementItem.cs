/*
 * Fills one settlement row. setRewardInfo writes currency and experience amounts into labels,
 * spawns an icon for every other reward and returns the experience so M_FightSettlement can total
 * it; setLevelProgress then sets the row's label, level, bar width and level-up marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class M_FightSettlementItem : ModelBase
{
	public V_FightSettlementItem Viewer;
	public C_FightSettlementItem Controler;
	private static Dictionary<string, int> kb;

	public void init()
	{
	}
	
	public int setRewardInfo(string rewardstr)
	{
		int exp = 0;

		bool hasReward = false;
		
		// Entries are comma-separated, and each is split on '|' into type, subtype and amount;
		// type "1" with subtype 0, 3 or 2 fills the Coin, HeroSoul or Exp label, and other
		// subtypes are ignored.
		string[] kbItemList = rewardstr.Split(","[0]);
		int leg = kbItemList.Length;
		string rewardItem;

		Transform grid = Viewer.Grid.transform;
		
		for (int i = 0; i < leg; i++)
		{
			rewardItem = kbItemList[i];

			string[] rewardlist = rewardItem.Split("|"[0]);
			if (rewardlist[0] == "1")
			{
				switch (rewardlist[1])
				{
				case "0":
					Viewer.Coin.text = rewardlist[2];
					break;
				case "3":
					Viewer.HeroSoul.text = rewardlist[2];
					break;
				case "2":
					// The last experience entry wins; "1|2|30" returns 30.
					exp = int.Parse(rewardlist[2]);
					Viewer.Exp.text = rewardlist[2];
					break;
				}
			}
			else
			{
				hasReward = true;
				
				Transform item = Instantiate(Viewer.RewardMC) as Transform;
				item.parent = grid;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;
				C_CommonIcon controler = new C_CommonIcon();
				controler.Build(item.gameObject, this.transform);
				controler.Modeler.setRewardInfo(rewardItem);
			}
		}

		Viewer.RewardItemObj.SetActive(hasReward);
		Viewer.Grid.Reposition();

		return exp;
	}

	public void setLevelProgress(string counttip, int level, int progress, bool showLevelUp)
	{
		Viewer.Counts.text = counttip;
		Viewer.Level.text = level.ToString();
		Viewer.ExpProgress.width = progress;
		Viewer.LevelUpObj.SetActive(showLevelUp);
	}
}
