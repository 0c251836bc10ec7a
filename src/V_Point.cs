/*
 * Holds one map point's references, which M_Point.setInfo fills and IconBtn makes clickable.
 */
using UnityEngine;

public class V_Point : MonoBehaviour 
{
	public UISprite Icon;
	public UILabel Name;
	public UISprite Bg;
	
	public MVCEventTrigger IconBtn;
	
	public UISprite[] Stars;
	
	public UIGrid Grid;

	public GameObject NewPointEffect;
	public GameObject BossTag;
}
