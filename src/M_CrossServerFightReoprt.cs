using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the cross-server report panel: keeps the match and page it is given. No first-commit
/// line names the request ReportInfoRequest sends, so it sends nothing.
/// </summary>
public class M_CrossServerFightReoprt : ModelBase {
	public C_CrossServerFightReoprt Controler;
	public JSONNode matchInfo;
	public string match_id;
	public int type;
	public int classIndex;
	public int jumpType;

	public void SetNeedInfo(JSONNode _matchInfo)
	{
		matchInfo = _matchInfo;
	}

	public void Setmatch_id(string _match_id)
	{
		match_id = _match_id;
	}

	public void SetType(int _type, int _classIndex, int _jumpType)
	{
		type = _type;
		classIndex = _classIndex;
		jumpType = _jumpType;
	}

	public void ReportInfoRequest()
	{
	}
}
