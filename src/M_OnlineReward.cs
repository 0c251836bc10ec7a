using UnityEngine;
using SimpleJSON;

/// <summary>
/// Online reward: holds _root.OnlineGiftInfo and the seconds left (plus one) handed in by M_PeopleInfo;
/// a finished timer claims the gift (37-2), whose reply M_PeopleInfo.Php_37_2 turns into the next countdown.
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
		if (_info != null && _leftTime <= 1)
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "37-2";
			_node["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php(_node, true);
		}
		// No view exists to keep open; closing lets the button open it again.
		_root.MVCManagerInc.del_control("C_OnlineReward");
	}
}
