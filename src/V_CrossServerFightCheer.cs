/*
 * Cheer popup widget references, with no logic.
 */
using UnityEngine;

public class V_CrossServerFightCheer : MonoBehaviour {
	public MVCEventTrigger cancel;
	public MVCEventTrigger[] choicePoint;
	public MVCEventTrigger close;
	public MVCEventTrigger confirm;
	public UILabel costMoney;
	public UILabel getMoney;
	public UILabel getShengwang;
	public UISprite[] headPic;
	public UILabel[] level;
	/// <summary>
	/// 'new' hides Object.name, so through this type name gives this label array, not the object's
	/// name.
	/// </summary>
	public new UILabel[] name;
	public UILabel[] serverID;
	public UILabel[] strength;
}
