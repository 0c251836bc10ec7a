/*
 * Inspector references for one task row: map, texts, go button and finished mark.
 */
using UnityEngine;

public class V_TaskItem : MonoBehaviour {
	public UISprite Map;
	public UILabel Progress;
	public UILabel Infomation;
	public MVCEventTrigger goBtn;
	public UILabel getScore;
	public UILabel Rank;
	public GameObject Finish;
}
