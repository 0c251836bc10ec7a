/*
 * Holds one growth row's editor-assigned widgets, which M_GrowthProjectItem drives.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class V_GrowthProjectItem : ViewBase
{
	public UILabel LevelText1;
	public UILabel LevelText2;
	public UILabel Count;
	public MVCEventTrigger Button;
	public UILabel ButtonText;
	public GrayColor Gray;
	public GameObject HasBuyObj;
	public GameObject FundIconObj;
	public GameObject WelfareIconObj;
	public Transform CommonIconTrsf;
	/// <summary>
	/// Picture 0 is shown for inprogress and picture 1 for finished.
	/// </summary>
	public GameObject[] ButtonStatusPic;
}
