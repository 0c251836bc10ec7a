using UnityEngine;
using SimpleJSON;

/// <summary>
/// Online reward: holds _root.OnlineGiftInfo and the seconds left (plus one) handed in by M_PeopleInfo.
/// </summary>
public class M_OnlineReward : ModelBase
{
	public C_OnlineReward Controler;
	public JSONNode RewardInfo;
	public int LeftTime;

	public void passRewardInfo(JSONNode _info, int _leftTime)
	{
		RewardInfo = _info;
		LeftTime = _leftTime;
		// No view exists to keep open; closing lets the button open it again.
		_root.MVCManagerInc.del_control("C_OnlineReward");
	}
}
