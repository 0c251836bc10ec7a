using SimpleJSON;

/// <summary>
/// Builds FashionData from a costume's goods or its sg_dress row. Costume texts hold one entry per
/// gender, "a|X,b|Y": gender 0 takes the second entry (as HeroIconUtil splits them).
/// </summary>
public static class FashionDao
{
	public static FashionData getFashionByGoods(Goods _Good)
	{
		FashionData _Ret = new FashionData();
		_Ret.Name = byGender(_Good.getName());
		_Ret.SmallIcon = byGender(_Good.getSmallIcon());
		_Ret.BoundAttr = HeroUtil.calculate_equip_strength_wash_bouns(_Good);
		return _Ret;
	}

	public static FashionData getFashionByJSON(JSONNode _Row)
	{
		FashionData _Ret = new FashionData();
		_Ret.Data = _Row;
		_Ret.Name = byGender(_Row["name"].Value);
		_Ret.SmallIcon = byGender(_Row["icon1"].Value);
		_Ret.BoundAttr = string.Empty;
		return _Ret;
	}

	private static string byGender(string _Str)
	{
		if (string.IsNullOrEmpty(_Str) || _Str.IndexOf('|') < 0) {
			return _Str;
		}
		string[] _Entries = _Str.Split(',');
		int _Gender = SceneConfig.instance()._root.UserInfo["gender"].AsInt;
		string _Entry = _Entries[_Gender == 0 && _Entries.Length > 1 ? 1 : 0];
		return _Entry.Substring(_Entry.IndexOf('|') + 1);
	}
}
