/*
 * UI references used by M_RewardCenter; Item is the row template cloned into Grid, RewardWindow
 * the template for claim results, and MoreBtn is moved under Grid after each page.
 */
using UnityEngine;

public class V_RewardCenter : ViewBase
{
	public Transform Item;
	public UIScrollView ScrollView;
	public MVCEventTrigger CloseBtn;
	public GameObject InstructionPanel;
	public MVCEventTrigger InstructionCloseBtn;
	public UILabel InstructionContent;
	public UILabel InstructionDay;
	public Transform RewardWindow;
	public MVCEventTrigger MoreBtn;
	public MVCEventTrigger ReceiveAllBtn;
	public UIGrid Grid;
}
