/*
 * Holds the announcement view's table, item template, two buttons and scroll view.
 */
using UnityEngine;

public class V_Announce : MonoBehaviour {
	public UITable Table;
	public Transform Item;
	public MVCEventTrigger EntergameBtn;
	public MVCEventTrigger CloseBtn;
	public UIScrollView scro;
}
