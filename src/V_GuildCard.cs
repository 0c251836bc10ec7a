/*
 * Widget references for a guild card: name, blood bar, win rounds and head image.
 */
using UnityEngine;

public class V_GuildCard : MonoBehaviour {

	public UILabel Name;

    public UISprite BloodMc;

    public UILabel WinRoundNum;

    public SpriteRenderer HeadTexture;
	
}
