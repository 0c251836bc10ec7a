/*
 * Widget references for the ranking screen: row template, grid, scroll view, countdown label and
 * two info labels.
 */
using UnityEngine;

public class V_ServiceListRank : ViewBase
{
	public Transform serviceListRankItem;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public UILabel timeRest;
	public UILabel downInfoTip;
	public UILabel upInfoTip;
}
