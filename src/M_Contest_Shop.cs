using UnityEngine;

/// <summary>
/// Model of the contest shop; the first commit only stores the good chosen in RebelBossShopItem.
/// </summary>
public class M_Contest_Shop : ModelBase {
	public int selectGoodIndex;

	public void setSelectGoodIndex(int index)
	{
		selectGoodIndex = index;
	}
}
