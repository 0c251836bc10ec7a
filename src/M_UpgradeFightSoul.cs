using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fight soul upgrade: the soul to upgrade and the souls picked to feed it, with the experience
/// they give (each M_Soul card adds or removes itself and its sell exp on tap).
/// </summary>
public class M_UpgradeFightSoul : ModelBase
{
	public C_UpgradeFightSoul Controler;
	public Goods SoulGoods;
	public int ComeInType;		// 0 from the bag or soul list, 3 from a hero's equipped soul
	public int Position;		// the hero slot of an equipped soul, -1 otherwise
	public List<C_Soul> SelectedSouls = new List<C_Soul>();
	public int AddedExp;

	public void setSoulInfo(Goods _goods, int _comeInType, int _position)
	{
		SoulGoods = _goods;
		ComeInType = _comeInType;
		Position = _position;
		SelectedSouls.Clear();
		AddedExp = 0;
	}

	public void addSelectedSoul(C_Soul _soul)
	{
		SelectedSouls.Add(_soul);
	}

	public void removeSelectedSoul(C_Soul _soul)
	{
		SelectedSouls.Remove(_soul);
	}

	public void setAddedExpInfo(Goods _goods)
	{
		AddedExp += _goods.getSellexp();
	}

	public void setReducedExpInfo(Goods _goods)
	{
		AddedExp -= _goods.getSellexp();
	}
}
