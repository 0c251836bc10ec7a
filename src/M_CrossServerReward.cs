using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the cross-server reward preview: keeps matchinfo.rewarddata. The first commit has no
/// view for it, so SetItemData has no rows to fill.
/// </summary>
public class M_CrossServerReward : ModelBase {
	public C_CrossServerReward Controler;
	public JSONNode rewardInfo;

	public void SetRewardInfo(JSONNode _rewardInfo)
	{
		rewardInfo = _rewardInfo;
	}

	public void SetItemData()
	{
	}
}
