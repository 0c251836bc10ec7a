/*
 * One row of the login-reward list. setInfo shows the day, builds the reward icons once, and greys
 * the button when the state is "false". A reward string holds comma-separated entries made of
 * '|'-separated fields. A single entry whose item has type 15 is shown as a gift icon and expanded
 * into the gift's own contents. Clicking receive sends a type 2 claim for this day and passes this
 * row's index to the panel model.
 */
using UnityEngine;
using SimpleJSON;

public class M_TotalLoginRewardItem : ModelBase {
	
	public C_TotalLoginRewardItem Controler;
	public V_TotalLoginRewardItem Viewer;

	private string _day;
	private string _status;
	private int _currentDay;
	private int _currentIndex;
	
	/// <summary>
	/// Guards icon creation, so a repeated setInfo call does not add a second set of icons.
	/// </summary>
	private bool isInit;

	public M_TotalLoginRewardItem (){}

	public void init()
	{
		Viewer.RecieveBtn.onClick.Add(new EventDelegate(this,"recieve_on_click", new EventData(this, null)));
	}

	public void setInfo(JSONNode jsonInfo,int currentDay,int index)
	{
		string rewardData = (string)jsonInfo ["rewarddata"];
		_status = (string)jsonInfo ["state"];
		_day = (string)jsonInfo ["day"];
		_currentDay = currentDay;
		Viewer.DayText.text = _root.getLanguageByCode (10490) + _day + _root.getLanguageByCode(10491);
		if (!isInit) 
		{
			setRewardItem (rewardData);
			isInit = true;
		}
		setButtonState (_status);
		_currentIndex = index;
	}
	
	public void setRewardItem(string rewardData)
	{
		string[] rewardArray = rewardData.Split (',');
		int length = rewardArray.Length;
		string param = null;
		Transform parentTrsf = Viewer.Grid.transform;
		if (length == 1) 
		{
			string[] tmpArray = rewardArray[0].Split('|');
			Goods goods = _root.BagDataInc.LoadSampleById(tmpArray[1]);
			if(goods != null && goods.getType() == 15)
			{
				// The third field of the gift entry is passed to ChangeNum on every expanded icon.
				param = tmpArray[2];
				C_CommonIcon commonIcon  = new C_CommonIcon();
				commonIcon.Build(Viewer.GiftTrsf.gameObject,this.transform);
				commonIcon.Modeler.setRewardInfo(rewardArray[0]);
				parentTrsf = Viewer.GiftGrid.transform;

				Viewer.Scroll.gameObject.SetActive(false);
				Viewer.SelectGiftObj.SetActive(true);

				rewardArray = goods.getRewardData().Split(',');
				length = rewardArray.Length;
			}
		}
		// Icons go into the normal grid, or into the gift grid when a gift was expanded; only the
		// grid that was used gets repositioned afterwards.
		for (int i = 0; i < length; i++) 
		{
			string _unit = rewardArray [i];
			Transform _item = Instantiate(Viewer.RewardItem) as Transform;
			_item.parent = parentTrsf;
			_item.localPosition = Vector3.zero;
			_item.localScale = Vector3.one;
			C_CommonIcon _rewardIcon  = new C_CommonIcon();
			_rewardIcon.Build(_item.gameObject,this.transform);
			_rewardIcon.Modeler.setRewardInfo(_unit);
			if(param != null)_rewardIcon.Modeler.ChangeNum(param);
		}

		Viewer.Grid.Reposition ();
		if (parentTrsf == Viewer.GiftGrid.transform) Viewer.GiftGrid.Reposition ();
		Viewer.Scroll.ResetPosition();
	}
	
	public void setButtonState(string status)
	{
		// Any status other than "false" leaves the button as it is. The disabled look and the
		// removed collider are never undone here.
		if (status == "false") {
			Viewer.RecieveBtn.transform.GetComponent<UISprite>().color = Color.blue;
			Viewer.RecieveBtnText.color = Color.gray;
			Viewer.RecieveBtnText.effectColor = Color.black;
			Viewer.RecieveBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
			// A disabled row shows the text for code 10202 only when its day has been reached. For
			// example, day 3 with 5 logins shows it, while day 7 does not.
			if(int.Parse(_day) <= _currentDay)Viewer.RecieveBtnText.text = _root.getLanguageByCode(10202);
		}
	}
	
	private void recieve_on_click()
	{
		JSONNode newDataNode = new JSONClass();
		newDataNode ["code"] = "38-14"; 
		newDataNode ["data"]["type"] ="2";
		newDataNode ["data"]["index"] =_day;
		_root.NetProxyInc.send_to_socket_php (newDataNode,true);

		// Sent right after the request so that the panel's 38-14 reply handler can find this row
		// by index.
		_root.MVCManagerInc.send ("C_TotalLoginReward","setCurrenrRewardIndex",_currentIndex);
	}
}
