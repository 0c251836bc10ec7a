/*
 * Holds only the description panel's close button reference.
 */
using UnityEngine;

public class V_CrossServerFightDescription : MonoBehaviour {
	public MVCEventTrigger closeBtn;
}
