/*
 * Every frame, sets position to Lerp(From, To, t), with t clamped to 0–1.
 */
using UnityEngine;

public class DepthLerp : MonoBehaviour 
{
	public float t;
	public Transform From;
	public Transform To;
	void  Start () 
	{
	}
	
	void Update()
	{
		transform.position = Vector3.Lerp(From.position, To.position, t);
		
	}
}
