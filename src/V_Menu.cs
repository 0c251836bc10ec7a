/*
 * View references for the menu: indexed buttons, reward panel controls, the card id label, a
 * reward prefab and the sound toggle sprites.
 */
using UnityEngine;

public class V_Menu : MonoBehaviour {

	public MVCEventTrigger[] ListBtn;
	public MVCEventTrigger HideBtn;
	public MVCEventTrigger ExcuteBtn;
	public MVCEventTrigger ExchangeBtn;
	public UIPanel Star_Reward;
	public UIPanel Announcement;
	public UILabel cardid;
	public Transform SignInRewardMC;
	
	public UISprite BgMusic;
	public UIButton BgMusicButton;
	public UISprite BgSoundEffect;
	public UIButton BgSoundEffectButton;
}
