/*
 * Inspector-wired widgets for the guide overlay: four masks framing a hole, a hole marker, the
 * typed dialog, the skip prompt, and the seconds between typed characters.
 */
using UnityEngine;

public class V_Guide : MonoBehaviour
{
	public MVCEventTrigger BgBtn;
	public UISprite	UpBg;
	public UISprite DownBg;
	public UISprite LeftBg;
	public UISprite RightBg;
	public UISprite DialogBg;
	public GameObject CenterBg;
	public UILabel	Dialog;
	public Transform Guide;
	public MVCEventTrigger SkipBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;
	public GameObject SkipObj;
	public float TxtAnimaRate = 0;
}
