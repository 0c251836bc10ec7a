using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the cross-server prizes panel: keeps the players, match and caller it is given. No
/// first-commit line names the request PrizesInfoRequest sends, so it sends nothing.
/// </summary>
public class M_CrossServerFightPrizes : ModelBase {
	public C_CrossServerFightPrizes Controler;
	public JSONArray userInfo;
	public JSONNode matchInfo;
	public M_CrossServerFightOver over;
	public int type;
	public int classIndex;
	public int jumpType;

	public void SetUserInfo(JSONArray _userInfo, JSONNode _matchInfo, M_CrossServerFightOver _over)
	{
		userInfo = _userInfo;
		matchInfo = _matchInfo;
		over = _over;
	}

	public void SetType(int _type, int _classIndex, int _jumpType)
	{
		type = _type;
		classIndex = _classIndex;
		jumpType = _jumpType;
	}

	public void PrizesInfoRequest()
	{
	}
}
