/*
 * Shows the sign-in reward list. init subscribes to the 30-1 and 30-3 responses and requests the
 * list; the 30-1 handler builds one row per entry of successionslist. The 30-3 handler shows the
 * claimed rewards in a reward window, refreshes the rows and posts checkNextNode. Destroy removes
 * both subscriptions.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_SignIn : ModelBase
{
	public V_SignIn Viewer;
	public C_SignIn Controler;
	
	private ArrayList controlList;
	
	public M_SignIn ()
	{
	}
	public void init()
	{
		controlList = new ArrayList();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		// M_LoginDays also listens for the 30-1 response; this view reads only successionslist
		// from it.
		EventCenter.instance().asyn_add(this, "Php_30_1");
		EventCenter.instance().asyn_add(this, "Php_30_3");
		signInList();
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_30_1");
		EventCenter.instance().remove(this, "Php_30_3");
	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	private void signInList()
	{
		JSONNode req = new JSONClass();
		req["code"] = "30-1";
		req["data"] = "";
		_root.NetProxyInc.send_to_socket_php(req);
	}
	
	public void Php_30_1(EventData e)
	{
		JSONArray successionslist = (e.Data as JSONNode)["content"]["successionslist"] as JSONArray;
		initList(successionslist);
	}
	public void Php_30_3(EventData e)
	{
		JSONNode dat = (e.Data as JSONNode)["content"];
		JSONNode rewards = dat["rewards"];
		RewardData json = new RewardData();
		json.init(_root, rewards);
		
		Transform trf = Instantiate(Viewer.SignInRewardMC) as Transform;
		trf.parent = Viewer.transform;
		trf.localPosition = Vector3.zero;
		trf.localScale = Vector3.one;
		C_RewardWindow control = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", control);
		control.Build(trf.gameObject, transform);
		control.Modeler.setInfo(json);
		JSONArray stageList = dat["successionslist"] as JSONArray;
		
		int listLength = stageList.Count;
		// Row i is refreshed from entry i, so the 30-3 list is expected in the same order and to
		// be no longer than the rows built in initList.
		for(int i = 0; i < listLength; i++)
		{
			JSONNode stage = stageList[i];
			C_SignInItem itemControl = controlList[i] as C_SignInItem;
			itemControl.Modeler.refreshInfo(stage);
		}
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	private void initList(JSONArray listData)
	{
		int len = listData.Count;
		Transform parent = Viewer.Grid.transform;
		for (int i = 0; i < len; i++)
		{
			JSONNode itemInfo = listData[i];
			Transform trf = Instantiate(Viewer.SignInItemMC) as Transform;
			trf.name = "item" + i;
			trf.parent = parent;
			trf.localPosition = Vector3.zero;
			trf.localScale = Vector3.one;
			C_SignInItem control = new C_SignInItem();
			control.Build(trf.gameObject, transform);
			// Mode 1 makes each row claim with request 30-3, keyed by day.
			control.Modeler.setInfo(itemInfo,1);
			controlList.Add(control);
		}
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
}
