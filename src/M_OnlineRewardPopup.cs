using UnityEngine;

/// <summary>
/// Reward popup opened by M_LimitExchangeItem with the redeemed target text and its come-in type.
/// </summary>
public class M_OnlineRewardPopup : ModelBase
{
	public C_OnlineRewardPopup Controler;
	public string RewardText;
	public int ComeInType;

	public void LimitExchangeCome(string _text, int _type)
	{
		RewardText = _text;
		ComeInType = _type;
		// No view exists: the text is shown as a system tip and the popup closes at once.
		SceneConfig.instance().show_systemTips(_text);
		_root.MVCManagerInc.del_control("C_OnlineRewardPopup");
	}
}
