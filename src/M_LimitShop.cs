/*
 * Shows a discounted item list with the activity period and a remaining-time countdown. init
 * registers Php_38_24 and requests the list. Replies either rebuild the item controllers or, for a
 * purchase reply, refresh the purse, update the items in place and open a reward window. An item's
 * buy click records its index here through setItemIndex. When the reward window closes,
 * OnCloseEvent uses that index to unlock the same item's button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
public class M_LimitShop : ModelBase
{

	public V_LimitShop Viewer;
	/// <summary>
	/// C_LimitShop.Build replaces this with the controller that built the model.
	/// </summary>
	public C_LimitShop Controler = new C_LimitShop ();
	//储存子视图控制器
	private List<C_LimitShopItem> controlList;
	private JSONArray jsonRewardArray = new JSONArray();

	private int validTime;
	private int restTime;
	public JSONNode rewardsData;
	private string tag;
	/// <summary>
	/// Index of the last item whose buy button sent a request, set from M_LimitShopItem.on_click.
	/// </summary>
	private int m_itemIndex;

	public M_LimitShop ()
	{
	}

	public void init ()
	{
		controlList = new List<C_LimitShopItem> ();
		EventCenter.instance ().asyn_add (this, "Php_38_24");
		GetRewardData();
	}

	public void Destroy ()
	{
		EventCenter.instance ().remove (this, "Php_38_24");
	}

	private void GetRewardData ()
	{
		JSONNode sdata = new JSONClass ();
		sdata ["code"] = "38-24";
		sdata ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (sdata, true);
	}

	IEnumerator rewardwindow()
	{
		yield return new WaitForSeconds(0.5f);
		JSONNode reward = rewardsData;
		RewardData rd = new RewardData();
		rd.init(_root, reward);
		//打开获得物品面板
		Transform tempMc = Instantiate(Viewer.RewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(tempMc.gameObject, this.transform);
		rewardControl.Modeler.setInfo(rd);
		// Closing the window runs OnCloseEvent, which clears the clicked item's press lock so it
		// can buy again.
		rewardControl.Modeler.OnCloseClick = OnCloseEvent;
	}

	void OnCloseEvent()
	{
		controlList[m_itemIndex].Modeler.setTagFalse();
	}

	private void Php_38_24 (EventData e)
	{
		JSONNode data = e.Data as JSONNode;
		JSONNode content = data ["content"];
		// Start and end times arrive as strings of seconds since 1970, which setActivityTime turns
		// into dates.
		long startTime = long.Parse((string)content ["starttime"]);
		long endtime = long.Parse((string)content ["endtime"]);
		setActivityTime (startTime, endtime);
		restTime = int.Parse((string)content ["remaintime"]);
		// The countdown starts only for a positive time and when it is not already running.
		if (restTime > 0 && !IsInvoking ("remainCountTime")) {
			InvokeRepeating ("remainCountTime", 0, 1.0f);
		}
		tag = (string)content["tag"];
		// A "2" tag marks a purchase reply; any other tag goes through setItemList.
		if(tag == "2"){
			_root.RefreshPurse(content["purse"], false);
			JSONNode rewards = content["rewards"];
			rewardsData = rewards;
			//弹出获得物品
			StartCoroutine(rewardwindow());
			ResetInfo (content ["shoplist"] as JSONArray);
		}else{
			StartCoroutine(setItemList(content ["shoplist"] as JSONArray));
		}
	}

	private IEnumerator setItemList(JSONArray datas)
	{
		int len = datas.Count;
		Transform parentMc = Viewer.grid.transform;
		int conLen = controlList.Count;
		C_LimitShopItem tempControl;
		for (int i=0; i<len; i++) {
			// Existing controllers are reused; new ones are built only for positions past the
			// current count.
			if(i<conLen){
				tempControl = controlList[i];
				tempControl.Modeler.setInfo(datas[i],i);
			}else{
				Transform tempMc = Instantiate(Viewer.item) as Transform;
				tempMc.parent = parentMc;
				tempMc.localPosition = Vector3.zero;
				tempMc.localScale = Vector3.one;
				tempControl = new C_LimitShopItem();
				tempControl.Build(tempMc.gameObject, this.transform);
				tempControl.Modeler.setInfo(datas[i],i);
				controlList.Add(tempControl);
			}
		}
		Viewer.grid.Reposition ();
		// The scroll view is reset one frame later so it measures the grid after Reposition.
		yield return new WaitForEndOfFrame();
		Viewer.scrollView.ResetPosition();
	}

	private void cleanList ()
	{
		int len = controlList.Count;
		ControlBase tempControl;
		for (int i = 0; i < len; i++) {
			tempControl = controlList [i];
			tempControl.Destroy ();
		}
		controlList.Clear ();
		// Children are only unparented from the grid here, not destroyed.
		Viewer.grid.transform.DetachChildren ();
	}

	private void remainCountTime ()
	{
		if (restTime <= 0) {
			Viewer.restTime.text = _root.getLanguageByCode(10257);
			CancelInvoke ("remainCountTime");
		} else {
			// Seconds are added to DateTime's zero value to split them. Example: 90061 gives
			// DayOfYear 2, shown as 1 day 1 h 1 min 1 s. This holds for spans under a year.
			System.DateTime time = new System.DateTime ();
			System.DateTime temp = time.AddSeconds (restTime);
			Viewer.restTime.text = (temp.DayOfYear - 1) + _root.getLanguageByCode(10258) + temp.Hour + _root.getLanguageByCode(10259) + temp.Minute + _root.getLanguageByCode(10260) + temp.Second + _root.getLanguageByCode(10261);
			restTime--;
		}
	}
	
	private void setActivityTime (long startTime, long endTime)
	{	//设置活动开始和结束时间
		// Both times get a fixed 28800 s (8 h) offset before formatting.
		System.DateTime startDate = new System.DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (startTime + 28800);
		// One second is taken off the end, so an end on a full minute shows the minute before it.
		System.DateTime endDate = new System.DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (endTime + 28800 - 1);
		string startTimeStr = startDate.ToString ("yyyy-MM-dd HH:mm");
		string endTimeStr = endDate.ToString ("yyyy-MM-dd HH:mm");
		Viewer.time.text = startTimeStr + " ~ " + endTimeStr;
	}

	public void ResetInfo(JSONArray _info)
	{
		// Only existing controllers are updated, so _info needs at least that many entries.
		int len = controlList.Count;
		for (int i = 0; i < len; i++) {
			controlList[i].Modeler.setInfo(_info[i], i);
		}
	}

	public void setItemIndex(int index)
	{
		m_itemIndex = index;
	}
}
