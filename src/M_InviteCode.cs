/*
 * Model for the invite-code screen. The confirm button rejects an empty input with tip 10269, and
 * otherwise passes the code to _root.send as "http_request".
 */
using UnityEngine;

public class M_InviteCode : ModelBase
{
	public V_InviteCode Viewer;
	public C_InviteCode Controler;

	public void init()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_Click", new EventData(this, null)));   
	}

	public void on_ConfirmBtn_Click(EventData e)
	{
		if (Viewer.InputCode.value == string.Empty)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10269));
            return;
		}
		_root.send("http_request",Viewer.InputCode.value);
	}
}
