/*
 * Shows the free VIP offer and claims it. init wires the close and get buttons, and initView fills
 * the icon from the rewarddata of _root.FreeVIP. Pressing get registers Php_11_10 and sends
 * request 11-10. The reply shows a reward window whose close also removes this panel, refreshes
 * the purse and any open people-info and main-scene models, and marks the offer's status
 * "finished".
 */
using UnityEngine;
using SimpleJSON;

public class M_FreeVIP : ModelBase
{
	public C_FreeVIP Controler;
	public V_FreeVIP Viewer;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null))); 
		Viewer.GetVipBtn.onClick.Add(new EventDelegate(this, "on_GetVipBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_11_10");
	}

	public void initView()
	{
		C_CommonIcon tempControl = new C_CommonIcon ();
		tempControl.Build (Viewer.CommonIconTrsf.gameObject, this.transform);
		// The icon shows the reward string held in the rewarddata field of _root.FreeVIP.
		tempControl.Modeler.setRewardInfo(_root.FreeVIP["rewarddata"].Value);
	}

	public void Php_11_10(EventData e)
	{
		JSONNode rewardsNode = (e.Data as JSONNode)["content"];

		//reward
		RewardData rewardData = new RewardData();
		rewardData.init(_root, rewardsNode["rewards"]);
		// The reward window is a copy of the view's SignInRewardPanelTrsf, placed under the NGUI
		// root at the centre and unit scale.
		Transform oneTrsf = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		oneTrsf.parent = SceneConfig.instance().NGUIRoot;
		oneTrsf.localPosition = Vector3.zero;
		oneTrsf.localScale = Vector3.one;
		C_RewardWindow control = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", control);
		control.Build(oneTrsf.gameObject, this.transform);
		control.Modeler.setInfo(rewardData);
		// Closing the reward window also deletes C_FreeVIP.
		control.Modeler.OnCloseClick = on_CloseBtn_click;

		//purse
		_root.RefreshPurse(rewardsNode["purse"],false);

		// These models are only updated if they are currently registered; the main scene gets
		// hideGetVIPBtn(false).
		if(_root.MVCManagerInc.get_model("C_PeopleInfo") != null)
			(_root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo).setUIInfo(_root.UserInfo);

		if (_root.MVCManagerInc.get_model ("C_MainScene") != null)
			(_root.MVCManagerInc.get_model ("C_MainScene") as M_MainScene).hideGetVIPBtn (false);

		// Setting the status to "finished" records the claim on _root.FreeVIP.
		_root.FreeVIP ["status"].Value = "finished";
	}

	private void send_to_Php_11_10()
	{
		// The listener is registered here and removed in Destroy.
		EventCenter.instance().asyn_add(this, "Php_11_10");
		JSONNode json = new JSONClass();
		json["code"] = "11-10";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json,true);
	}

	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_FreeVIP");
	}

	private void on_GetVipBtn_click()
	{
		send_to_Php_11_10();
	}
}
