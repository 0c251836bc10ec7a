using UnityEngine;

/// <summary>
/// One floor row of the tower reward list: the floor and its drop icons.
/// </summary>
public class V_TrialRewardItem : MonoBehaviour {
	public UILabel Layer;
	public UIGrid Grid;
	public Transform Item;
}
