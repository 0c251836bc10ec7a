/*
 * Shows a popup inviting a joint attack on a rebel boss. setInfo stores the invade id and shows
 * the boss icon and the player's nickname. Confirm sends 42-3 with that id and closes the popup;
 * Cancel only closes it.
 */
using UnityEngine;

using SimpleJSON;

public class M_RebelBoss_Invite : ModelBase {
	
	public C_RebelBoss_Invite Controler=null;
	public V_RebelBoss_Invite Viewer=null;

	/// <summary>
	/// Filled by setInfo and sent as invade_id when the player confirms.
	/// </summary>
	private string m_invadeId = string.Empty;

	public void init() {
		Viewer.CancleBtn.onClick.Add (new EventDelegate (this, "on_CancleBtn_click", new EventData (this)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_ConfirmBtn_click", new EventData (this)));
	}
	
	public void Destroy() {
		// Frees the textures that setInfo loaded under the BossInvite key.
		SceneConfig.instance().ReleaseTexture("BossInvite");
	}

	public void setInfo (JSONNode jsonData) {
		JSONNode point = _root.getData ("sg_point", jsonData["point_id"].Value);
		JSONNode hero = _root.getData ("sg_hero", point["headicon"].Value);

		m_invadeId = jsonData ["id"].Value;

		Viewer.BossIcon.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/" + hero["quanjiangpic"].Value.ToString(), "BossInvite");
		Viewer.BossIcon.MakePixelPerfect ();
		Viewer.BossIcon.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);

		Viewer.UserName.text = _root.UserInfo ["nickname"].Value;
	}
	
/////////////////////////////按钮事件//////////////////////////////

	// >>> 发起共同讨伐
	private void send_to_Php_42_3 () {
		JSONNode data = new JSONClass ();
		data ["code"] = "42-3";
		data ["data"] = new JSONClass ();
		// Carries the id stored by setInfo.
		data ["data"]["invade_id"] = m_invadeId;
		
		_root.NetProxyInc.send_to_socket_php (data);
	}

	// >>> 关闭按钮
	private void on_CancleBtn_click () {
		_root.MVCManagerInc.del_control ("C_RebelBoss_Invite");
	}
	
	// >>> 发起共同讨伐
	private void on_ConfirmBtn_click () {
		// The request is sent before the popup is removed.
		send_to_Php_42_3 ();
		_root.MVCManagerInc.del_control ("C_RebelBoss_Invite");
	}
}
