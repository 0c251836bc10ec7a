/*
 * Destroys its own GameObject `time` seconds after Awake, through Invoke.
 */
using UnityEngine;

public class DestoryObject : MonoBehaviour {
	
	public float time;
	
	void Awake()
	{
		Invoke("Destory",time);
	}
	
	void Destory()
	{
		Destroy(gameObject);
	}
}
