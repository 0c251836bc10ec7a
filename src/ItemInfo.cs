/// <summary>
/// One entry of the atlas screen (a hero or an item row).
/// </summary>
public class ItemInfo
{
	public string id;
	public string name;
	public int color;
	public string headPic;
	public string stars;
	public string type;
	public int heromark;
	public string jiban_ids;
	public bool isHas;
	public int suit_id;
}
