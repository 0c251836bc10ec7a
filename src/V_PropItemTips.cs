/*
 * References for an item tips popup: two close triggers, the icon, name, intro and count, plus a
 * scrolling grid cloned from IconTrsf.
 */
using UnityEngine;

public class V_PropItemTips : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public UISprite	Icon;
	public UISprite IconBg;
	public UILabel Intro;
	public UILabel Name;
	public UILabel Num;
	public UIAtlas[] Atlas;
	public GameObject SuitEffect;
	public Transform TextSV;
	public UISprite Bg;
	public GameObject SVCollider;
	
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform IconTrsf;
}
