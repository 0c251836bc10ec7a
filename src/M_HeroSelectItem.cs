using UnityEngine;
using SimpleJSON;

/// <summary>
/// One checkable hero row. Its model sits under the list's model (Build's _parent), and a tick by
/// the player is reported to that list: type 1 refine choose, 2 strengthen choose, 3 hero sell.
/// </summary>
public class M_HeroSelectItem : ModelBase
{
	public V_HeroSelectItem Viewer;
	public C_HeroSelectItem Controler;

	private Hero hero;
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

	public void setInfo(Hero _hero, int _index, int _type)
	{
		hero = _hero;
		index = _index;
		type = _type;
		int color = hero.getColor();
		Viewer.Name.text = HeroUtil.getTextColorBgStar(color) + hero.getName();
		Viewer.Icon.spriteName = hero.getHeadpic();
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
		Viewer.Level.text = "LV." + hero.getStrengthlevel();
		Viewer.Quality.text = hero.getQuality() + string.Empty;
		Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(hero.getNation(), hero.getStars());
		for (int i = 0; i < Viewer.StarObjs.Length; i++)
		{
			Viewer.StarObjs[i].SetActive(i < hero.getStars());
		}
		// Sell rows show the copper it gives, strengthen rows the experience (as M_StrengthChoose adds it up).
		Viewer.coinObj.SetActive(type == 3);
		Viewer.expObj.SetActive(type == 2);
		if (type == 3)
			Viewer.Price.text = hero.getSellcopper().ToString();
		else if (type == 2)
			Viewer.Price.text = (hero.getSellexp() + hero.getStrengthexps()).ToString();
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
	/// _status[i] stands for star i + 2 (as SellEquipByStar numbers its toggles); rows whose tick
	/// changes are reported like a player's tick.
	/// </summary>
	public void setValueByStar(bool[] _status)
	{
		if (hero == null || !Viewer.gameObject.activeSelf)
			return;
		int i = hero.getStars() - 2;
		if (i >= 0 && i < _status.Length && Viewer.Check.value != _status[i])
		{
			setValue(_status[i]);
			on_check_change(null);
		}
	}

	public void on_check_change(EventData e)
	{
		if (isSetting || hero == null)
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
			list.GetComponent<M_StrengthChoose>().onSelectChange(hero.getBackId(), value);
		}
		else if (type == 3)
		{
			list.GetComponent<M_GeneralsSell>().onSelectChange(hero.getBackId(), value);
		}
	}
}
