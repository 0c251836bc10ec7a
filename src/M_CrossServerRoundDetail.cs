using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the cross-server round detail: keeps the 47-8 fight, the match, the players and the
/// page it returns to. The first commit has no view for it.
/// </summary>
public class M_CrossServerRoundDetail : ModelBase {
	public C_CrossServerRoundDetail Controler;
	public JSONNode fightInfo;
	public JSONNode matchInfo;
	public JSONArray userInfo;
	public JSONNode clickType;

	public void SetNeededInfo(JSONNode _fightInfo, JSONNode _matchInfo, JSONArray _userInfo)
	{
		fightInfo = _fightInfo;
		matchInfo = _matchInfo;
		userInfo = _userInfo;
	}

	public void SetClickTypePage(JSONNode info)
	{
		clickType = info;
	}
}
