/*
 * Icon info popup widget references, assigned in the Inspector. The class has no methods.
 */
using UnityEngine;

public class V_IconInfo : MonoBehaviour
{
	public MVCEventTrigger AddBlackBtn;
	public MVCEventTrigger AddFriendBtn;
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger ChatBtn;
	public MVCEventTrigger CheckInfoBtn;
	public MVCEventTrigger CloseBtn;
	public UISprite Icon;
	public UISprite IconBg;
	/// <summary>
	/// LeaveMsgClose1Btn and LeaveMsgCloseBtn are two distinct buttons, and nothing here ties
	/// either one to LeaveMsgObj.
	/// </summary>
	public MVCEventTrigger LeaveMsgClose1Btn;
	public MVCEventTrigger LeaveMsgCloseBtn;
	public UIInput LeaveMsgInput;
	public GameObject LeaveMsgObj;
	public MVCEventTrigger LeaveMsgSendBtn;
	public MVCEventTrigger LeaverMsgBtn;
	public UILabel Level;
	public UILabel Name;
	public UILabel Power;
}
