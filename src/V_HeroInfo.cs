/*
 * Widget references for the hero detail panel, with no logic of its own. It groups action buttons
 * (replace, awaken, forward, strengthen, skill change, put down, unlock, train), a star row and
 * evolution grid, skill and intro labels, stat labels and camp icons. Any code reading these
 * fields depends on them being assigned on the prefab, since nothing here fills them.
 */
using UnityEngine;

public class V_HeroInfo : MonoBehaviour {
	public UITexture RoleIcon;
	public UISprite RoleIconBg;

	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ReplaceBtn;
	public MVCEventTrigger AwakeBtn;
	public MVCEventTrigger ForwardBtn;
	public MVCEventTrigger StrengthBtn;
	public MVCEventTrigger ChangeSkillBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger ReplaceHuobanBtn;
	public MVCEventTrigger PutdownBtn;
	public MVCEventTrigger UnlockBtn;

    public MVCEventTrigger TrainBtn;

	public UILabel UnlockBtnLabel;
	public GameObject[] stars;
	public UIGrid StarGrid;
	public UITable Table;
	public UISprite SkillBg;
	public UISprite JibanBg;
	public UISprite TalentBg;
	public UISprite IntroBg;
	
	public UILabel HeroName;
	public UILabel HeroQuality;
	public UILabel HeroLv;
	public UILabel StrengthLv;

	public GameObject HeroEvolutionPanel;
	public Transform HeroEvolutionTrsf;
	public UIGrid HeroEvoGrid;

	public UILabel NormalSkilIntro;
	public UILabel AngrySkilIntro;
	public UILabel HeroIntro;

    public UILabel RampageSkillIntro;
    public GameObject RampageSkillObj;

	public UILabel Command;
	public UILabel Force;
	public UILabel Wisdom;
	public UILabel Heath;

	public UILabel Attack;
	public UILabel Physicaldefense;
	public UILabel Magicaldefense;

	public UILabel Talent;
	public UILabel Jiban;
    public GameObject StarHeroIconObj;
    public UISprite PedestalPic;
    public GameObject CampIconObj;
    public GameObject[] CampIconObjs;
    public UIScrollView ScrollView;
}
