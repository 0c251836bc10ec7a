using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

/// <summary>
/// String helpers: language-coded text, time formats, "a|b|c,d|e|f" lists and reward strings.
/// </summary>
public static class StringUtil
{
	// The tip of entries that are closed for maintenance; no sg_code row holds it.
	public static string maintenanceCode = "This feature is under maintenance. Please try again later.";

	private static MainCore root()
	{
		return SceneConfig.instance()._root;
	}

	public static string formatString(int _Code, params object[] _Args)
	{
		return string.Format(root().getLanguageByCode(_Code), _Args);
	}

	public static void showSystemTip(int _Code)
	{
		SceneConfig.instance().show_systemTips(root().getLanguageByCode(_Code));
	}

	// Copper from 100000 up in units of 10000, floored, as ActivityCopyInfoItem shows large values.
	public static string copperTranslate(string _Copper)
	{
		double _Value;
		if (!double.TryParse(_Copper, out _Value) || _Value < 100000) {
			return _Copper;
		}
		return Math.Floor(_Value / 10000) + "W";
	}

	/// <summary>
	/// The price of the _Nth purchase times _Count: gold is one price, or a list with one price per
	/// purchase whose last entry holds for later purchases.
	/// </summary>
	public static int disaposeShopGoodPrice(string _Gold, int _Nth, int _Count)
	{
		string[] _Prices = _Gold.Split(new char[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
		if (_Prices.Length == 0) {
			return 0;
		}
		return int.Parse(_Prices[Mathf.Clamp(_Nth, 1, _Prices.Length) - 1]) * _Count;
	}

	public static int getModelNeedLevelById(string _Id)
	{
		JSONNode _Data = root().getData("sg_switch", _Id);
		return _Data == null ? 0 : _Data["needlevel"].AsInt;
	}

	/// <summary>
	/// Seconds as hh:mm:ss.
	/// </summary>
	public static string getFormatTime(int _Sec)
	{
		if (_Sec < 0) {
			_Sec = 0;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", _Sec / 3600, _Sec / 60 % 60, _Sec % 60);
	}

	public static string getFormatTimeCN(int _Sec)
	{
		return getFormatTime(_Sec);
	}

	public static string getFormatTimeCN1(int _Sec)
	{
		return getFormatTime(_Sec);
	}

	// A unix timestamp (an activity's start or end) as server-time month, day and clock.
	public static string getFormatTimeCN2(int _Time)
	{
		return DateTimeUtil.time_to_string_e8_short(_Time);
	}

	// A unix timestamp (when an elite stage was passed) as server-time date and clock.
	public static string getFormatTimeCN3(int _Time)
	{
		return DateTimeUtil.time_to_string_e8(_Time);
	}

	/// <summary>
	/// Rows split on ',' and fields on '|'; null or empty gives no rows.
	/// </summary>
	public static string[][] str2Array(string _Str)
	{
		if (string.IsNullOrEmpty(_Str)) {
			return new string[0][];
		}
		string[] _Rows = _Str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		string[][] _Ret = new string[_Rows.Length][];
		for (int i = 0; i < _Rows.Length; i++) {
			_Ret[i] = _Rows[i].Split('|');
		}
		return _Ret;
	}

	public static string[][] jsonArr2Str(JSONArray _Arr)
	{
		string[][] _Ret = new string[_Arr.Count][];
		for (int i = 0; i < _Arr.Count; i++) {
			JSONNode _Row = _Arr[i];
			_Ret[i] = new string[_Row.Count];
			for (int j = 0; j < _Row.Count; j++) {
				_Ret[i][j] = _Row[j].Value;
			}
		}
		return _Ret;
	}

	/// <summary>
	/// Keeps the first row for each id (field 1), e.g. evolution rows [level, heroId].
	/// </summary>
	public static ArrayList RemoveRepeater(string[][] _Rows)
	{
		ArrayList _Ret = new ArrayList();
		List<string> _Ids = new List<string>();
		foreach (string[] _Row in _Rows) {
			if (!_Ids.Contains(_Row[1])) {
				_Ids.Add(_Row[1]);
				_Ret.Add(_Row);
			}
		}
		return _Ret;
	}

	/// <summary>
	/// Copies every key of _From into _To.
	/// </summary>
	public static void updateJsonNode(JSONClass _From, JSONNode _To)
	{
		if (_From == null || _To == null) {
			return;
		}
		foreach (KeyValuePair<string, JSONNode> _KV in _From) {
			_To[_KV.Key] = _KV.Value;
		}
	}

	/// <summary>
	/// A copy ordered by "state" (stable), as the gift lists show them.
	/// </summary>
	public static List<JSONNode> sortRebelBossGiftItemByState(JSONArray _Arr)
	{
		return _Arr.Childs.OrderBy(_N => _N["state"].AsInt).ToList();
	}

	/// <summary>
	/// Currency icons by resource id (the ids and icons of M_Astrology's reward list).
	/// </summary>
	public static string getRescourceIcon(string _Type)
	{
		switch (_Type) {
		case "0": return "yinbi_xiao";
		case "1": return "jinbi_xiao";
		case "3": return "jianghun";
		case "4": return "soul_jade";
		case "5": return "tili_zhong";
		case "6": return "naili_zhong";
		case "7": return "shengwang";
		case "9": return "vipicon";
		}
		return string.Empty;
	}

	/// <summary>
	/// Display info of a reward "type|id|count": type 1 currency, 3 item (sg_item), 4 hero
	/// (sg_hero), 5 pet (sg_pet); fields type, color, icon, iconbg, stars, name, count, mInfo.
	/// </summary>
	public static JSONNode getRewardInfo(MainCore _Root, string _Reward)
	{
		string[] _Vec = _Reward.Split('|');
		JSONNode _Ret = new JSONClass();
		_Ret["type"] = _Vec[0];
		_Ret["count"] = _Vec.Length > 2 ? _Vec[2] : string.Empty;
		JSONNode _Info = null;
		string _Icon = "icon1";
		switch (_Vec[0]) {
		case "1":
			int[] _Names = { 10014, 10015, 0, 10017, 10018, 10055, 10056, 10041, 0, 0 };
			int _Id;
			int.TryParse(_Vec[1], out _Id);
			_Ret["color"] = "6";
			_Ret["stars"] = "5";
			_Ret["icon"] = getRescourceIcon(_Vec[1]);
			_Ret["iconbg"] = (_Id >= 5 && _Id <= 7) ? "props_3" : "props_5";
			_Ret["name"] = (_Id >= 0 && _Id < _Names.Length && _Names[_Id] > 0) ? _Root.getLanguageByCode(_Names[_Id]) : string.Empty;
			return _Ret;
		case "3":
			_Info = _Root.BagDataInc.getItemInfoById(_Vec[1]);
			break;
		case "4":
			_Info = _Root.getData("sg_hero", _Vec[1]);
			_Icon = "headpic";
			break;
		case "5":
			_Info = _Root.getData("sg_pet", _Vec[1]);
			break;
		}
		if (_Info != null) {
			_Ret["color"] = _Info["color"].Value;
			_Ret["stars"] = _Info["stars"].Value;
			_Ret["icon"] = _Info[_Icon].Value;
			_Ret["iconbg"] = HeroUtil.getEquipIconBgSprite(_Info["stars"].AsInt);
			_Ret["name"] = _Info["name"].Value;
			_Ret["mInfo"] = _Info;
		}
		return _Ret;
	}

	// The atlas row title of a colour rank.
	public static string getCardNameByStar(int _Star)
	{
		return _Star + "-Star";
	}

	// The colour base under a drawn hero card (M_ShopCard).
	public static string getColorDiByStars(int _Star)
	{
		return "colordi_" + _Star;
	}

	public static string getDiscountPicByCount(int _Count)
	{
		return "discount_" + _Count;
	}

	// The difficulty prefix of a rebel boss's name.
	public static string getRebelBossDiffLv(int _Lv)
	{
		return "Lv." + _Lv + " ";
	}

	// Tag sprite of a hero mark; 0 is the soul (fragment) tag (M_CommonIcon).
	public static string getTagNameByHeromark(int _Mark)
	{
		return "tag_" + _Mark;
	}

	// A VIP level as one sprite.
	public static string getVipBigSpriteNameByVipLevel2(int _Lv)
	{
		return "vip_" + _Lv;
	}

	// One digit of a VIP level: M_VipLevelDes builds levels from 10 up of two of them.
	public static string getVipSmallSpriteNameByVipLevel(int _Lv)
	{
		return "vipnum_" + _Lv;
	}

	/// <summary>
	/// The sg_profit switch values shown: 0 up to MainCore.VersionControl.
	/// </summary>
	public static string getVersionControlIds()
	{
		string _Ids = "0";
		for (int i = 1; i <= root().VersionControl; i++) {
			_Ids += "," + i;
		}
		return _Ids;
	}
}
