/*
 * Model for the raid settlement screen. setInfo picks one of three outcome panels, adds one row
 * per raid with the fixed copper, exp and endurance, and refreshes the treasure and rob list
 * models. Confirm either opens a reward window with the lucky info, when the fight was won, or
 * goes straight to onRewardClose, which reopens the treasure screen after a successful rob and the
 * rob list otherwise. Both the C_Treasure and C_TreasureRobList models must be registered while
 * setInfo runs.
 */
using UnityEngine;
using SimpleJSON;

public class M_TreasureRobSettlement : ModelBase
{
	public V_TreasureRobSettlement Viewer;
	public C_TreasureRobSettlement Controler;

	/// <summary>
	/// Kept from setInfo so the confirm button can pass it to the reward window.
	/// </summary>
	private string multiluckyinfo;
	private bool robResult;
	private bool fightResult;

	public void init ()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_click",new EventData(this,null)));
	}

	public void setInfo (bool _fightResult,bool _robResult,int robCount,string robItemId,string luckyInfo,JSONNode fixedResource)
	{
		robResult = _robResult;
		fightResult = _fightResult;
		multiluckyinfo = luckyInfo;
		Viewer.RobSuccessObj.SetActive(robResult);
		string robName = string.Empty;
		// Three outcomes: the rob succeeded; the fight was won but nothing was taken; or the fight
		// was lost, which also relabels the button and tip.
		if(robResult){
			Viewer.RobCount.text = robCount.ToString();
			JSONNode info = _root.BagDataInc.getItemInfoById(robItemId);
			// If the item is not found, the name stays empty and the reward row shows an empty
			// name.
			if(info != null){
				robName = info["name"];
				Viewer.RobName.text = robName;
			}
		}else if(fightResult){
			Viewer.RobFailureObj.SetActive(true);
			Viewer.RobCount1.text = robCount.ToString();
		}else{
			Viewer.FightFailureObj.SetActive(true);
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10331);
			Viewer.Tips.text = _root.getLanguageByCode(10660);
		}
		setCountReward(robCount,fixedResource,robResult,robName);
		int thecurindex = (_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getCurrentIndex();
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).refreshInfo(thecurindex);
		(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
	}

	void setCountReward (int count,JSONNode fixedResource,bool result,string rewardName)
	{
		C_TreasureRobSettlementItem control;
		Transform itemparent;
		string copper = fixedResource["copper"];
		string exp = fixedResource["exp"];
		string endurance = fixedResource["endurance"];
		bool showReward;
		// Rows are numbered from 1, and only the last row shows the reward, only on success.
		// Example: count 3 with success gives rows 1, 2, 3 with the reward on row 3.
		for(int i = 1;i <= count;i++){
			showReward = i == count && result;
			itemparent = (Transform)Object.Instantiate(Viewer.Item);
			itemparent.parent = Viewer.Grid;
			itemparent.localScale = Vector3.one;
			itemparent.localPosition = Vector3.zero;
			control = new C_TreasureRobSettlementItem();
			control.Build(itemparent.gameObject,this.transform);
			control.Modeler.setInfo(i,copper,exp,endurance,showReward,rewardName);
		}

		Viewer.ScrollView.ResetPosition();
	}

	public void on_ConfirmBtn_click (EventData e)
	{
		if(fightResult){
			Viewer.gameObject.SetActive(false);
			// The view is hidden rather than removed, and the reward window is parented to the
			// NGUI root so hiding the view does not hide it.
			Transform parent = (Transform)Object.Instantiate(Viewer.SignInRewardMC);
			parent.parent = _root.NGUIRoot;
			parent.localPosition = Vector3.zero;
			parent.localScale = Vector3.one;
			C_RewardWindow reward = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",reward);
			reward.Build(parent.gameObject,this.transform);
			reward.Modeler.setInfo(multiluckyinfo);
			// Closing the reward window leads back into onRewardClose.
			reward.Modeler.OnCloseClick = onRewardClose;
		}else{
			onRewardClose();
		}
	}

	public void onRewardClose ()
	{
		if(robResult){
			// Reopens a screen from its MVCConfig entry and then refreshes that screen's model.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
			(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).initOptionTabRed();
		}else{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
			(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
		}
	}
}
