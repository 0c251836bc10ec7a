/*
 * Soul icon widget references. 'new' makes name this label and hides the object's name.
 */
using UnityEngine;

public class V_Soul : MonoBehaviour
{
	public UILabel Level;
	public new UILabel name;
	public UISprite Pic;
	public MVCEventTrigger PicClick;
	public UISprite SelectedBg;
	public UISprite SoulBg;
}
