/*
 * Inspector references for a reward icon: the click trigger, sprites, labels, atlases, tag and
 * suit effect.
 */
using UnityEngine;

public class V_CommonIcon : MonoBehaviour {
	public MVCEventTrigger IconBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public UISprite IconBg2;
	public UILabel Nums;
	public UILabel Name;
	public UIAtlas[] Atlas;
	public UISprite Tag;
	public GameObject SuitEffect;
	public UISprite Bg;
}
