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
			float _Value = _Level < 0 ? int.Parse(_Row[2]) * 0.01f : rowValue(_Row, _Level);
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

	// An abilitydata row's value at strength level _Level: base + grow * 0.01 * level.
	private static float rowValue(string[] _Row, int _Level)
	{
		return int.Parse(_Row[1]) + (_Row.Length > 2 ? int.Parse(_Row[2]) * 0.01f * _Level : 0f);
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

	// Stat types as abilitydata, herogrowdata and destiny rows number them (M_HeroPeiYang, M_Destiny).
	private const int HP = 1, DEF = 4, MDEF = 5, ATK = 9;

	// A stat of an sg_hero row at strength level _Lv and forward level _Fw: base plus the growth of
	// each level past 1 (attack has no growth column: the hero's quality stands for it), and each
	// forward level adds a tenth.
	private static int levelStat(JSONNode _Row, int _Type, int _Lv, int _Fw)
	{
		string[] _Cols = _Type == HP ? new string[] { "healthfactor1", "healthfactor2" } : _Type == DEF ? new string[] { "physicaldefensebase", "physicaldefensegrow" }
			: _Type == MDEF ? new string[] { "magicaldefensebase", "magicaldefensegrow" } : new string[] { "attackbase", "quality" };
		return (int)((_Row[_Cols[0]].AsFloat + _Row[_Cols[1]].AsFloat * Mathf.Max(_Lv - 1, 0)) * (10 + _Fw) / 10f);
	}

	// Sum of the [type, value] rows of _Type (herogrowdata, destinydata, wash data).
	private static float rowsSum(string[][] _Rows, int _Type, int _Col)
	{
		float _Sum = 0f;
		foreach (string[] _Row in _Rows) {
			if (_Row.Length > _Col && _Row[0] == _Type.ToString()) {
				_Sum += float.Parse(_Row[_Col]);
			}
		}
		return _Sum;
	}

	private static string[][] rows(JSONNode _Data)
	{
		return _Data != null && _Data.Count > 0 ? StringUtil.jsonArr2Str(_Data.AsArray) : new string[0][];
	}

	// The bonus of _Type that the bag goods named by [item, goods id] rows give at their strength
	// level (rowValue, as bounsText counts it) with their wash values.
	private static float goodsAdds(JSONNode _Data, int _Type)
	{
		float _Sum = 0f;
		foreach (string[] _Entry in rows(_Data)) {
			Goods _Good = _Entry.Length > 1 ? root().BagDataInc.getGoodsById(int.Parse(_Entry[1])) : null;
			if (_Good == null) {
				continue;
			}
			foreach (string[] _Row in ability(_Good)) {
				if (_Row[0] == _Type.ToString()) {
					_Sum += rowValue(_Row, _Good.getStrengthlevel());
				}
			}
			_Sum += rowsSum(StringUtil.str2Array(_Good.getWashdata()), _Type, 1);
		}
		return _Sum;
	}

	// _Current false takes the sg_hero row that heroevolution names for the forward level (the
	// stage reached by an advance) instead of the loaded one. Training (herogrowdata), destiny,
	// equipment and treasures add; the awakening level's sg_fate abilitydata adds hundredths of a
	// percent (heroAdvanceSuccess shows them / 100 + "%"); a table hero (no user record) is not awakened,
	// though getFateLevel gives it "1". sg_profit holds no bonus for the lineup.
	private static int caculate(Hero _Hero, int _Type, bool _Current)
	{
		JSONNode _Row = _Hero.SampleData;
		string[][] _Evolution = StringUtil.str2Array(_Hero.getHeroevolution());
		if (!_Current && _Hero.getForwardlevel() < _Evolution.Length) {
			_Row = root().getData("sg_hero", _Evolution[_Hero.getForwardlevel()][1]) ?? _Row;
		}
		float _Value = levelStat(_Row, _Type, _Hero.getStrengthlevel(), _Hero.getForwardlevel());
		_Value += rowsSum(_Hero.getHeroGrowData(), _Type, 1) + getDestinyAdds(_Hero.getDestinydata(), _Type);
		_Value += goodsAdds(_Hero.getEquipdata(), _Type) + goodsAdds(_Hero.getTreasuredata(), _Type);
		JSONNode _Fate = _Hero.BackData == null ? null : root().getData("sg_fate", _Hero.getFateLevel());
		if (_Fate != null) {
			_Value *= 1f + rowsSum(StringUtil.str2Array(_Fate["abilitydata"].Value), _Type, 1) / 10000f;
		}
		return (int)_Value;
	}

	public static int caculate_atk(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return caculate(_Hero, ATK, _Current);
	}

	public static int caculate_def(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return caculate(_Hero, DEF, _Current);
	}

	public static int caculateMagicDef(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return caculate(_Hero, MDEF, _Current);
	}

	public static int caculate_hp(Hero _Hero, List<Hero> _Lineup, bool _Current = true)
	{
		return caculate(_Hero, HP, _Current);
	}

	// The advance screen's columns: the row's stat at strength level _CurrentLv and forward level _NextLevel.
	public static int getHeroBaseAtk(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return levelStat(_Hero.SampleData, ATK, _CurrentLv, _NextLevel);
	}

	public static int getHeroBaseDef(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return levelStat(_Hero.SampleData, DEF, _CurrentLv, _NextLevel);
	}

	public static int getHeroBaseMdef(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return levelStat(_Hero.SampleData, MDEF, _CurrentLv, _NextLevel);
	}

	public static int getHeroBaseHP(Hero _Hero, int _CurrentLv, int _NextLevel, bool _IsLead)
	{
		return levelStat(_Hero.SampleData, HP, _CurrentLv, _NextLevel);
	}

	// destinydata holds [type, value] totals, as the destiny screen's bottom row shows them.
	public static float getDestinyAdds(JSONNode _DestinyData, int _Type)
	{
		return rowsSum(rows(_DestinyData), _Type, 1);
	}

	// dressdata rows name the worn costume's bag goods (HeroIconUtil): its bonus of _Type.
	public static float getDressAdds(JSONNode _DressData, int _Type)
	{
		return goodsAdds(_DressData, _Type);
	}

	// Called after the hero list loads or changes; nothing reads MainCore.TalentNationArray, which it
	// would fill, so there is nothing to compute.
	public static void CalcTalentNationInfo()
	{
	}

	// Exp from _Level to the next: column "lv" + (_Level + 1) of the sg_levelup row of the hero's
	// type, as the equipment curves are read (M_EquipStrength); 0 past the last column.
	public static int strengthNeedExp(int _Type, int _Nation, int _Level)
	{
		JSONNode _Row = root().getData("sg_levelup", _Type.ToString());
		return _Row == null || _Level >= _Row["maxlevel"].AsInt ? 0 : _Row["lv" + (_Level + 1)].AsInt;
	}

	// The level that the hero's exp plus _Exp reaches, spending each level's need in turn.
	public static int getHeroNextLvByUseExp(Hero _Hero, int _Exp)
	{
		int _Lv = _Hero.getStrengthlevel();
		int _Left = _Hero.getStrengthexp() + _Exp;
		int _Need;
		while ((_Need = strengthNeedExp(_Hero.getType(), _Hero.getNation(), _Lv)) > 0 && _Left >= _Need) {
			_Left -= _Need;
			_Lv++;
		}
		return _Lv;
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

	// Second frame layer over props_N (M_CommonIcon.setIconBg2).
	public static string getIconBgByStar2(int _Color)
	{
		return "propsbg_" + _Color;
	}

	// The card frame of the shop's drawn heroes (M_ShopCard).
	public static string getIconBgByStar3(int _Color)
	{
		return "cardbg_" + _Color;
	}

	// The hero frames by rank that MainCore.getHeroIconBgSpriteByStars names.
	public static string getSquadIconBgSpriteName(int _Color)
	{
		return root().getHeroIconBgSpriteByStars(Mathf.Clamp(_Color, 0, 7));
	}

	// Nation icon; heroes above four stars take the senior variant (their senior frame, M_GeneralsAdvanced).
	public static string getNationSpriteName(int _Nation, int _Stars)
	{
		return "nation_" + _Nation + (_Stars > 4 ? "_s" : string.Empty);
	}

	// Equipment categories 1-4 are weapon, armour, helm and boots (Hero.setEquipInfo, sg_item); type 11 is a treasure.
	public static string getGoodTypeLabelByType(int _Type, int _Category)
	{
		string[] _Equips = { "Weapon", "Armour", "Helm", "Boots" };
		if (_Type == 1 && _Category >= 1 && _Category <= _Equips.Length) {
			return _Equips[_Category - 1];
		}
		return _Type == 11 ? "Treasure" : string.Empty;
	}

	// Name colours by colour rank, white to orange as M_HeroJueXing's probability colours run, then red.
	private static string[] TextColors = { "ffffff", "ffffff", "B7F12D", "00E6F0", "F63ECE", "ED8C0C", "ff0000" };

	private static string textColor(int _Color)
	{
		return TextColors[Mathf.Clamp(_Color, 0, TextColors.Length - 1)];
	}

	public static string getTextColorBgStar(int _Color)
	{
		return "[" + textColor(_Color) + "]";
	}

	public static Color getTextColorBgStar2(int _Color)
	{
		int _Rgb = System.Convert.ToInt32(textColor(_Color), 16);
		return new Color((_Rgb >> 16) / 255f, (_Rgb >> 8 & 255) / 255f, (_Rgb & 255) / 255f);
	}

	// The lord hero of a gender: male (1) 20001, female 20002 (BattleDecode's lord heads).
	private static JSONNode lord(int _Gender)
	{
		return root().getData("sg_hero", _Gender == 1 ? "20001" : "20002") ?? new JSONClass();
	}

	public static string getUserIconBgColor(int _Gender)
	{
		return getIconBgByStar(lord(_Gender)["color"].AsInt);
	}

	public static string getUserIconSpriteName(int _Gender)
	{
		return lord(_Gender)["headpic"].Value;
	}

	public static string getUserNameColor(int _Gender)
	{
		return getTextColorBgStar(lord(_Gender)["color"].AsInt);
	}

	public static string getUserTextureName(int _Gender)
	{
		return lord(_Gender)["quanjiangpic2"].Value;
	}
}
