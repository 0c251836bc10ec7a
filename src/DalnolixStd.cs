using System.Collections.Generic;

/// <summary>
/// Small standard helpers.
/// </summary>
public static class DalnolixStd
{
	public static List<string> string_split(string _Str, string _Sep)
	{
		return new List<string>(_Str.Split(new string[] { _Sep }, System.StringSplitOptions.None));
	}

	/// <summary>
	/// A random int from min to max, both included.
	/// </summary>
	public static int rand_int(int _Min, int _Max)
	{
		return UnityEngine.Random.Range(_Min, _Max + 1);
	}
}
