/*
 * Chat screen widget references, assigned in the Inspector. The class has no methods, so all
 * behaviour comes from the code that reads these fields.
 */
using UnityEngine;

public class V_Chat : MonoBehaviour
{
	public Transform ChatItemLeft;
	public Transform ChatItemRight;
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger FeedCloseBtn;
	public Transform FeedItem;
	public UIScrollView FeedScrollview;
	public MVCEventTrigger FeedSend;
	public MVCEventTrigger FeedSuccessClose;
	public MVCEventTrigger FeedSuccessConfirm;
	public GameObject FeedSuccessObj;
	public Transform FeedTab;
	/// <summary>
	/// FeedTabBtn, FeedTabLabel and FeedTabObjs are separate arrays, like the Tab arrays below.
	/// Nothing here checks that their lengths match.
	/// </summary>
	public MVCEventTrigger[] FeedTabBtn;
	public UILabel[] FeedTabLabel;
	public GameObject[] FeedTabObjs;
	public UISprite[] FeedType;
	public MVCEventTrigger[] FeedTypeBtn;
	public UIInput InputContent;
	public UIScrollView Scrollview;
	public MVCEventTrigger SendBtn;
	public UIInput SendMsg;
	public UIInput SendName;
	public GameObject SendObj;
	public MVCEventTrigger[] TabBtns;
	public UILabel[] TabLabels;
	public GameObject[] TabObjs;
	public UISprite[] TabSprites;
}
