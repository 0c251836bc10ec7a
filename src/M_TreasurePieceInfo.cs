/*
 * Fills the piece popup from the item's table row, found by the id of the node passed in, and
 * hides it on a close, background or raid tap.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Piece detail popup: the piece, how many are held, and the raid button.
/// </summary>
public class M_TreasurePieceInfo : ModelBase
{
	public V_TreasurePieceInfo Viewer;
	public C_TreasurePieceInfo Controler;

	public void init ()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.RobBtn.onClick.Add(new EventDelegate(this,"on_RobBtn_click",new EventData(this,null)));
	}

	public void setInfo (JSONNode info)
	{
		// Only info's id is read here; the name, icon, intro and color all come from this row.
		JSONNode row = _root.BagDataInc.getItemInfoById(info["id"]);
		int color = row["color"].AsInt;
		Viewer.Icon.spriteName = row["icon1"];
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
		Viewer.Name.text = _root.getTextColorByStars(color) + (string)row["name"];
		Viewer.Intro.text = row["intro"];
		// Sums every bag stack of the item, as the icon does, so stacks of 4 and 1 show 5.
		int num = 0;
		foreach(Goods g in _root.BagDataInc.getGoodsByItemId(row["id"].AsInt)){
			num += g.getCount();
		}
		Viewer.Nums.text = num.ToString();
	}

	public void on_CloseBtn_click (EventData e)
	{
		Viewer.gameObject.SetActive(false);
	}

	public void on_RobBtn_click (EventData e)
	{
		// openRobList then uses the pieceItemInfo the hub stored when it opened this popup.
		Viewer.gameObject.SetActive(false);
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).openRobList();
	}
}
