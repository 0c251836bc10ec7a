/*
 * Widget references for the times panel; each entry of SelectBtns gets its array index as its
 * click argument.
 */
using UnityEngine;using System.Collections;

public class V_SelectTimesPanel : MonoBehaviour {

    public UILabel Title;
    public MVCEventTrigger[] SelectBtns;
    public MVCEventTrigger CloseBtn;
    public UILabel[] OpenLimitVips;
    public GameObject[] SelectTxts; 
}
