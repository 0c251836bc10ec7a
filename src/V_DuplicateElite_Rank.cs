/*
 * Holds the elite rank panel's widgets: current rank, progress and time, the ranking list grid and
 * its close trigger.
 */
using UnityEngine;

public class V_DuplicateElite_Rank : MonoBehaviour 
{
	public UILabel CurrentRank;
	public UILabel CurrentPorgress;
	public UILabel CurrentTime;
    public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform RankItemTrsf;
	public MVCEventTrigger CloseBtn;
}
