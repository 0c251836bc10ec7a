using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the cross-server champion reward panel: keeps the match and players it is given. No
/// first-commit line names the request FightRewardRequest sends, so it sends nothing.
/// </summary>
public class M_CrossServerFightReward : ModelBase {
	public C_CrossServerFightReward Controler;
	public string match_id;
	public JSONArray userInfo;
	public M_CrossServerFightOver over;

	public void Setmatch_id(string _match_id)
	{
		match_id = _match_id;
	}

	public void SetNeedInfo(JSONArray _userInfo, M_CrossServerFightOver _over)
	{
		userInfo = _userInfo;
		over = _over;
	}

	public void FightRewardRequest()
	{
	}
}
