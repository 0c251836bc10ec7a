/*
 * Holds the money tree panel's close and start triggers and its damage and copper label arrays.
 */
using UnityEngine;

public class V_MoneyTree : MonoBehaviour 
{	
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger StartBtn;
	public UILabel[] HurtValues;
	public UILabel[] AccumulateCoppers;
}
