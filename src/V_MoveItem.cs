using UnityEngine;
using SimpleJSON;
/// <summary>
/// One row of the relocation list.
/// </summary>
public class V_MoveItem : MonoBehaviour {
	//	迁 移 项 目
	public MVCEventTrigger iconBtn;
	public UISprite icon;
	public UILabel timeLabel;
	public UILabel level;
	public UILabel label;
}
