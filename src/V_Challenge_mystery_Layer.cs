/*
 * An empty component with no fields or methods. It only marks the object it is added to.
 */
using UnityEngine;

public class V_Challenge_mystery_Layer : MonoBehaviour {
}
