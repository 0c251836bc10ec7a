/*
 * Widget references for one ranking row. M_RankingItem fills them and listens on IconClick, which
 * may be left unset.
 */
using UnityEngine;

public class V_RankingItem : MonoBehaviour {


	public MVCEventTrigger IconClick;

	public UISprite Icon;

	public UISprite IconBg;

	public UISprite RankIcon;

	public UILabel Ranking;

	public UILabel MidLabel1;

	public UILabel MidLabel2;

	public UILabel MidLabel3;

	public UILabel RightLabel1;

	public UILabel RightLabel2;
	
}
