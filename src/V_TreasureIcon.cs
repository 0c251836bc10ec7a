/*
 * Treasure icon parts; M_TreasurePlate hides BgBoard, Num and NumBg on its flying clones.
 */
using UnityEngine;

public class V_TreasureIcon : MonoBehaviour
{
	public UISprite Icon;
	public UISprite IconBg;
	public MVCEventTrigger IconBtn;
	public UILabel Num;
	public UISprite NumBg;
	public GameObject BgBoard;
	public GameObject RedDot;
}
