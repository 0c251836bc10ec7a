using SimpleJSON;

/// <summary>
/// A costume as shown: name, small icon and bonus text for the player's gender.
/// </summary>
public class FashionData
{
	public JSONNode Data;
	public string Name;
	public string SmallIcon;
	public string BoundAttr;

	public string getFashionName()
	{
		return Name;
	}

	public string getSmallIcon()
	{
		return SmallIcon;
	}

	public string getBoundAttr()
	{
		return BoundAttr;
	}
}
