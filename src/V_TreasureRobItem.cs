/*
 * Rob row references; Icons and IconBgs need three entries, as M_TreasureRobItem indexes slots 0
 * to 2.
 */
using UnityEngine;

public class V_TreasureRobItem : MonoBehaviour
{
	public MVCEventTrigger RobBtn;
	public MVCEventTrigger RobTenBtn;
	public UILabel Level;
	public UILabel Name;
	public UILabel Probability;
	public UISprite[] Icons;
	public UISprite[] IconBgs;
}
