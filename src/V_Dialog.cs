/*
 * Inspector references for a two-sided dialog: a portrait and name on each side, the text body and
 * a button.
 */
using UnityEngine;

public class V_Dialog : ViewBase
{
	public Transform LeftMc;
	public SpriteRenderer LeftHeadTexture;
	public UILabel LeftTxt;
	public Transform RightMc;
	public SpriteRenderer RightHeadTexture;
	public UILabel RightTxt;
	public UILabel Content;
	public MVCEventTrigger VButton;
	public Transform ASource;
}
