using UnityEngine;

/// <summary>
/// Mystery floor entry held by M_TrialTower's list; destroy removes its object.
/// </summary>
public class TrialMysteryItem {
	public GameObject gameObject;

	public void destroy()
	{
		if (gameObject != null) Object.Destroy(gameObject);
	}
}
