/*
 * Model for one settlement row that copies a raid number, the fixed copper, exp and endurance
 * cost, and an optional reward name into its labels.
 */
using UnityEngine;
using SimpleJSON;

public class M_TreasureRobSettlementItem : ModelBase
{
	public V_TreasureRobSettlementItem Viewer;
	public C_TreasureRobSettlementItem Controler;

	public void init ()
	{
	}

	public void setInfo (int index,string copper,string exp,string cost,bool rewardShow,string rewardName)
	{
		Viewer.CountTitle.text = index.ToString();
		Viewer.Copper.text = copper;
		Viewer.Exp.text = exp;
		Viewer.Cost.text = cost;
		Viewer.RewardObj.SetActive(rewardShow);
		Viewer.RewardName.text = rewardName;
	}
}
