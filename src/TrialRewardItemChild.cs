using UnityEngine;

/// <summary>
/// Reward icon held by M_TrialTower's reward list; Destroy removes its object.
/// </summary>
public class TrialRewardItemChild {
	public GameObject gameObject;

	public void Destroy()
	{
		if (gameObject != null) Object.Destroy(gameObject);
	}
}
