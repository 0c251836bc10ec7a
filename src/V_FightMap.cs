/*
 * Inspector references for the fight map: its points, background textures and rain object.
 */
using UnityEngine;

public class V_FightMap : ViewBase
{	
	public Transform[] Point;
	
	public UITexture[] BackGroundPic;

	public Transform Rain;
}
