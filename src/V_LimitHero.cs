/*
 * Holds the widget references that M_LimitHero reads and writes: activity and countdown labels,
 * cost, the player's rank cells, the instruction panel, and the rank and reward lists. It also
 * holds the main hero carousel and the draw panel with its own three-slot carousel. It has no
 * logic of its own; the model registers handlers on its MVCEventTrigger fields and fills its
 * labels.
 */
using UnityEngine;

public class V_LimitHero:ViewBase
{
    /*上面背景*/
    public UILabel StartTime;
    public UILabel RemainTime;
    public UILabel FreeTime;
    public UILabel GoldCost;
    public MVCEventTrigger OpenInstructionBtn;
    public MVCEventTrigger CloseInstructionBtn;
    public MVCEventTrigger SureInstructionBtn;
    public GameObject InstructionPanel;
    /// <summary>
    /// Read by index: 0 rank, 1 score, 2 gold.
    /// </summary>
    public UILabel[] MyInfos;
    /// <summary>
    /// RankItem, RewardTrsf, HeroTexture and CommonIconTrsf are templates that the model clones.
    /// </summary>
    public Transform RankItem;
	public UIScrollView RankScrollView;
    public UIGrid RankGrid;
    public UILabel GetFiveStarts;
    /*神将降临展示*/
    public Transform HeroTexture;
    public MVCEventTrigger PreviousBtn;
    public MVCEventTrigger NextBtn;
    /*神将降临右侧内容*/
    public Transform Hero;
    public UILabel heroName;
    /// <summary>
    /// showStars touches indexes 0 to 4, so this needs at least five entries.
    /// </summary>
    public UISprite[] heroStarts;
    /*神将降临祈祷*/
    public MVCEventTrigger OneGodCard;
    public MVCEventTrigger TenGodCard;
    public MVCEventTrigger HandToTenBtn;
    public MVCEventTrigger PreviewHeroBtn;
    public MVCEventTrigger FreeGetBtn;
    public MVCEventTrigger GoldGetBtn;

    public MVCEventTrigger BuyGiftClose;
    public Transform rewardMC;
    public Transform TipPanel;
    
    /*抽卡界面*/
    public GameObject ChouCard;
    public UILabel OneGodPrice;
    public UILabel TenGodPrice;
    public UILabel GodNums;
    public UILabel Txt_Point;
    public UIScrollView ExplainScrollView;
    public UIGrid ExplainGrid;
    public Transform CommonIconTrsf;

    public UIGrid Grid;
    //自动轮换神将
    public Transform[] HeroTextures;
    public MVCEventTrigger LeftBtn;
    public MVCEventTrigger RightBtn;

    /// <summary>
    /// Parent for the three HeroTextures, which the model moves between roles instead of cloning.
    /// </summary>
    public Transform HeroParent;
    public UILabel HeroName;
    public GameObject[] HeroStars;
    public UIGrid StarGrid;

    public Transform RewardTrsf;
    public UIScrollView RewardScrollView;
    public UIGrid RewardGrid;

}
