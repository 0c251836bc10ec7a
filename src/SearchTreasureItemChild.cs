/*
 * Shows one item icon with a star-colour border and name, and opens a C_PropItemTips popup with
 * the stored item fields when the icon is clicked. init must run first, since it wires the click
 * and fetches _root, which setInfo and the click handler both use.
 */
using UnityEngine;
using SimpleJSON;

public class SearchTreasureItemChild : MonoBehaviour {

	public UISprite Icon;
	public MVCEventTrigger IconBtn;
	public UISprite IconBorder;
	public UILabel Name;

	private MainCore _root;

	private string id;
	private string name;
	private string intro;
	private int stars;
	private int color;
	private string icon;

	public SearchTreasureItemChild()
	{

	}

	public void init()
	{
		IconBtn.onClick.Add(new EventDelegate(this, "icon_on_click", new EventData(this, null)));
		_root = SceneConfig.instance()._root;
	}

	public void setInfo(string id)
	{
		this.id = id;
		JSONNode itemData = _root.BagDataInc.getItemInfoById(id);

		// When the id is not in the bag data, the fields keep their earlier values, so the widgets
		// show whatever was set before.
		if (itemData != null)
		{
			name = itemData["name"].Value;
			intro = itemData["intro"].Value;
			icon = itemData["icon1"].Value;
			stars = itemData["stars"].AsInt;
			color = itemData["color"].AsInt;
		}

		Icon.spriteName = icon;
		IconBorder.spriteName = HeroUtil.getIconBgByStar(color);
		Name.text = _root.getTextColorByStars(color) + name;
	}

	private void icon_on_click()
	{
		JSONNode _data = new JSONClass();
		C_PropItemTips control = new C_PropItemTips();
		_root.MVCManagerInc.add_control("C_PropItemTips", control);

		_data["id"] = id;
		_data["name"] = name;
		_data["intro"] = intro;
		_data["stars"] = stars.ToString();
		_data["icon1"] = icon;
		_data["color"] = color.ToString();
		control.Modeler.setInfo(_data);
	}
}
