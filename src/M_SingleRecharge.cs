/*
 * Shows the single-recharge activity list and handles claim replies through one message code,
 * 38-23. init registers Php_38_23 and requests type 1. A reply tagged "1" creates one row
 * controller per activity. A reply tagged "2" refreshes the existing rows in place and opens a
 * reward window. Both cases end in a coroutine that lays out the grid after two end-of-frame
 * waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_SingleRecharge : ModelBase
{
	public C_SingleRecharge Controler = null;
	public V_SingleRecharge Viewer = null;

	// activity list
	JSONArray ActivityList;
	/// <summary>
	/// Rows are kept in ActivityList order, and the tag "2" refresh addresses them by that index.
	/// </summary>
	List<C_SingleRechargeItem> ItemList;

	public M_SingleRecharge ()
	{
	}

	public void init ()
	{
		EventCenter.instance().asyn_add(this, "Php_38_23");
		ItemList = new List<C_SingleRechargeItem>();
		GetActivityInfo ();
	}
	
	void GetActivityInfo ()
	{
		JSONNode jsonObject = new JSONClass ();
		jsonObject ["code"] = new JSONData ("38-23");
		// Type "1" asks for the list; each row's claim button sends the same code with type "2".
		jsonObject ["data"] ["type"] = new JSONData ("1");
		_root.NetProxyInc.send_to_socket_php (jsonObject, true);
	}

	/// <summary>
	/// Registered in init under this method's name, so the two strings must stay identical.
	/// </summary>
	private void Php_38_23(EventData e)
	{
		JSONNode Content = (e.Data as JSONNode) ["content"];
		string TAG = Content["tag"];
		// Stored in a field because RefreshSroll reads it after this handler returns.
		ActivityList = Content["limitactivitylist"] as JSONArray;

		StartCoroutine(RefreshSroll(TAG, Content));
	}
	
	IEnumerator RefreshSroll(string TAG, JSONNode InfoContent)
	{

		// Each tag "1" reply appends new rows to the grid and to ItemList; rows already there are
		// kept.
		if (ActivityList.Count > 0 && TAG == "1") 
		{
			Transform parentMc = Viewer.Grid.transform ;
			JSONNode ItemInfo = new JSONClass();

			for (int Length = 0; Length < ActivityList.Count; Length++) {
				ItemInfo = ActivityList[Length];
				Transform tempMc = Instantiate (Viewer.RechargeItem) as Transform;
				tempMc.parent = parentMc;
				tempMc.localScale = Vector3.one;

				C_SingleRechargeItem tempControl = new C_SingleRechargeItem();
				tempControl.Build(tempMc.gameObject, this.transform);
				// The loop index becomes the row's ActvitityId, which the row sends back when it
				// is claimed.
				tempControl.Modeler.setItemInfo(ItemInfo, Length);
				ItemList.Add(tempControl);
			}
		}

		if (ActivityList.Count > 0 && TAG == "2") 
		{
			JSONNode reward = InfoContent["rewards"];
			RewardData rd = new RewardData ();
			rd.init (_root, reward);

			// Only rows that already exist are refreshed. With 3 rows and 4 entries, entries 0 to
			// 2 are updated and entry 3 is dropped.
			int ListLen = ItemList.Count;
			int ArrayLen = ActivityList.Count;

			for (int Length = 0; Length < ArrayLen; Length++) {

				if(Length < ListLen)
				{
					ItemList[Length].Modeler.setItemInfo(ActivityList[Length], Length);
				}
			}
			//Show Reward
			Transform tempMc = Instantiate (Viewer.RewardWindow) as Transform;
			// The reward window is parented to the NGUI root rather than this view, so it does not
			// sit inside the scrolling list.
			tempMc.parent = SceneConfig.instance().NGUIRoot;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_RewardWindow rewardControl = new C_RewardWindow ();
			_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
			rewardControl.Build(tempMc.gameObject, this.transform);
			rewardControl.Modeler.setInfo (rd);
		}

		// Grid layout is deferred by two end-of-frame yields, so it runs after the frame in which
		// the rows were created and parented.
		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		Viewer.Grid.Reposition ();
		Viewer.ItemScollView.ResetPosition ();
	}

	/// <summary>
	/// Only unregisters the listener; the row controllers in ItemList stay in place.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_23");
	}

}
