/*
 * Runs the sign-in reward list through two server replies. init registers handlers for 30-1 and
 * 30-3 and sends the 30-1 request. The 30-1 reply builds one C_SignInItem per list entry and shows
 * the count of entries that are not "inprogress". The 30-3 reply opens a reward window, refreshes
 * each existing item by its index and sends "checkNextNode". The list order from 30-1 must match
 * later 30-3 replies, because items are matched by position.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;

public class M_SignInReward : ModelBase
{
	public V_SignInReward Viewer = null;
	public C_SignInReward Controler = null;
	
	/// <summary>
	/// Holds C_SignInItem controllers in the order of the 30-1 list; Php_30_3 refreshes them by the
	/// same index.
	/// </summary>
	private ArrayList controlList;

	public M_SignInReward()
	{
	}
	
	public void init()
	{
		// Must exist before any reply arrives, since both handlers read or fill it.
		controlList = new ArrayList ();
		EventCenter.instance ().asyn_add (this, "Php_30_1");
		EventCenter.instance ().asyn_add (this, "Php_30_3");
		// The request goes out only after both handlers are registered, so its reply has a
		// listener.
		this.sendPhp ();
	}
	
	public void Destroy()
	{
		// Only unregisters; the item controllers in controlList stay where they are.
		EventCenter.instance().remove(this, "Php_30_1");
		EventCenter.instance().remove(this, "Php_30_3");
	}
	
	private void sendPhp()
	{
		JSONNode jsonObject = new JSONClass();
		jsonObject["code"] = new JSONData("30-1");
		jsonObject["data"] = new JSONData("");
		
		_root.NetProxyInc.send_to_socket_php(jsonObject, true);
	}

	public void Php_30_1(EventData e)
	{
		// Expects content.successionslist to be a JSON array; if the cast fails, listData is null
		// and initList throws on Count.
		JSONArray listData = (((e.Data as JSONNode)["content"])["successionslist"]) as JSONArray;
		initList (listData);
	}

	public void Php_30_3(EventData e)
	{
		JSONNode content = (e.Data as JSONNode) ["content"];

		// Reward
		JSONNode rewardNode = content ["rewards"];
		RewardData reward = new RewardData ();
		reward.init (_root, rewardNode);

		// The reward window is cloned from the rewardMC template and placed at the origin of the
		// view.
		Transform bg = Instantiate(Viewer.rewardMC) as Transform;
		bg.parent = Viewer.transform;
		bg.localPosition = Vector3.zero;
		bg.localScale = Vector3.one;
		
		// The window controller is registered with the MVC manager before Build so that it can be
		// looked up by name.
		C_RewardWindow ctl = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", ctl);
		ctl.Build(bg.gameObject, this.transform);
		ctl.Modeler.setInfo (reward);

		// refresh data
		JSONArray listData = content ["successionslist"] as JSONArray;
		int len = listData.Count;
		// Each reply entry i updates controlList[i]. The reply must not have more entries than
		// 30-1 returned, or the ArrayList indexer throws.
		for (int i = 0; i < len; ++i) {
			JSONNode jsonObject = listData[i];
			C_SignInItem ctl2 = controlList[i] as C_SignInItem;
			ctl2.Modeler.refreshInfo(jsonObject);
		}
		//refresh viewer
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	private void initList(JSONArray listData)
	{
		int len = listData.Count;
		// Counts entries whose status is not "inprogress". For example, statuses done, done,
		// inprogress give tag = 2, which LoginDay then shows.
		int tag = 0;
		JSONNode jsonObject;
		Transform obj;
		Transform parentMc = Viewer.Grid.transform;
		for (int i = 0; i < len; ++i) {
			jsonObject = listData[i];
			C_SignInItem ctl = new C_SignInItem();
			
			obj = Instantiate(Viewer.Item) as Transform;
			obj.name = "item" + i;
			obj.parent = parentMc;
			obj.localPosition = Vector3.zero;
			obj.localScale = Vector3.one;
			
			ctl.Build(obj.gameObject, this.transform);
			// Every item is set up with the flag value 1 when first built.
			ctl.Modeler.setInfo(jsonObject, 1);
			controlList.Add(ctl);
			
			if(jsonObject["status"].Value != "inprogress"){
				++tag;
			}
		}
		
		Viewer.LoginDay.text = (tag).ToString ();
		// Layout runs once after all items are parented, then the scroll view snaps back to its
		// start.
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}
}
