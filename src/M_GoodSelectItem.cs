using UnityEngine;
using SimpleJSON;

/// <summary>
/// One checkable goods row. Its model sits under the list's model (Build's _parent), and a tick by
/// the player is reported to that list: type 1 refine choose, 2 goods sell, 3 treasure strengthen.
/// </summary>
public class M_GoodSelectItem : ModelBase
{
	public V_GoodSelectItem Viewer;
	public C_GoodSelectItem Controler;

	private Goods goods;
	private int index;
	private int type;
	private bool isSetting;		// true while the code sets the tick, so it is not reported

	public void init()
	{
		Viewer.Check.onChange.Add(new EventDelegate(this, "on_check_change", new EventData(this, null)));
	}

	public void Destroy()
	{
	}

	public void setInfo(Goods _goods, int _index, int _type)
	{
		goods = _goods;
		index = _index;
		type = _type;
		int color = goods.getColor();
		Viewer.Name.text = HeroUtil.getTextColorBgStar(color) + goods.getName();
		Viewer.Icon.spriteName = goods.getSmallIcon();
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
		Viewer.Level.text = "LV." + goods.getStrengthlevel();
		Viewer.Num.text = goods.getCount().ToString();
		Viewer.Intro.text = goods.getIntro();
		// Sell rows price as M_EquipSell adds them up, strengthen rows the experience (M_StrengthChoose).
		if (type == 2)
		{
			if (goods.getType() == 5 || goods.getType() == 7)
				Viewer.Price.text = (goods.getCount() * goods.getSellexp()).ToString();
			else
				Viewer.Price.text = (goods.getCount() * (goods.getSellcoppper() + goods.getStrengthcoppers())).ToString();
		}
		else if (type == 3)
			Viewer.Price.text = (goods.getSellexp() + goods.getStrengthexps()).ToString();
		else
			Viewer.Price.text = string.Empty;
	}

	public void setValue(bool _value)
	{
		isSetting = true;
		Viewer.Check.value = _value;
		isSetting = false;
	}

	/// <summary>
	/// _status[i] stands for colour i + 2 (as SellEquipByStar numbers its toggles); rows whose tick
	/// changes are reported like a player's tick.
	/// </summary>
	public void setValueByColor(bool[] _status)
	{
		if (goods == null || !Viewer.gameObject.activeSelf)
			return;
		int i = goods.getColor() - 2;
		if (i >= 0 && i < _status.Length && Viewer.Check.value != _status[i])
		{
			setValue(_status[i]);
			on_check_change(null);
		}
	}

	public void on_check_change(EventData e)
	{
		if (isSetting || goods == null)
			return;
		bool value = Viewer.Check.value;
		Transform list = transform.parent;
		if (type == 1)
		{
			JSONNode info = new JSONClass();
			info["index"].AsInt = index;
			info["value"].AsBool = value;
			list.GetComponent<M_RefineChoose>().onSelectChange(info);
		}
		else if (type == 2)
		{
			list.GetComponent<M_EquipSell>().onSelectChange(goods.getId(), value);
		}
		else if (type == 3)
		{
			list.GetComponent<M_StrengthChoose>().onSelectChange(goods.getBackId(), value);
		}
	}
}
