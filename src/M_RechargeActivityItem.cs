/*
 * Runs one row of the recharge activity list. It turns the server's row data into a button state
 * and label and builds the row's reward icons. On click it either asks the activity model to claim
 * this row's id or opens the recharge window. setInfo fills a new row, refreshInfo alone updates a
 * reused row, and isInit keeps the reward icons from being built twice.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_RechargeActivityItem : ModelBase {

	public V_RechargeActivityItem Viewer;
	public C_RechargeActivityItem Controler;

	private int state;
	//现金 -->1， 奖励-->2, 已领取 -->3
	private string id;
	public bool isInit;


	/// <summary>
	/// Requires Viewer to be set; C_RechargeActivityItem.Build assigns it before calling init.
	/// </summary>
	public void init(){
		Viewer.ReceiveBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, null)));
	}

	public void on_click(EventData e){
		// State 3 matches neither branch, so clicks on a claimed or greyed row do nothing.
		if(state == 2){
			// The activity model is found under its controller name; if none is registered, the
			// click is ignored.
			M_RechargeActivity modeler = _root.MVCManagerInc.get_model("C_RechargeActivity") as M_RechargeActivity;
			if (modeler != null) {
				modeler.receviceReward(id);
			}
		}
		else if (state == 1) {
			C_Recharge control = new C_Recharge();
			this._root.MVCManagerInc.add_control ("C_Recharge", control);
		}
	}

	public void setInfo(JSONNode info,bool isCost){
		id = info["id"].Value;
		Viewer.NeedGold.text = info["complete"].Value;
		if (isCost) {
			Viewer.Title.text = _root.getLanguageByCode(10569);
		}
		refreshInfo (info,isCost);
		if (isInit == false) {
			isInit = true;
			setRewardList (info ["rewarddata"].Value);
		}
	}

	public void refreshInfo(JSONNode info,bool isCost){
		// Example: state false, rewardtime 0 and isCost true give state 3 with a grey button. The
		// same data with isCost false gives state 1.
		bool _state = info["state"].AsBool;
		if(_state){
			state = 2;
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10290);
		}
		else {
			int _time = info["rewardtime"].AsInt;
			if(_time > 0){
				state = 3;
				Viewer.ButtonLabel.text = _root.getLanguageByCode(10202);
				Viewer.Gray.ChangeGrey();
			}
			else if(isCost){
				state = 3;
				Viewer.ButtonLabel.text = _root.getLanguageByCode(10290);
				Viewer.Gray.ChangeGrey();
			}
			else{
				state = 1;
				Viewer.ButtonLabel.text = _root.getLanguageByCode(10570);
			}
		}
	}

	private void setRewardList(string _data){
		// Each comma-separated entry is split on '|'. Field 1 is the goods id looked up in bag
		// data, and field 2 is read as _rate. A single entry with no '|' makes _item[1] throw.
		string[] _rewardData = _data.Split(new char[]{ ',' });
		int _len = _rewardData.Length;
		string _rate = null;
		Transform _rewardGrid = Viewer.Grid.transform;
		// A single entry whose goods type is 15 is shown as a gift. Its icon goes into GiftTrsf,
		// the gift panel replaces the scroll view, and the list becomes the goods' own reward
		// data, with each icon's count overwritten by _rate.
		if (_len == 1) {
			string[] _item = _rewardData[0].Split(new char[]{ '|' });
			Goods _goods = this._root.BagDataInc.LoadSampleById(_item[1]);
			if (_goods != null && _goods.getType () == 15) {
				_rate = _item[2];
				C_CommonIcon _commIcon = new C_CommonIcon();
				_commIcon.Build(Viewer.GiftTrsf.gameObject,this.transform);
				_commIcon.Modeler.setRewardInfo(_rewardData[0]);
				_rewardGrid = Viewer.GiftGrid.transform;
				Viewer.ScrollView.gameObject.SetActive(false);
				Viewer.SelectGiftObj.SetActive(true);
				_rewardData = _goods.getRewardData().Split(new char[]{ ',' });
				_len = _rewardData.Length;
			}
		}

		for (int i = 0; i < _len; i++) {
			Transform itemTrsf = Instantiate(Viewer.RewardItem) as Transform;
			itemTrsf.parent = _rewardGrid;
			itemTrsf.localPosition = Vector3.zero;
			itemTrsf.localScale = new Vector3(0.8f,0.8f,0.8f);
			C_CommonIcon tempCommon = new C_CommonIcon();
			tempCommon.Build(itemTrsf.gameObject,transform);
			tempCommon.Modeler.setRewardInfo(_rewardData[i]);
			if(_rate != null)
				tempCommon.Modeler.ChangeNum(_rate);
		}
		// Both grids are laid out, whichever one received the icons.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();

		
		Viewer.GiftGrid.Reposition();
		Viewer.GiftScrollView.ResetPosition();
	}
}
