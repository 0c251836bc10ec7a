/*
 * Holds the scene references the activity model reads: thirteen buttons whose clicks it binds,
 * top-bar labels, a badge object per activity, and arrays used to grey locked activities.
 */
using UnityEngine;

public class V_Activity : MonoBehaviour
{
	public V_Activity()
	{
	}

	public MVCEventTrigger PlunderBtn;

	public MVCEventTrigger ArenaBtn;

	public MVCEventTrigger MineBtn;

	public MVCEventTrigger DragonPearlBtn;

	public MVCEventTrigger BloodyPalaceBtn;

	public MVCEventTrigger FightingBtn;

	public MVCEventTrigger AttackOnMonsterBtn;

	public MVCEventTrigger LeiTaiPKBtn;

	public MVCEventTrigger EliteCopyBtn;

	public MVCEventTrigger ActivityCopyBtn;

	public MVCEventTrigger CampBattleBtn;

	public MVCEventTrigger CrossServerFightBtn;

	public MVCEventTrigger RebelBossBtn;

	public UILabel FightValue;

	public UILabel SilverValue;

	public UILabel GoldValue;

	public GameObject ArenaRed;

	public GameObject TreasureRed;

	public GameObject MineRed;

	public GameObject BloodyPalaceRed;

	public GameObject FightingRed;

	public GameObject AttackOnMonsterRed;

	public GameObject LeiTaiPKRed;

	public GameObject EliteCopyRed;

	public GameObject ActivityCopyRed;

	public GameObject CampBattleRed;

	public GameObject CrossServerFightRed;

	public GameObject RebelBossRed;

	/// <summary>
	/// Indexed by position in SceneConfig activityIds, as is AllActivityRedDot, so each needs at
	/// least that many entries.
	/// </summary>
	public UISprite[] AllActivityPics;

	public GameObject[] AllActivityRedDot;

	public UISprite[] MiMiYunShus;

	public Transform ScrollObj;
}
