/*
 * Widget references for the bag-full popup, driven entirely by M_BagFullTips.
 */
using UnityEngine;

public class V_BagFullTips : MonoBehaviour {

	public UILabel Tips;
	public UILabel BagBtnTxt;
	
	public MVCEventTrigger CloseBtn;			// 关闭按钮
	public MVCEventTrigger RefineCenterBtn;	// 提升
	public MVCEventTrigger BagBtn;				// 背包
}
