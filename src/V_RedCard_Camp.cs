/*
 * Holds the camp panel's buttons and its arrays of tip objects, descriptions and arrows.
 */
using UnityEngine;

public class V_RedCard_Camp : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;

	public GameObject[] TipObjs;
	public UILabel[] TipDescs;
	public UISprite[] ArrowPics;
}
