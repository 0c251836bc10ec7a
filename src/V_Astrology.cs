/*
 * Holds references set in the Unity Inspector for an astrology screen. These include currency and
 * power labels, instruction and reward panels with their buttons, sprite and label arrays, five
 * numbered popups, a scroll view with an item transform, fee labels and atlases. It has no
 * behaviour of its own; other code reads and wires these fields.
 */
using UnityEngine;

public class V_Astrology : MonoBehaviour 
{

	public UILabel 			Copper;
	public UILabel 			Gold;
	public UILabel 			Power;
	
	public MVCEventTrigger 	InstructionBtn;
	public MVCEventTrigger 	HideBtn;
	public MVCEventTrigger 	RewardBtn;

	public GameObject		InstructionPanel;
	public GameObject		RewardPanel;

	public MVCEventTrigger	FreshBtn;
	public MVCEventTrigger	CloseRewardBtn;
	
	public UILabel	curStars;
	public UILabel	RewardStars;
	public UILabel	Free_refresh;
	public UILabel AstrologyNum;
	public UISprite[] starMap;
	public UISprite[] asterMap;
	public UIPanel Bar;
	public UISprite[] tween;
	public UISprite[] tween2;
	public MVCEventTrigger[] asterBtn;
	public UILabel label;
	public GameObject[] star_reward;
	public UILabel[] reward_name;
	public UILabel[] reward_stars;
	public UILabel[] recive;
	public UILabel stars;
	public UILabel leaveNum;
	public UISprite[] Map;
	public UISprite[] Bg;
	public MVCEventTrigger[] IconBtn;
	
	public MVCEventTrigger accept;
	
	public MVCEventTrigger 	acceptBtn;
	public MVCEventTrigger rewardrefreshBtn;
	public MVCEventTrigger promoteBtn;
	public MVCEventTrigger closeBtn;
	
	public GameObject windowInfo;
	
	public UILabel remainNum;
	
	public GameObject refreshObj;
	public GameObject promoteObj;

	/// <summary>
	/// Popups 1 to 4 each have one trigger; popups 4 and 5 also have confirm and cancel triggers,
	/// and popup 5 adds a close trigger and a label.
	/// </summary>
	public GameObject tankuang1;
	public GameObject tankuang2;
	public GameObject tankuang3;
	public GameObject tankuang4;
	public GameObject tankuang5;

	public MVCEventTrigger tankuang1btn;
	public MVCEventTrigger tankuang2btn;
	public MVCEventTrigger tankuang3btn;
	public MVCEventTrigger tankuang4btn;
	public MVCEventTrigger tankuang4certain;
	public MVCEventTrigger tankuang4cancel;
	public MVCEventTrigger tankuang5certain;
	public MVCEventTrigger tankuang5cancel;
	public MVCEventTrigger tankuang5close;
	public UILabel tankuang5label;

	public GameObject body;
	public MVCEventTrigger close_body_btn;

	public Transform ScrollView;
	public Transform Item;
	public UISprite[] shineKuang;

	public UILabel RefreshFee;
	public UILabel RefreshAstroFee;

	public Transform SignInRewardPanelTrsf;

	public UIAtlas[] Atlas;
	public UIAtlas HeroBgAtlas;
}
