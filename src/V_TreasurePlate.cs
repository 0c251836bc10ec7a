/*
 * Plate references; M_TreasurePlate clones IconMC per piece and FlashMC per marker.
 */
using UnityEngine;

public class V_TreasurePlate : MonoBehaviour
{
	public UITexture Icon;
	public UILabel Name;

	public Transform IconMC;
	public Transform FlashMC;

	public MVCEventTrigger IconBtn;
}
