/*
 * Holds widget references for the guild build screen: close and build buttons with gray tints;
 * contribution and currency labels; guild level, experience and next-level labels; reward box
 * labels with open and closed buttons and effects; build progress; and reward panel Transforms.
 */
using UnityEngine;

// auto generator
public class V_GuildBuild : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public UILabel PersonalContribute;
	public UILabel Coin;
	public UILabel Gold;
	public UILabel FightValue;
    public MVCEventTrigger[] Btns;

    public GrayColor[] BtnColors;

    public UILabel GuildLv;
    public UILabel BulidExp;
    public UILabel NextLevelNeed;
    public UILabel BuildDynamic;
   

    public UISprite GuildExpPic;
    public UILabel[] RewardBoxScores;
    public MVCEventTrigger[] Box_Open;
    public MVCEventTrigger[] Box_Close;
    public GameObject[] BoxEffects;
    public UISprite BuildProgressPic;
    public UILabel CurrentBuild;
    public UILabel TodayBuildPerson;

    public Transform ShowBoxRewardPanelTrsf;

    public Transform SignRewardPanel;
}
