/*
 * Holds the meal button and the chicken object, shown or hidden together.
 */
using UnityEngine;

public class V_AddPhysical : ViewBase
{
	public V_AddPhysical()
	{
	}

	public MVCEventTrigger EatingBtn;

	public GameObject Chicken;
}
