using UnityEngine;
using SimpleJSON;

/// <summary>
/// New-feature notice: holds the sg_switch row of the feature just opened (SceneConfig.checkShowNewSystem).
/// </summary>
public class M_NewSystem : ModelBase
{
	public C_NewSystem Controler;
	public JSONNode SystemInfo;

	/// <summary>
	/// No view of this popup exists: the row's intro is shown as a system tip and the popup closes,
	/// so the next level-up can open it again.
	/// </summary>
	public void setInfo(JSONNode _info)
	{
		SystemInfo = _info;
		SceneConfig.instance().show_systemTips(_info["intro"].Value);
		_root.MVCManagerInc.del_control("C_NewSystem");
	}
}
