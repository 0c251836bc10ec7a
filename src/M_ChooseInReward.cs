using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pick-one reward list: keeps the chosen ChooseBag cells. M_CommonIconSelect clears the others
/// (unActiveOtherBtn) before it adds its own, so at most one stays chosen.
/// </summary>
public class M_ChooseInReward : ModelBase
{
	public V_ChooseInReward Viewer;
	public C_ChooseInReward Controler;

	public List<ChooseBag> SelectedBags = new List<ChooseBag>();

	public void init()
	{
	}

	public void Destroy()
	{
		SelectedBags.Clear();
	}

	public void unActiveOtherBtn()
	{
		foreach (ChooseBag bag in SelectedBags)
		{
			bag.setIsSelected(false);
		}
		SelectedBags.Clear();
	}

	public void addChBagSelectState(ChooseBag _bag)
	{
		if (!SelectedBags.Contains(_bag))
			SelectedBags.Add(_bag);
	}

	public void removeChBagSelectState(ChooseBag _bag)
	{
		SelectedBags.Remove(_bag);
	}
}
