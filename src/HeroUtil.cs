using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Hero and item display helpers: bonus texts from abilitydata rows [type, base, grow] (value at
/// strength level = base + grow * 0.01 * level, as M_EquipWash counts it), sprite names, sorting.
/// </summary>
public static class HeroUtil
{
	private static MainCore root()
	{
		return SceneConfig.instance()._root;
	}

	// Bonus types stored in hundredths and shown as percent (HeroServiceDao.formatSuitEquipAttr).
	private static string[] PercentTypes = { "14", "15", "19", "21", "26", "28", "76" };

	// Bonus names by type (the language codes M_EquipWash uses).
	private static int[,] BounsNames = { { 1, 10105 }, { 4, 10106 }, { 5, 10107 }, { 9, 10111 }, { 29, 10555 }, { 30, 10556 } };

	public static bool isPercentAttr(string _Type)
	{
		return System.Array.IndexOf(PercentTypes, _Type) >= 0;
	}

	public static string getBounsNameByType(int _Type)
	{
		for (int i = 0; i < BounsNames.GetLength(0); i++) {
			if (BounsNames[i, 0] == _Type) {
				return root().getLanguageByCode(BounsNames[i, 1]);
			}
		}
		return string.Empty;
	}

	// One "name:+value" line per row; _Level < 0 shows the per-level growth.
	private static string bounsText(string[][] _Rows, int _Level, string _Color, string[][] _Wash)
	{
		string _Text = string.Empty;
		foreach (string[] _Row in _Rows) {
			float _Value = _Level < 0 ? int.Parse(_Row[2]) * 0.01f : int.Parse(_Row[1]) + (_Row.Length > 2 ? int.Parse(_Row[2]) * 0.01f * _Level : 0f);
			if (_Wash != null) {
				foreach (string[] _W in _Wash) {
					if (_W[0] == _Row[0]) {
						_Value += int.Parse(_W[1]);
					}
				}
			}
			string _Shown = isPercentAttr(_Row[0]) ? _Value * 0.01f + "%" : ((int)_Value).ToString();
			_Text += _Color + getBounsNameByType(int.Parse(_Row[0])) + ":+" + _Shown + "\n";
		}
		return _Text.TrimEnd('\n');
	}

	private static string[][] ability(Goods _Good)
	{
		return StringUtil.str2Array(_Good.getAbilitydata());
	}

	public static void calculate_equip_bouns(Goods _Good)
	{
		_Good.setBouns(bounsText(ability(_Good), _Good.getStrengthlevel(), string.Empty, null));
		_Good.setNextBouns(bounsText(ability(_Good), _Good.getStrengthlevel() + 1, string.Empty, null));
		_Good.setBouns2(_Good.getBouns());
	}

	public static string getEquipBasicAttr(Goods _Good)
	{
		return bounsText(ability(_Good), 0, string.Empty, null);
	}

	public static string calculate_equip_eachLv_add(Goods _Good)
	{
		return bounsText(ability(_Good), -1, string.Empty, null);
	}

	public static string calculate_equip_eachLv_add_type(Goods _Good, string _Color)
	{
		return bounsText(ability(_Good), -1, _Color, null);
	}

	public static string calculate_equip_nextLvAttr(Goods _Good, string _Color)
	{
		return bounsText(ability(_Good), _Good.getStrengthlevel() + 1, _Color, null);
	}

	public static string calculate_treasure_nextLvAttr(Goods _Good, string _Color)
	{
		return bounsText(ability(_Good), _Good.getStrengthlevel() + 1, _Color, null);
	}

	public static string calculate_treasure_unlock_bouns(Goods _Good)
	{
		return bounsText(ability(_Good), _Good.getStrengthlevel() + 1, string.Empty, null);
	}

	public static string calculate_equip_strength_wash_bouns(Goods _Good)
	{
		return bounsText(ability(_Good), _Good.getStrengthlevel(), string.Empty, StringUtil.str2Array(_Good.getWashdata()));
	}

	// No first-commit line gives the stat formulas: the base values of sg_hero are shown.
	public static int caculate_atk(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return (int)_Hero.getAttackbase();
	}

	public static int caculate_def(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return (int)_Hero.getPhysicaldefensebase();
	}

	public static int caculateMagicDef(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return (int)_Hero.getMagicaldefensebase();
	}

	public static int caculate_hp(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return (int)_Hero.getHealthfactor1();
	}

	public static int getHeroBaseAtk(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return (int)_Hero.getAttackbase();
	}

	public static int getHeroBaseDef(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return (int)_Hero.getPhysicaldefensebase();
	}

	public static int getHeroBaseMdef(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return (int)_Hero.getMagicaldefensebase();
	}

	public static int getHeroBaseHP(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return (int)_Hero.getHealthfactor1();
	}

	public static float getDestinyAdds(JSONNode _DestinyData, int _Type)
	{
		return 0f;
	}

	public static float getDressAdds(JSONNode _DressData, int _Type)
	{
		return 0f;
	}

	public static void CalcTalentNationInfo()
	{
	}

	// sg_hero names no sg_levelup row and no line reads one for heroes: 0 (M_HeroStrength treats 0 as 1).
	public static int strengthNeedExp(int _Type, int _Nation, int _Level)
	{
		return 0;
	}

	public static int getHeroNextLvByUseExp(Hero _Hero, int _Exp)
	{
		return _Hero.getStrengthlevel() + 1;
	}

	public static Hero loadHeroInfoById(string _Id)
	{
		return root().heroService.LoadSampleById(_Id);
	}

	public static JSONNode getRoleUserInfoByHeroId(int _HeroId)
	{
		JSONNode _Data = root().getData("sg_hero", _HeroId.ToString());
		return _Data ?? new JSONClass();
	}

	// Lowest quality, then strength level, first (M_Refine's order for automatic picks).
	public static List<Hero> sortFunction(List<Hero> _List)
	{
		if (_List != null) {
			_List.Sort(new M_Refine.HeroSort());
		}
		return _List;
	}

	public static List<Goods> goodsListSort(List<Goods> _List, int _Mode, bool _P2 = false)
	{
		if (_List != null) {
			_List.Sort(new M_Refine.GoodSort());
		}
		return _List;
	}

	// Icon frame by colour: "props_" + colour, as M_CommonIconSelect.setInfoByGoods names it.
	public static string getIconBgByStar(int _Color)
	{
		return "props_" + _Color;
	}

	public static string getEquipIconBgSprite(int _Star)
	{
		return "props_" + _Star;
	}

	// The names and colours below are not given by any first-commit line.
	public static string getIconBgByStar2(int _Color)
	{
		return string.Empty;
	}

	public static string getIconBgByStar3(int _Color)
	{
		return string.Empty;
	}

	public static string getSquadIconBgSpriteName(int _Color)
	{
		return string.Empty;
	}

	public static string getNationSpriteName(int _Nation, int _Stars)
	{
		return string.Empty;
	}

	public static string getGoodTypeLabelByType(int _Type, int _Category)
	{
		return string.Empty;
	}

	public static string getTextColorBgStar(int _Color)
	{
		return string.Empty;
	}

	public static Color getTextColorBgStar2(int _Color)
	{
		return Color.white;
	}

	public static string getUserIconBgColor(int _Gender)
	{
		return string.Empty;
	}

	public static string getUserIconSpriteName(int _Gender)
	{
		return string.Empty;
	}

	public static string getUserNameColor(int _Gender)
	{
		return string.Empty;
	}

	public static string getUserTextureName(int _Gender)
	{
		return string.Empty;
	}
}
