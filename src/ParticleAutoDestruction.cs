/*
 * Destroys its GameObject on the first frame in which every particle system on it or its children
 * has stopped; if there are none, that is the first Update.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour {
	private ParticleSystem[] particleSystems;
	// Use this for initialization
	void Start () {
		particleSystems = GetComponentsInChildren<ParticleSystem>();

	}
	
	void Update () { 
		bool isAllStop = true;
		foreach (ParticleSystem particleSystem in particleSystems)
		{
			if (!particleSystem.isStopped)
			{
				isAllStop = false;
				continue;
			}
		}

		if (isAllStop)
		{
			Destroy(this.gameObject);
		}
	}

}
