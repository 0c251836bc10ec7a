/*
 * One reward entry in the search result list: init fetches _root, setInfo fills the name, count,
 * icon and border from the bag data, and destroy removes the GameObject immediately.
 */
using UnityEngine;
using SimpleJSON;

public class SearchTreasureRewardItem : MonoBehaviour {

	public UILabel Name;
	public UILabel Count;
	public UISprite Icon;
	public UISprite IconBorder;

	public MainCore _root;

	public SearchTreasureRewardItem()
	{

	}

	public void init()
	{
		_root = SceneConfig.instance()._root;
	}

	public void setInfo(string _id, string _count)
	{
		JSONNode itemData = _root.BagDataInc.getItemInfoById(_id);

		// Unknown ids leave all four widgets unchanged, Count included.
		if (itemData != null)
		{
			int color = itemData["color"].AsInt;
			string itemName = _root.getTextColorByStars(color) + itemData["name"].Value;
			string iconName = itemData["icon1"].Value;
			string borderName = HeroUtil.getIconBgByStar(color);

			Name.text = itemName;
			Count.text = _count;
			Icon.spriteName = iconName;
			IconBorder.spriteName = borderName;
		}
	}

	public void destroy()
	{
		GameObject.DestroyImmediate(this.gameObject);
	}
}
