using UnityEngine;

/// <summary>
/// Login screen: the server list (one LoginAreaItem row per area, cloned from AreaItem), the
/// chosen server's name and the start button.
/// </summary>
public class V_Login : MonoBehaviour {
	public UIGrid AreaGrid;
	public LoginAreaItem AreaItem;
	public UILabel AreaName;
	public MVCEventTrigger StartBtn;
}
