/*
 * Scene references used by M_HeroIncoming: score and time labels, the exchange button, the row
 * template with its grid and scroll view, and the reward panel template.
 */
using UnityEngine;

public class V_HeroIncoming : MonoBehaviour 
{
	public UILabel CurrentScore;
	public MVCEventTrigger ScoreExchangeBtn;
	public UILabel ActivityTime;
	public UILabel CostPerGold;
	public Transform HeroIncomingItem;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignRewardPanel;
}
