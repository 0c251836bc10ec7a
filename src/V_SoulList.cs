/*
 * Soul list widget references, filled in the Inspector. It has no logic.
 */
using UnityEngine;

public class V_SoulList : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;
	public Transform SoulItemT;
	public UIGrid SoulListGrid;
}
