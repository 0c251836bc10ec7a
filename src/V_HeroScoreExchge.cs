/*
 * Scene references for M_HeroScoreExchge: score label, return button, row template, scroll view
 * and grid.
 */
using UnityEngine;

public class V_HeroScoreExchge : MonoBehaviour 
{
	public UILabel CurrentScore;
	public MVCEventTrigger ReturnBtn;
	public Transform ScoreExchgeItem;
	public UIScrollView ScrollView;
	public UIGrid Grid;
}
