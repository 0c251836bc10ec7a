/*
 * Widget references for a hero drop-source popup: item icon, name, description, stars and a
 * scrollable grid of drop entries.
 */
using UnityEngine;

public class V_HeroPointDrop : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;

	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Des;
	public UILabel Stars;
	public MVCEventTrigger PropBtn;

	public UIScrollView DropScrollView;
	public UIGrid DropGrid;
	public Transform DropItem;
}
