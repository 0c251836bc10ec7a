/*
 * Sprites and label for one VIP level row; VipLevel1 is shown only for levels 10 and up.
 */
using UnityEngine;

public class V_VipLevelDes : MonoBehaviour
{
	public UISprite VipLevel;
	public UISprite VipLevel1;
	public UILabel LevelDes;
}
