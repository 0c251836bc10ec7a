using UnityEngine;

using SimpleJSON;

/// <summary>
/// Holds the close button, list and row template of the guild relocation screen.
/// </summary>
public class V_GuildMove : MonoBehaviour {
	//	公 会 迁 移
	public MVCEventTrigger closeBtn;
	public Transform ScrollView;
    public Transform Item;
}
