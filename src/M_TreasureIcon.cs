/*
 * Fills one icon from an item row and routes its tap to the treasure hub model: a piece (type 2)
 * opens the piece popup, and any other type selects the treasure at its index.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One icon: type 1 is a treasure in the hub's icon scroll, type 2 a piece on a plate with the
/// number held.
/// </summary>
public class M_TreasureIcon : ModelBase
{
	public V_TreasureIcon Viewer;
	public C_TreasureIcon Controler;
	public int Num;

	private JSONNode info;
	private int index;
	private int type;

	public void init ()
	{
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_IconBtn_click",new EventData(this,null)));
	}

	public void setInfo (JSONNode _info,int _index,int _type)
	{
		info = _info;
		index = _index;
		type = _type;
		Viewer.Icon.spriteName = info["icon1"];
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(info["color"].AsInt);
		bool isPiece = type == 2;
		// Reset before summing, so calling setInfo again does not add to the old total; stacks of
		// 3 and 2 of the item give 5.
		Num = 0;
		if(isPiece){
			foreach(Goods g in _root.BagDataInc.getGoodsByItemId(info["id"].AsInt)){
				Num += g.getCount();
			}
			Viewer.Num.text = Num.ToString();
			Viewer.RedDot.SetActive(false);
		}else{
			Viewer.RedDot.SetActive(_root.combineInfo.isHasCanCombineByTreasureId(info["id"]));
		}
		Viewer.Num.gameObject.SetActive(isPiece);
		Viewer.NumBg.gameObject.SetActive(isPiece);
	}

	public void on_IconBtn_click (EventData e)
	{
		M_Treasure treasure = _root.MVCManagerInc.get_model("C_Treasure") as M_Treasure;
		// If no hub model is found, the tap does nothing.
		if(treasure == null) return;
		if(type == 2){
			treasure.showPieceInfo(info);
		}else{
			treasure.selectTreasure(index);
		}
	}
}
