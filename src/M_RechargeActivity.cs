/*
 * Runs a recharge or consume reward activity panel from server replies. initType stores the
 * activity code and sends an init request. The reply arrives on Php_38_21 or Php_38_22; on an init
 * reply these show the view, fill the times and gold, start a one-second countdown and rebuild the
 * rows. receviceReward sends a claim request through the same send_server path; its reply shows
 * the reward window and refreshes the rows. nowRequestType is the shared state that tells each
 * reply which request it answers, so a second request sent before a reply arrives changes how that
 * reply is handled.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class M_RechargeActivity : ModelBase {

	public V_RechargeActivity Viewer;
	public C_RechargeActivity Controler;

	private RequestType nowRequestType;
	private string nowCode;
	/// <summary>
	/// Holds seconds left, and is decremented by countDown. It stays 0 until setUIInfo reads
	/// remaintime.
	/// </summary>
	private int remaintTime;
	private List<C_RechargeActivityItem> rechargeControlList;

	public void init(){
		remaintTime = 0;
		rechargeControlList = new List<C_RechargeActivityItem>();
		EventCenter.instance().asyn_add(this, "Php_38_21");
		EventCenter.instance().asyn_add(this, "Php_38_22");
	}

	public void Destroy(){
		EventCenter.instance().remove(this, "Php_38_21");
		EventCenter.instance().remove(this, "Php_38_22");
		rechargeControlList.Clear();
		rechargeControlList = null;
		SceneConfig.instance().ReleaseTexture("RechargeActivity");
	}

	public void initType(string code){
		nowCode = code;
		send_server(RequestType.init);
	}


	private enum RequestType{
		init = 1,
		receive = 2,
	}

	/// <summary>
	/// The message shape is {code, data:{type, id}}. The id is omitted when empty, as it is for
	/// init. The code comes from the last initType call.
	/// </summary>
	private void send_server(RequestType mType,string id = ""){
		nowRequestType = mType;
		JSONNode _data = new JSONClass();
		_data["code"] = nowCode;
		_data["data"] = new JSONClass();
		_data["data"]["type"].AsInt = (int)mType;
		if(id != string.Empty)
			_data["data"]["id"] = id;
		_root.NetProxyInc.send_to_socket_php(_data, true);
	}

	public void receviceReward(string id){
		send_server(RequestType.receive,id);
	}

	public void Php_38_21(EventData e){
		JSONNode _jsonData = (e.Data as JSONNode) ["content"];
		if (nowRequestType == RequestType.init) {
			Controler.show_view();
			setUIInfo(_jsonData);
		}
		else {
			show_reward(_jsonData);
		}
		// Rows are rebuilt after either kind of reply; here they come from rechargelist with
		// isCost false.
		StartCoroutine (setList (_jsonData ["rechargelist"] as SimpleJSON.JSONArray, false));
	}

	public void Php_38_22(EventData e){
		JSONNode _jsonData = (e.Data as JSONNode) ["content"];
		if (nowRequestType == RequestType.init) {
			Controler.show_view();
			Viewer.Title.text = _root.getLanguageByCode(10569);
			Viewer.Tips.text = _root.getLanguageByCode(10571);
			Viewer.TitleSprite.spriteName = "txt_011";
			Viewer.Icon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/242", "RechargeActivity");
			setUIInfo(_jsonData);
		}
		else {
			show_reward(_jsonData);
		}
		// consumelist rows use isCost true, which greys out unclaimed rows instead of offering a
		// recharge.
		StartCoroutine (setList (_jsonData ["consumelist"] as SimpleJSON.JSONArray, true));
	}

	private void setUIInfo(JSONNode jsonData){
		// starttime and endtime must be numeric strings, or long.Parse throws.
		string _starTime = DateTimeUtil.time_to_string_e8(long.Parse(jsonData["starttime"]));
		string _endTime = DateTimeUtil.time_to_string_e8(long.Parse(jsonData["endtime"]));
		Viewer.ActivityTime.text = _starTime + " - " + _endTime;

		Viewer.NowGold.text = jsonData["totalgold"].Value;
		remaintTime = jsonData["remaintime"].AsInt;
		// This guard keeps a single repeating timer. A later reply only resets remaintTime, and
		// the running timer picks up the new value.
		if(!IsInvoking("countDown")) InvokeRepeating("countDown",0,1f);
	}

	private void countDown(){
		// Example: remaintime 2 shows 2, 1 and 0 on three ticks, then remaintTime reaches -1. The
		// fourth tick calls CancelInvoke, which stops every Invoke on this component.
		if(remaintTime < 0) CancelInvoke();
		else{
			Viewer.LeftTime.text = StringUtil.getFormatTimeCN1(remaintTime);
			remaintTime--;
		}
	}

	private void show_reward(JSONNode data){
		_root.RefreshPurse(data["purse"],false);

		JSONNode _rewards = data["rewards"];
		RewardData _data = new RewardData();
		_data.init(_root,_rewards);
		
		// The reward window is a fresh copy of Viewer.RewardMC placed under RewardParent and
		// registered with the MVC manager as C_RewardWindow.
		Transform rewardLine = Instantiate(Viewer.RewardMC) as Transform;
		rewardLine.parent = Viewer.RewardParent;
		rewardLine.localPosition = Vector3.zero;
		rewardLine.localScale = Vector3.one;
		C_RewardWindow _control = new C_RewardWindow ();
		this._root.MVCManagerInc.add_control ("C_RewardWindow", _control);
		_control.Build (rewardLine.gameObject, this.transform);
		_control.Modeler.setInfo (_data);
	}


	private IEnumerator setList(SimpleJSON.JSONArray dataList,bool isCost){
		int len = dataList.Count;
		// Rows are pooled by index: cached rows are reused, missing rows are created, and extra
		// rows are destroyed. Example: 5 cached rows and 3 entries refresh rows 0 to 2, then the
		// loop removes index 3 twice, because each RemoveAt shifts the next row into it.
		int cacheLen = rechargeControlList.Count;
		for (int i = 0; i < len; i++) {
			if(i < cacheLen){
				// Reused rows go only through refreshInfo, so their id, NeedGold and reward icons
				// stay as setInfo first set them.
				C_RechargeActivityItem tempControl = rechargeControlList[i];
				tempControl.Modeler.isInit = false;
				tempControl.Modeler.refreshInfo(dataList[i],isCost);
			}
			else{
				Transform temp = Instantiate(Viewer.Item) as Transform;
				temp.parent = Viewer.Grid.transform;
				temp.localPosition = Vector3.zero;
				temp.localScale = Vector3.one;
				C_RechargeActivityItem tempControl = new C_RechargeActivityItem();
				tempControl.Build(temp.gameObject,transform);
				tempControl.Modeler.setInfo(dataList[i],isCost);
				rechargeControlList.Add(tempControl);
			}
		}

		while(len < rechargeControlList.Count){
			rechargeControlList[len].Destroy();
			rechargeControlList.RemoveAt(len);
		}

		// Waiting until end of frame lets this frame's added and removed rows settle before the
		// grid lays them out and the scroll view resets.
		yield return new WaitForEndOfFrame();
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
}
