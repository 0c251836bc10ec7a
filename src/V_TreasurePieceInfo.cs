/*
 * Piece info panel: close, background and rob buttons plus icon and text labels.
 */
using UnityEngine;

public class V_TreasurePieceInfo : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
 	public MVCEventTrigger BgBtn;
 	public MVCEventTrigger RobBtn;
 	public UISprite Icon;
 	public UISprite IconBg;
 	public UILabel Name;
 	public UILabel Intro;
 	public UILabel Nums;
}
