/*
 * Inspector references for the PvP win panel that M_PvpWin fills and toggles: both players' cards,
 * gained resources, three reward boxes with open and closed states, bright and gray button sets,
 * rob result banners and the reward icon prefab.
 */
using UnityEngine;

public class V_PvpWin : MonoBehaviour
{	
	public UISprite MyHeadIcon;
	public UISprite MyIconBg1;
	public UISprite MyIconBg2;
	public UISprite EnemyHeadIcon;
	public UISprite EnemyIconBg1;
	public UISprite EnemyIconBg2;
	public UILabel GotSilver;
	public UILabel GotExp;
	public UILabel PowerReduce;
	public UILabel MyName;
	public UILabel EnemyName;
	public UILabel MyFightPoint;
	public UILabel EnemyFightPoint;
	public MVCEventTrigger EnemyHerosBtn;
	public MVCEventTrigger ConfirmBtn;
	public Transform LeftBoxOpenT;
	public Transform MiddleBoxOpenT;
	public Transform RightBoxOpenT;
	public Transform LeftBoxCloseT;
	public Transform MiddleBoxCloseT;
	public Transform RightBoxCloseT;
	public Transform BrightBtnT;
	public Transform GrayBtnT;
	public Transform BrightArenaBtnT;
	public Transform GrayArenaBtnT;
	public Transform BrightRobBtnT;
	public Transform GrayRobBtnT;
	public Transform ArenaPieceT;
	public Transform RobPeiceT;
	/// <summary>
	/// Indexes 0, 1 and 2 are the left, center and right boxes; SelectedStateT, RewardParents and
	/// MoneyEffects use the same slot order.
	/// </summary>
	public MVCEventTrigger[] SelectOneRewards;
	public Transform[] SelectedStateT;
	public Transform DarkT;
	public Transform RobSuccessT;
	public Transform RobFailedT;
	public UILabel RobGoodsName;
	public MVCEventTrigger SendFightReportBtn2;
	public MVCEventTrigger RobOnceTime;
	public UIAtlas[] Atlas;
	public UIAtlas HeroBgAtlas;
	public UIPlaySound PvpWinMusic;
	public Transform[] MoneyEffects;

	/// <summary>
	/// Prefab copied once per slot into RewardParents when the boxes open.
	/// </summary>
	public Transform RewardItemT;
	public Transform[] RewardParents;
}
